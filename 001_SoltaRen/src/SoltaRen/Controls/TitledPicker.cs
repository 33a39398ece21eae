/*
 * Inherits every Picker property, including PickerType, and adds a title text and its size; Picker
 * here is this namespace's class, not Xamarin.Forms.Picker.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Picker with a title line above it.</summary>
    public class TitledPicker : Picker
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitledPicker), string.Empty);
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize), typeof(double), typeof(TitledPicker), Font.Default.FontSize);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give TitleSize as a named size.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleSize { get => (double)GetValue(TitleSizeProperty); set => SetValue(TitleSizeProperty, value); }
    }
}
