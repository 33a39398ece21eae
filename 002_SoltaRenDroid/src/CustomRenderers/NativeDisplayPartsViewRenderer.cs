/*
 * Bridges DisplayPartsView to a NativeDisplayPartsView drawn by Android. The renderer creates the
 * native view once, hands it a reference to itself, and pushes ItemsSource and CurrentParts into
 * it, calling Invalidate after each update to redraw. The public methods give the native view a
 * way back: each forwards a click result, a parts selection, the comment flag or the scrolling
 * state to static helpers on DisplayPartsView, together with the current Element.
 */
using Android.Graphics;
using Android.Views;
using Android.Widget;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using SoltaRen.Utils;
using static SoltaRen.Controls.DisplayPartsView;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(DisplayPartsView), typeof(NativeDisplayPartsViewRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class NativeDisplayPartsViewRenderer : ViewRenderer<DisplayPartsView, NativeDisplayPartsView>
    {

        public NativeDisplayPartsViewRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<DisplayPartsView> e)
        {
            base.OnElementChanged(e);

            if (Control is null)
            {
                // The native view receives this renderer so it can call the public forwarding
                // methods below.
                var nativeView = new NativeDisplayPartsView(Context, this);
                nativeView.Initialize();
                SetNativeControl(nativeView);
            }
            if (e.NewElement != null)
            {
                UpdateItemsSource();
                UpdateCurrentParts();
            }

            Control.Invalidate();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == DisplayPartsView.ItemsSourceProperty.PropertyName)
            {
                UpdateItemsSource();
                Control.Invalidate();
            }
            if (e.PropertyName == DisplayPartsView.CurrentPartsProperty.PropertyName)
            {
                // A null CurrentParts is not pushed to the native view, so the previously set
                // parts stay drawn.
                if (Element.CurrentParts != null)
                {
                    UpdateCurrentParts();
                    Control.Invalidate();
                }
            }
            // An Invalidator change carries no data here; it only re-pushes CurrentParts and
            // forces a redraw, even when CurrentParts is null.
            if (e.PropertyName == DisplayPartsView.InvalidatorProperty.PropertyName)
            {
                UpdateCurrentParts();
                Control.Invalidate();
            }
        }

        /// <summary>
        /// Called from the native view; the click is reported through the static DisplayPartsView
        /// helper with the current Element.
        /// </summary>
        public void OnItemClicked(ClickResult result)
        {
            DisplayPartsView.OnItemClicked(Element, result);
        }

        public void SetCurrentParts(Parts parts)
        {
            DisplayPartsView.SetCurrentParts(Element, parts);
        }

        public void SetCommentInputed(bool b)
        {
            DisplayPartsView.SetCommentInputed(Element, b);
        }

        public void UpdatePartsScrollingState(bool isScrolling)
        {
            SetIsPartsScrolling(Element, isScrolling);
        }

        private void UpdateItemsSource()
        {
            if (Element == null)
            {
                return;
            }
            Control.SetItemsSource(Element.ItemsSource);

        }

        private void UpdateCurrentParts()
        {
            if (Element == null)
            {
                return;
            }
            Control.SetCurrentParts(Element.CurrentParts);
        }

        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

    }
}
