/*
 * Extends Button with an icon name and a separate enabled flag. IsButtonEnabled defaults to true
 * and is distinct from Button.IsEnabled; nothing in this class links the two, so setting one
 * leaves the other unchanged.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Side-menu row: a button with an icon (drawable name).</summary>
    public class MenuButton : Button
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(MenuButton), null);
        public static readonly BindableProperty IsButtonEnabledProperty = BindableProperty.Create(nameof(IsButtonEnabled), typeof(bool), typeof(MenuButton), true);

        public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
        public bool IsButtonEnabled { get => (bool)GetValue(IsButtonEnabledProperty); set => SetValue(IsButtonEnabledProperty, value); }
    }
}
