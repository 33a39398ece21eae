/*
 * Declares the bindable state of a check box row that has a title and its own check box text, each
 * with a size. Every other property uses OneWay binding: the texts start empty and the sizes start
 * at Font.Default.FontSize.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Check box with a title line; Checked binds two-way.</summary>
    public class TitledCheckBox : View
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitledCheckBox), string.Empty);
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize), typeof(double), typeof(TitledCheckBox), Font.Default.FontSize);
        /// <summary>
        /// CheckBoxText is separate from Title, so the two lines can show different text.
        /// </summary>
        public static readonly BindableProperty CheckBoxTextProperty = BindableProperty.Create(nameof(CheckBoxText), typeof(string), typeof(TitledCheckBox), string.Empty);
        public static readonly BindableProperty CheckBoxTextSizeProperty = BindableProperty.Create(nameof(CheckBoxTextSize), typeof(double), typeof(TitledCheckBox), Font.Default.FontSize);
        /// <summary>
        /// Starts false, so the box is unchecked until a value is set or bound.
        /// </summary>
        public static readonly BindableProperty CheckedProperty = BindableProperty.Create(nameof(Checked), typeof(bool), typeof(TitledCheckBox), false, BindingMode.TwoWay);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give TitleSize and CheckBoxTextSize as named sizes such as
        /// Small or Large.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleSize { get => (double)GetValue(TitleSizeProperty); set => SetValue(TitleSizeProperty, value); }
        public string CheckBoxText { get => (string)GetValue(CheckBoxTextProperty); set => SetValue(CheckBoxTextProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double CheckBoxTextSize { get => (double)GetValue(CheckBoxTextSizeProperty); set => SetValue(CheckBoxTextSizeProperty, value); }
        public bool Checked { get => (bool)GetValue(CheckedProperty); set => SetValue(CheckedProperty, value); }
    }
}
