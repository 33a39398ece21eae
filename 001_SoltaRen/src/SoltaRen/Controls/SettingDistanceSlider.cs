/*
 * Extends the generic settings row with float values by adding a sub-text size, a check box title
 * and a check state. Checked is TwoWay, so toggling it in the view updates a bound view model
 * without an explicit Mode.
 */
using Xamarin.Forms;

using SoltaRen.Controls.Base;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Search-radius slider row; Value is the slider position as a fraction (0.01 to 1.0) and
    /// Checked switches to the wide-area scale.
    /// </summary>
    public class SettingDistanceSlider : SettingPageControl<float>
    {
        public static readonly BindableProperty SubTextSizeProperty = BindableProperty.Create(nameof(SubTextSize), typeof(double), typeof(SettingDistanceSlider), Font.Default.FontSize);
        public static readonly BindableProperty CheckBoxTitleProperty = BindableProperty.Create(nameof(CheckBoxTitle), typeof(string), typeof(SettingDistanceSlider), string.Empty);
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(SettingDistanceSlider), false, BindingMode.TwoWay);

        /// <summary>
        /// FontSizeConverter lets XAML give SubTextSize as a named size as well as a number.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double SubTextSize { get => (double)GetValue(SubTextSizeProperty); set => SetValue(SubTextSizeProperty, value); }
        public string CheckBoxTitle { get => (string)GetValue(CheckBoxTitleProperty); set => SetValue(CheckBoxTitleProperty, value); }
        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
    }
}
