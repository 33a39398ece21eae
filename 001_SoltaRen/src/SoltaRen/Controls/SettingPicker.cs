/*
 * Extends the generic settings row with int values by adding the item list, a dialog title, a
 * placeholder and a value text size, all four using OneWay binding.
 */
using System.Collections;
using Xamarin.Forms;

using SoltaRen.Controls.Base;

namespace SoltaRen.Controls
{
    /// <summary>Settings row choosing one of ItemsSource; Value is the chosen index.</summary>
    public class SettingPicker : SettingPageControl<int>
    {
        /// <summary>
        /// A non-generic IList that is null until set, so any list type can be bound.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList), typeof(SettingPicker), null);
        /// <summary>
        /// DialogTitle and Placeholder default to empty strings rather than null.
        /// </summary>
        public static readonly BindableProperty DialogTitleProperty = BindableProperty.Create(nameof(DialogTitle), typeof(string), typeof(SettingPicker), string.Empty);
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SettingPicker), string.Empty);
        public static readonly BindableProperty ValueTextSizeProperty = BindableProperty.Create(nameof(ValueTextSize), typeof(double), typeof(SettingPicker), Font.Default.FontSize);

        public IList ItemsSource { get => (IList)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public string DialogTitle { get => (string)GetValue(DialogTitleProperty); set => SetValue(DialogTitleProperty, value); }
        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give ValueTextSize as a named size such as Small.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double ValueTextSize { get => (double)GetValue(ValueTextSizeProperty); set => SetValue(ValueTextSizeProperty, value); }
    }
}
