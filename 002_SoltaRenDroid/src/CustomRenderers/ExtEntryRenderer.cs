/*
 * Replaces the default Android renderer for every Xamarin.Forms Entry. After the base renderer
 * creates the native control, it reapplies the Forms font size and swaps in the EntryBackground
 * drawable.
 */
using SoltaRen.Droid.Utils;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Text.Style;
using Android.Util;
using Android.Views;
using Android.Widget;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(Entry), typeof(SoltaRen.Droid.CustomRenderers.ExtEntryRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class ExtEntryRenderer : EntryRenderer
    {
        public ExtEntryRenderer(Context context): base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                return;
            }

            float fontSize = (float)Element.FontSize;
            // The Forms FontSize is passed as raw pixels, so no density scaling is applied here.
            Control.SetTextSize(ComplexUnitType.Px, fontSize);
            Control.SetBackgroundResource(Resource.Drawable.EntryBackground);
        }
    }
}
