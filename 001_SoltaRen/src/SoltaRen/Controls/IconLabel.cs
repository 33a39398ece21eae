using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Label with a leading icon; Icon is a drawable name.</summary>
    public class IconLabel : Label
    {
        public static readonly BindableProperty IconProperty = BindableProperty.Create(nameof(Icon), typeof(string), typeof(IconLabel), null);

        public string Icon { get => (string)GetValue(IconProperty); set => SetValue(IconProperty, value); }
    }
}
