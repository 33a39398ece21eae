/*
 * Renders a checkbox with a bold title as an inflated native layout and keeps the checkbox and the
 * element's Checked property in step both ways. Text and sizes are applied when an element is
 * attached. On each height change, the space left after two spacer views is split between the
 * title and the checkbox.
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

using CheckBox = Android.Widget.CheckBox;
using Color = Android.Graphics.Color;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.TitledCheckBox), typeof(SoltaRen.Droid.CustomRenderers.TitledCheckBoxRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class TitledCheckBoxRenderer : ViewRenderer<TitledCheckBox, ViewGroup>
    {
        TextView _title;
        CheckBox _checkbox;
        Space _spLT;
        Space _spRB;

        public TitledCheckBoxRenderer(Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<TitledCheckBox> e)
        {
            base.OnElementChanged(e);
            // Views are looked up once per renderer; a later element reuses them, and only text
            // and sizes are applied again.
            if (Control == null)
            {
                if (!(LayoutInflater.FromContext(Context).Inflate(
                        Resource.Layout.NativeTitledCheckBox, null) is ViewGroup nativeControl))
                {
                    return;
                }

                _title = nativeControl.FindViewById<TextView>(Resource.Id.title);
                if (_title != null)
                {
                    _title.Typeface = Typeface.DefaultBold;
                    _title.SetTextColor(Color.Black);
                }

                _checkbox = nativeControl.FindViewById<CheckBox>(Resource.Id.checkbox);
                if (_checkbox != null)
                {
                    _checkbox.Typeface = Typeface.DefaultBold;
                    // Checked is set before the handler is attached, so the initial state is not
                    // written back to Element.Checked.
                    _checkbox.Checked = Element.Checked;
                    _checkbox.CheckedChange += OnCheckedChange;
                }
                // Both spacers are kept only for their heights in OnHeightChanged.
                _spLT = nativeControl.FindViewById<Space>(Resource.Id.spaceLT);
                _spRB = nativeControl.FindViewById<Space>(Resource.Id.spaceRB);

                SetNativeControl(nativeControl);
            }
            if (e.NewElement != null)
            {
                // The title and checkbox sizes are separate element properties, and both are
                // applied in pixels.
                var size = (float)Element.TitleSize;
                _title.SetTextSize(Android.Util.ComplexUnitType.Px, size);
                _title.Text = Element.Title;

                var cbTextSize = (float)(Element.CheckBoxTextSize);
                _checkbox.SetTextSize(Android.Util.ComplexUnitType.Px, cbTextSize);
                _checkbox.Text = Element.CheckBoxText;
            }

            Control.Invalidate();
        }

        protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            // Height changes split the space again; width is not tracked.
            if (e.PropertyName == VisualElement.HeightProperty.PropertyName
                && Element != null)
            {
                OnHeightChanged();
            }

            // Setting Checked here raises CheckedChange only if the state differs, and the handler
            // then writes the same value back to the element.
            if (e.PropertyName == TitledCheckBox.CheckedProperty.PropertyName
                && Element != null)
            {
                _checkbox.Checked = Element.Checked;
            }
        }
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (disposing)
            {
                if (_checkbox != null)
                {
                    // Detaching the handler stops a disposed checkbox from writing to the element.
                    _checkbox.CheckedChange -= OnCheckedChange;
                }
                _checkbox.CleanupView();
                _title.CleanupView();
            }
        }

        /// <summary>
        /// コントロール高さを内部要素へ反映する
        /// </summary>
        void OnHeightChanged()
        {
            // The height left after both spacers is split between the title and the checkbox.
            // Example: 50 dp left at density 2 gives a title of 50 px and a checkbox of 50 px.
            float density = Context.Resources.DisplayMetrics.Density;
            
            // Spaceの高さを加味して本体コントロールの高さを設定
            // 単位が dp と dip(px) が混じって分かりにくくなってるので注意
            double tWHeight = Element.Height - (_spLT.LayoutParameters.Height / density)
                                             - (_spRB.LayoutParameters.Height / density);

            // The casts truncate: 51 dp at density 1.5 gives 38.25, so each part gets 38 px.
            int titleH = (int)(tWHeight * 0.5 * density);
            int checkH = (int)(tWHeight * 0.5 * density);
            _title.LayoutParameters.Height = titleH;
            _checkbox.LayoutParameters.Height = checkH;
        }

        /// <summary>
        /// This goes from checkbox to element; the title is not affected by the checked state.
        /// </summary>
        void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Element.Checked = e.IsChecked;
        }
    }
}
