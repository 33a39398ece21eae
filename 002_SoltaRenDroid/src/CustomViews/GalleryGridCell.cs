/*
 * Square image cell for a gallery grid. When Index is not negative, it draws a translucent red
 * frame and a filled badge in the bottom-right corner with the 1-based index. All geometry is
 * taken as fractions of the measured width. It is kept in static fields shared by every cell and
 * recomputed only when that width changes. The static Paint and Rect are reused on every draw.
 * Index defaults to 0, so a cell shows "1" unless Index is set negative.
 */
using Android.Content;
using Android.Graphics;
using Android.Runtime;
using Android.Util;
using Android.Widget;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;

namespace SoltaRen.Droid.CustomViews
{
    public class GalleryGridCell : ImageView
    {
        public bool IsDisposed
        {
            get;
            private set;
        } = false;

        private static readonly Paint Pnt = new Paint();
        private static readonly Rect FrameRect = new Rect();

        private static int _cellSize;
        private static int _strokeWidth;

        private static int _indexTextCh;
        private static int _indexTextCv;
        private static int _indexAreaL;
        private static int _indexAreaT;
        private static int _indexAreaR;
        private static int _indexAreaB;
        private static int _indexFontSize;

        public int Index
        {
            private get;
            set;
        }

        public GalleryGridCell(Context context)
            : base(context)
        {
            Initialize();
        }

        public GalleryGridCell(Context context, IAttributeSet attrs)
            : base(context, attrs)
        {
            Initialize();
        }

        private static void Initialize()
        {
            // Alpha 204 of 255 gives a red at about 80% opacity, used for both the frame and the
            // badge.
            Pnt.Color = Color.Argb(204, 255, 0, 38);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // Passing the width spec as the height spec makes every cell as tall as it is wide.
            base.OnMeasure(widthMeasureSpec, widthMeasureSpec);
            // Static geometry is shared, so it is recomputed only when a cell of a different width
            // is measured.
            if (_cellSize == MeasuredWidth) return;

            // For a width of 200: stroke 20, badge side 40, margin 10, badge from 150,150 to
            // 190,190, text center at 175,175, font size 20.
            _strokeWidth = (int)(MeasuredWidth * 0.1f);
            var areaSide = (int)(MeasuredWidth * 0.2f);
            var marginIndex = (int)(MeasuredWidth * 0.05f);
            _indexAreaL = MeasuredWidth - marginIndex - areaSide;
            _indexAreaT = MeasuredWidth - marginIndex - areaSide;
            _indexAreaR = MeasuredWidth - marginIndex;
            _indexAreaB = MeasuredWidth - marginIndex;
            _indexTextCv = _indexTextCh = (int)((MeasuredWidth + _indexAreaL) * 0.5f);
            _indexFontSize = (int)(MeasuredWidth * 0.1f);
            
            _cellSize = MeasuredWidth;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            // IsDisposed becomes true only on an explicit dispose; a finalizer call leaves it
            // false.
            IsDisposed = disposing;
            if (disposing)
            {
                SetImageBitmap(null);
            }
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            var index = Index;
            // A negative Index shows the plain image with no frame or badge.
            if(index < 0) return;

            // draw rect
            Pnt.SetStyle(Paint.Style.Stroke);
            Pnt.StrokeWidth = _strokeWidth;
            FrameRect.Left = 0;
            FrameRect.Top = 0;
            FrameRect.Right = Width;
            FrameRect.Bottom = Height;
            canvas.DrawRect(FrameRect, Pnt);
            
            Pnt.SetStyle(Paint.Style.Fill);
            FrameRect.Left = _indexAreaL;
            FrameRect.Top = _indexAreaT;
            FrameRect.Right = _indexAreaR;
            FrameRect.Bottom = _indexAreaB;
            canvas.DrawRect(FrameRect, Pnt);

            // Index is zero-based, but the badge shows it from 1.
            var indexString = (index + 1).ToString();
            Drawer.DrawText(canvas, indexString, 0,
                            _indexTextCh, _indexTextCv, _indexFontSize, Color.White);
        }
    }
}
