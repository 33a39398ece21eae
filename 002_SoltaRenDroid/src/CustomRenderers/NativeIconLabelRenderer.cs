/*
 * Renders the IconLabel control as an inflated native layout that holds an ImageView and a
 * TextView. The layout is built once per renderer. Each time a new element is attached, its text,
 * pixel font size, colour, typeface and icon are copied over, and later Text changes go through
 * UpdateText. The icon is looked up by name among the app's drawable resources and decoded to a
 * bitmap. Dispose hands both child views to Util.CleanupView.
 */
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using Android.Widget;
using AView = Android.Views.View;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Util = SoltaRen.Droid.Utils.Util;

[assembly: ExportRenderer(typeof(IconLabel), typeof(NativeIconLabelRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class NativeIconLabelRenderer : ViewRenderer<IconLabel, ViewGroup>
    {
        private ImageView _icon = null!;
        private TextView _text = null!;

        public NativeIconLabelRenderer(Context context) : base(context)
        { }

        protected override void OnElementChanged(ElementChangedEventArgs<IconLabel> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                var view = (ViewGroup)LayoutInflater.FromContext(Context)!.Inflate(Resource.Layout.IconLabel, null);

                _icon = view.FindViewById(Resource.Id.icon) as ImageView;
                _text = view.FindViewById(Resource.Id.tvTitle) as TextView;

                SetNativeControl(view);
            }

            if (e.NewElement != null)
            {
                _text.Text = Element.Text;
                // FontSize is applied as raw pixels, with no density scaling.
                float fontSize = (float)Element.FontSize;
                _text.SetTextSize(ComplexUnitType.Px, fontSize);
                _text.SetTextColor(Element.TextColor.ToAndroid());
                _text.Typeface = Element.Font.ToTypeface();
                string packageId = MainApplication.GetApplicationContext()!
                    .PackageName!;
                Android.Content.Res.Resources resources = MainApplication.GetApplicationContext()!
                    .Resources!;

                // Element.Icon is a drawable resource name, so "ic_home" resolves through
                // GetIdentifier to the id of the drawable named ic_home in this package.
                string iconPath = Element.Icon!;
                int rId = MainApplication.GetApplicationContext()!.Resources!
                    .GetIdentifier(iconPath, "drawable", packageId);
                Bitmap? icon = BitmapFactory.DecodeResource(resources, rId);
                _icon.SetImageBitmap(icon);
            }
        }

        protected override void OnElementPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Only Text is watched after attachment, so font, colour or icon changes are not
            // reapplied until a new element is set.
            if (e.PropertyName == Label.TextProperty.PropertyName)
            {
                UpdateText();
            }
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // The child views are cleaned up after base disposal, and only when disposing is true.
            if (disposing)
            {
                Util.CleanupView(_text);
                Util.CleanupView(_icon);
            }
        }

        private void UpdateText()
        {
            if (Element == null) return;

            _text.Text = Element.Text;
        }
    }
}
