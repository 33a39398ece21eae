/*
 * Replaces the Android renderer for every Xamarin.Forms ScrollView so that a disabled one stops
 * intercepting touches: returning false leaves gestures to its child views instead of starting a
 * scroll.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;
using Android.Content;
using Android.Views;

[assembly: ExportRenderer(typeof(Xamarin.Forms.ScrollView), typeof(SoltaRen.Droid.CustomRenderers.ExtScrollViewRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class ExtScrollViewRenderer : ScrollViewRenderer
    {
        public ExtScrollViewRenderer(Context context) : base(context)
        {

        }
        public override bool OnInterceptTouchEvent(MotionEvent e)
        {
            if (!Element.IsEnabled)
            {
                return false;
            }
            else
            {
                return base.OnInterceptTouchEvent(e);
            }
        }
    }
}
