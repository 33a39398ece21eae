/*
 * Declares the bindable state of a labelled check box: checked state, label text, text colour,
 * text size and unchecked frame style. Only Checked is TwoWay, so it is the one property whose
 * changes made by the control flow back into the bound source. The other four are one-way inputs.
 * Defaults are unchecked, empty text, black text, the default font size and no frame.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Check box with its own label; Checked binds two-way so a tap reaches the view model.
    /// </summary>
    public class CheckBox : View
    {
        /// <summary>Frame colour shown while unchecked; None draws no frame.</summary>
        public enum FrameColor { None, White }

        /// <summary>Lets XAML write {x:Static controls:CheckBox.White}.</summary>
        public const FrameColor White = FrameColor.White;

        /// <summary>
        /// TwoWay is the default mode here, so XAML need not write Mode=TwoWay for a tap to reach
        /// the bound bool.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(CheckBox), false, BindingMode.TwoWay);
        public static readonly BindableProperty TextProperty = BindableProperty.Create(nameof(Text), typeof(string), typeof(CheckBox), string.Empty);
        public static readonly BindableProperty TextColorProperty = BindableProperty.Create(nameof(TextColor), typeof(Color), typeof(CheckBox), Color.Black);
        public static readonly BindableProperty TextSizeProperty = BindableProperty.Create(nameof(TextSize), typeof(double), typeof(CheckBox), Font.Default.FontSize);
        /// <summary>
        /// Defaults to None, so no frame is requested while unchecked unless White is set.
        /// </summary>
        public static readonly BindableProperty UncheckedColorProperty = BindableProperty.Create(nameof(UncheckedColor), typeof(FrameColor), typeof(CheckBox), FrameColor.None);

        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
        public string Text { get => (string)GetValue(TextProperty); set => SetValue(TextProperty, value); }
        public Color TextColor { get => (Color)GetValue(TextColorProperty); set => SetValue(TextColorProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML write named sizes such as Small or Large as well as plain
        /// numbers.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TextSize { get => (double)GetValue(TextSizeProperty); set => SetValue(TextSizeProperty, value); }
        public FrameColor UncheckedColor { get => (FrameColor)GetValue(UncheckedColorProperty); set => SetValue(UncheckedColorProperty, value); }
    }
}
