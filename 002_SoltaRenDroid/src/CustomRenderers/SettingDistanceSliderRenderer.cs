/*
 * Renders SettingDistanceSlider as an inflated layout holding a title, five distance labels, a
 * checkbox and a SeekBar. OnElementChanged builds and wires the views once, then copies sizes,
 * texts, the slider value and the checkbox state from the element. User input flows back to the
 * element. Seekbar moves write Element.Value as a fraction of 100. Checkbox toggles write
 * Element.Checked and relabel the five marks through SettingSearchRadius.DisplayNameOf, which is
 * given the checked state.
 */
using System;
using System.ComponentModel;
using Android.Widget;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

[assembly: ExportRenderer(typeof(SettingDistanceSlider), typeof(SettingDistanceSliderRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class SettingDistanceSliderRenderer : ViewRenderer<SettingDistanceSlider, Android.Views.ViewGroup>
    {
        private const int Min = 0;
        /// <summary>
        /// Seekbar range; Element.Value maps onto it as Value × 100.
        /// </summary>
        private const int Max = 100;

        private TextView _title;
        private TextView _text1;
        private TextView _text2;
        private TextView _text3;
        private TextView _text4;
        private TextView _text5;
        private SeekBar _seekbar;
        private Android.Widget.CheckBox _checkbox;


        public SettingDistanceSliderRenderer(Android.Content.Context context) : base(context)
        {
        }

        protected override void OnElementChanged(ElementChangedEventArgs<SettingDistanceSlider> e)
        {
            base.OnElementChanged(e);

            if (Control is null)
            {
                var result = Android.Views.LayoutInflater.FromContext(Context).Inflate(Resource.Layout.SettingDistanceSlider, null) as Android.Views.ViewGroup;
                // If the layout root is not a ViewGroup, the method returns with Control unset and
                // skips all setup, including the NewElement block below.
                if(result == null){
                    return;
                }
                _title = result.FindViewById<TextView>(Resource.Id.title);
                _title.SetTextColor(Android.Graphics.Color.Black);
                _text1 = result.FindViewById<TextView>(Resource.Id.label1);
                _text1.SetTextColor(Android.Graphics.Color.Black);
                _text2 = result.FindViewById<TextView>(Resource.Id.label2);
                _text2.SetTextColor(Android.Graphics.Color.Black);
                _text3 = result.FindViewById<TextView>(Resource.Id.label3);
                _text3.SetTextColor(Android.Graphics.Color.Black);
                _text4 = result.FindViewById<TextView>(Resource.Id.label4);
                _text4.SetTextColor(Android.Graphics.Color.Black);
                _text5 = result.FindViewById<TextView>(Resource.Id.label5);
                _text5.SetTextColor(Android.Graphics.Color.Black);

                _checkbox = result.FindViewById<Android.Widget.CheckBox>(Resource.Id.checkbox);
                _checkbox.SetTextColor(Android.Graphics.Color.Black);
                _checkbox.CheckedChange += OnCheckedChange;

                _seekbar = result.FindViewById<SeekBar>(Resource.Id.rangebar);
                _seekbar.Max = Max;
                _seekbar.ProgressChanged += OnProgressChanged;

                SetNativeControl(result);
            }
            if (e.NewElement != null)
            {
                // Title and label sizes are applied in raw pixels.
                float titleSize = (float)Element.TitleSize;
                _title.SetTextSize(Android.Util.ComplexUnitType.Px, titleSize);
               
                float subSize = (float)Element.SubTextSize;
                _text1.SetTextSize(Android.Util.ComplexUnitType.Px, subSize);
                _text2.SetTextSize(Android.Util.ComplexUnitType.Px, subSize);
                _text3.SetTextSize(Android.Util.ComplexUnitType.Px, subSize);
                _text4.SetTextSize(Android.Util.ComplexUnitType.Px, subSize);
                _text5.SetTextSize(Android.Util.ComplexUnitType.Px, subSize);
                _checkbox.SetTextSize(Android.Util.ComplexUnitType.Px, subSize);

                _title.Text = Element.Title;

                // Value is scaled and truncated to an int step, e.g. 0.555 becomes 55. Setting
                // Progress, and Checked below, can raise the change handlers, which write the
                // values back to the element.
                _seekbar.Progress = (int)(Element.Value * 100f);
                _checkbox.Text = Element.CheckBoxTitle;
                _checkbox.Checked = Element.Checked;
                SetLabelsText(Element.Checked);
            }
        }

        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
        }

        private void OnProgressChanged(object sender, SeekBar.ProgressChangedEventArgs e)
        {
            var progress = e.Progress;

            // Progress 0 is clamped to 1, so Value never drops below 0.01; progress 55 gives 0.55
            // and 100 gives 1.0.
            float ratio = progress < 1 ? 1 : progress;
            float position = ratio * 0.01f;

            Element.Value = position;
        }

        private void OnCheckedChange(object sender, CompoundButton.CheckedChangeEventArgs e)
        {
            Element.Checked = e.IsChecked;
            SetLabelsText(e.IsChecked);
        }

        private void SetLabelsText(bool isChecked)
        {
            // Labels 1 to 5 take positions 0 to 4, and the checked flag is passed through, so
            // toggling the checkbox can change all five names.
            _text1.Text = SettingSearchRadius.DisplayNameOf(0, isChecked);
            _text2.Text = SettingSearchRadius.DisplayNameOf(1, isChecked);
            _text3.Text = SettingSearchRadius.DisplayNameOf(2, isChecked);
            _text4.Text = SettingSearchRadius.DisplayNameOf(3, isChecked);
            _text5.Text = SettingSearchRadius.DisplayNameOf(4, isChecked);
        }

    }
}
