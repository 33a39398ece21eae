/*
 * Renders SortButton as an inflated native layout whose TextView shows the element's text, colour
 * and placeholder hint. Size, colours and hint are applied only when an element is attached; after
 * that, only Text changes are pushed to the view.
 */
using Xamarin.Forms.Platform.Android;
using Android.Content;
using Android.Widget;
using Android.Views;

using SoltaRen.Droid.Utils;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.SortButton), typeof(SoltaRen.Droid.CustomRenderers.NativeSortButtonRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class NativeSortButtonRenderer : ViewRenderer<Controls.SortButton, ViewGroup>
    {
        TextView _text;

        public NativeSortButtonRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Controls.SortButton> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                var nativeControl = (ViewGroup)LayoutInflater.FromContext(Context).Inflate(
                    Resource.Layout.NativeSortButton, null);
                _text = nativeControl.FindViewById(Resource.Id.textView) as TextView;
                SetNativeControl(nativeControl);
            }
            if (e.NewElement != null)
            {
                var size = (float)Element.FontSize;
                // The Px unit means FontSize is taken as pixels, not scaled by density.
                _text.SetTextSize(Android.Util.ComplexUnitType.Px, size);
                _text.Text = Element.Text;
                _text.SetTextColor(Element.TextColor.ToAndroid());
                // The hint and its colour show while the text is empty.
                _text.Hint = Element.Placeholder;
                _text.SetHintTextColor(Element.PlaceholderColor.ToAndroid());
            }
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // The name is compared with Button's TextProperty, so this matches only if the element
            // reports its text change under that same name.
            if (e.PropertyName == Xamarin.Forms.Button.TextProperty.PropertyName)
            {
                UpdateText();
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                // The text view fetched in OnElementChanged is released only on an explicit
                // dispose.
                _text.CleanupView();
            }
        }

        void UpdateText()
        {
            if (Element == null)
            {
                return;
            }
            _text.Text = Element.Text;
        }
    }
}
