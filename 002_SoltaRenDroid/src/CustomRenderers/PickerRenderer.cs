/*
 * Renders the custom Picker as an inflated wheel-picker layout and keeps its inner wrapper sized
 * to the element's height. The wrapper and text views are stored in fields inherited from
 * PickerRendererBase before Initialize runs for a new element. Two Space views are kept so that
 * their heights can be taken out when Height changes.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using SoltaRen.Droid.CustomRenderers.Base;

using Android.Content;
using Android.Views;
using Android.Widget;

using SoltaRen.Droid.Utils;

using RelativeLayout = Android.Widget.RelativeLayout;

using static Android.Views.LayoutInflater;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.Picker), typeof(SoltaRen.Droid.CustomRenderers.PickerRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class PickerRenderer : PickerRendererBase<Controls.Picker>
    {
        Space _spLT;
        Space _spRB;

        public PickerRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<Controls.Picker> e)
        {
            base.OnElementChanged(e);

            if (Control == null)
            {
                // If inflation does not yield a ViewGroup, nothing is set and the method returns
                // before Invalidate.
                if (!(FromContext(Context).Inflate(
                    Resource.Layout.NativeWheelPickerControl, null) is ViewGroup nativeControl))
                {
                    return;
                }
                _wrapper = nativeControl.FindViewById<RelativeLayout>(Resource.Id.wrapper);
                _picker = nativeControl.FindViewById<TextView>(Resource.Id.textView);
                _spLT = nativeControl.FindViewById<Space>(Resource.Id.spaceLT);
                _spRB = nativeControl.FindViewById<Space>(Resource.Id.spaceRB);
                SetNativeControl(nativeControl);
            }
            if (e.NewElement != null)
            {
                // Initialize runs for each new element, only after the fields above have been
                // filled.
                Initialize();
            }

            Control.Invalidate();
        }
        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if (e.PropertyName == VisualElement.HeightProperty.PropertyName
                && Element != null)
            {
                OnHeightChanged();
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        /// <summary>
        /// コントロール高さを内部要素へ反映する
        /// </summary>
        void OnHeightChanged()
        {
            // Example: a Height of 60 with spacers of 8 px each at density 2 leaves 60 - 4 - 4 =
            // 52 dp, so the wrapper gets 104 px.
            var density = Context.Resources.DisplayMetrics.Density;

            // Spaceの高さを加味して本体コントロールの高さを設定
            // 単位が dp と dip(px) が混じって分かりにくくなってるので注意
            var setHeight = (float)Element.Height - (_spLT.LayoutParameters.Height / density)
                - (_spRB.LayoutParameters.Height / density);

            // The product is truncated to whole pixels.
            _wrapper.LayoutParameters.Height = (int)(setHeight * density);
        }
    }
}
