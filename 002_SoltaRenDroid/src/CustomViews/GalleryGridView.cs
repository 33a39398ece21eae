/*
 * GridView that moves a separately supplied footer view along with the end of its content. After
 * each global layout it pads its bottom by the footer height plus 10dp, leaving room for the
 * footer. On scroll it translates the footer: it sits just under the last row when the end of the
 * grid is on screen, and is pushed down by its own height otherwise. AddFooter supplies the
 * footer, and layout padding does nothing until it has been set.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using AndroidX.Core.View;
using Android.Util;
using Android.Views;
using Android.Widget;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using System;

namespace SoltaRen.Droid.CustomViews
{
    public class GalleryGridView : GridView
    {
        private View _footer;
        private float _footerPaddingBottom;
        public GalleryGridView(Context context)
            : base(context)
        {
            Initialize();
        }

        public GalleryGridView(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        private void Initialize()
        {
            Scroll += OnScroll;
            ViewTreeObserver.GlobalLayout += OnGlobalLayout;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                Scroll -= OnScroll;
                ViewTreeObserver.GlobalLayout -= OnGlobalLayout;
            }
            // The footer reference is dropped on any dispose, explicit or not.
            _footer = null;
        }
        
        private void OnScroll(object sender, AbsListView.ScrollEventArgs e)
        {
            if (e == null || sender == null) return;
            if (!(sender is AbsListView)) return;
            var totalItemCount = e.TotalItemCount;
            var firstVisibleItem = e.FirstVisibleItem;
            var visibleItemCount = e.VisibleItemCount;
            // The end is on screen when first plus visible items reach the total, e.g. total 12,
            // first 8, visible 4.
            if (totalItemCount <= firstVisibleItem + visibleItemCount)
            {
                var gridView = sender as AbsListView;
                var lastVisibleItem = gridView.ChildCount - 1;
                var lastView = gridView.GetChildAt(lastVisibleItem);
                if (lastView != null)
                {
                    // Footer 100px, grid 1000px, last row ending at 850, half padding 13: footerY
                    // = 100 - (150 + 13) = -63, lifting the footer to sit under the last row.
                    float footerY = _footer.Height - (gridView.Height - (
                        ViewCompat.GetY(lastView) + lastView.Height) + _footerPaddingBottom / 2f);
                    ViewCompat.SetTranslationY(_footer, footerY);
                }
            }
            else
            {
                var footerY = _footer.Height;
                ViewCompat.SetTranslationY(_footer, footerY);
            }
        }

        private void OnGlobalLayout(object sender, EventArgs e)
        {
            if (_footer == null) return;
            // At density 2.625, 10dp is (int)(26.25 + 0.5) = 26px; the bottom padding is the
            // footer height plus this.
            int paddingBottom = _footer.Height + DpToPx(Context, 10f);
            _footerPaddingBottom = DpToPx(Context, 10f);
            this.SetPadding(PaddingLeft, PaddingTop, PaddingRight, paddingBottom);
        }
        private static int DpToPx(Context context, float dp)
        {
            var scale = context.Resources.DisplayMetrics.Density;
            // Adding 0.5 before truncating rounds to the nearest pixel for positive values.
            var pxValue = (int)(dp * scale + 0.5f);
            return pxValue;
        }
        public void AddFooter(View v)
        {
            _footer = v;
        }


    }
}
