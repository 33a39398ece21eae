/*
 * Declares the bindable state of a two-level class picker: the selected class code, a font size,
 * and a title for each level. ClassCode alone is TwoWay, so a pick flows back to the view model.
 * Both titles start as empty strings.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Two-level (large/middle) class picker; ClassCode is the chosen class code.</summary>
    public class ClassPicker : View
    {
        /// <summary>
        /// A null default means no class is chosen yet. TwoWay carries the pick back without a Mode
        /// in XAML.
        /// </summary>
        public static readonly BindableProperty ClassCodeProperty = BindableProperty.Create(nameof(ClassCode), typeof(string), typeof(ClassPicker), null, BindingMode.TwoWay);
        public static readonly BindableProperty FontSizeProperty = BindableProperty.Create(nameof(FontSize), typeof(double), typeof(ClassPicker), Font.Default.FontSize);
        public static readonly BindableProperty LargeTitleProperty = BindableProperty.Create(nameof(LargeTitle), typeof(string), typeof(ClassPicker), string.Empty);
        public static readonly BindableProperty MiddleTitleProperty = BindableProperty.Create(nameof(MiddleTitle), typeof(string), typeof(ClassPicker), string.Empty);

        public string ClassCode { get => (string)GetValue(ClassCodeProperty); set => SetValue(ClassCodeProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give named sizes here as well as numbers.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double FontSize { get => (double)GetValue(FontSizeProperty); set => SetValue(FontSizeProperty, value); }
        public string LargeTitle { get => (string)GetValue(LargeTitleProperty); set => SetValue(LargeTitleProperty, value); }
        public string MiddleTitle { get => (string)GetValue(MiddleTitleProperty); set => SetValue(MiddleTitleProperty, value); }
    }
}
