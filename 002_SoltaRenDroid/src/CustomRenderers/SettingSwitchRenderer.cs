/*
 * Renders a setting switch as an inflated layout with a bold black title and an Android Switch.
 * The switch and Element.Value are kept in step both ways: CheckedChange writes to Value, and
 * Value changes set Checked. When the element's width changes, the title is resized to a fixed
 * share of it.
 */
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms;

using Android.Content;
using Android.Views;
using Android.Widget;
using Android.Graphics;

using SoltaRen.Controls;
using SoltaRen.Controls.Base;
using SoltaRen.Droid.Utils;

using Switch = Android.Widget.Switch;
using Color = Android.Graphics.Color;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.SettingSwitch), typeof(SoltaRen.Droid.CustomRenderers.SettingSwitchRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class SettingSwitchRenderer : ViewRenderer<SettingSwitch, ViewGroup>
    {
        TextView _title;
        Switch _toggle;

        public SettingSwitchRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SettingSwitch> e)
        {
            base.OnElementChanged(e);
            if (Control == null)
            {
                if (!(LayoutInflater.FromContext(Context).Inflate(
                Resource.Layout.NativeSettingSwitchControl, null) is ViewGroup nativeControl))
                {
                    return;
                }

                _title = nativeControl.FindViewById(Resource.Id.title) as TextView;
                if (_title != null)
                {
                    _title.Typeface = Typeface.DefaultBold;
                    _title.SetTextColor(Color.Black);
                }
                _toggle = nativeControl.FindViewById(Resource.Id.switchControl) as Switch;
                if (_toggle != null)
                {
                    // Checked is set before the handler is attached, so the initial value is not
                    // written back to the element.
                    _toggle.Checked = Element.Value;
                    _toggle.CheckedChange += OnCheckedChange;
                }
                SetNativeControl(nativeControl);
            }
            if (e.NewElement != null)
            {
                var size = (float)Element.TitleSize;
                _title.SetTextSize(Android.Util.ComplexUnitType.Px, size);
                _title.Text = Element.Title;
            }

            Control.Invalidate();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            // Width is tracked only to size the title; the switch itself is left to the layout.
            if (e.PropertyName == VisualElement.WidthProperty.PropertyName)
            {
                WidthUpdated();
            }
            if (e.PropertyName == SettingPageControl<bool>.ValueProperty.PropertyName
                && Element != null)
            {
                // Android raises CheckedChange only when the state actually changes, and the
                // handler then writes back the same value that Value already holds.
                _toggle.Checked = Element.Value;
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (_toggle != null)
                {
                    // The handler is detached so that the switch no longer writes to the element
                    // after disposal.
                    _toggle.CheckedChange -= OnCheckedChange;
                }
                _toggle.CleanupView();
                _title.CleanupView();
            }
        }

        /// <summary>
        /// コントロール幅を内部要素へ反映する
        /// </summary>
        void WidthUpdated()
        {
            if (Element == null)
            {
                return;
            }

            // Switchコントロール自体が意図せず拡大縮小する（というかスケールが合っていないので拡大が縮小に見える）
            var density = Resources.DisplayMetrics.ScaledDensity;
            // The title gets 45% of the width converted to pixels: a width of 300 at ScaledDensity
            // 2 gives 270 px.
            double mWidth = Element.Width * density * 0.45f;
            _title.LayoutParameters.Width = (int)mWidth;
        }
        void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            // Only the element is updated; the title does not change with the switch.
            Element.Value = e.IsChecked;
        }
    }
}
