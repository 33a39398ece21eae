/*
 * Extends Button with a placeholder text and its colour, both bindable OneWay.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Button showing the sort condition, or the placeholder while Text is empty.</summary>
    public class SortButton : Button
    {
        public static readonly BindableProperty PlaceholderProperty = BindableProperty.Create(nameof(Placeholder), typeof(string), typeof(SortButton), string.Empty);
        /// <summary>
        /// Color here is Xamarin.Forms.Color, and Color.Default is the library's marker for no
        /// explicit colour, so the placeholder has no colour of its own until one is set.
        /// </summary>
        public static readonly BindableProperty PlaceholderColorProperty = BindableProperty.Create(nameof(PlaceholderColor), typeof(Color), typeof(SortButton), Color.Default);

        public string Placeholder { get => (string)GetValue(PlaceholderProperty); set => SetValue(PlaceholderProperty, value); }
        public Color PlaceholderColor { get => (Color)GetValue(PlaceholderColorProperty); set => SetValue(PlaceholderColorProperty, value); }
    }
}
