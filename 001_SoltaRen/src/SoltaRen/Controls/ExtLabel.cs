/*
 * Adds two bindable properties and four plain padding values to Label. IsVisibleUsingAnimation
 * defaults to true, so a label starts visible, and ControlBackgroundColor defaults to
 * Color.Default. The padding properties are ordinary CLR properties, not bindable, so XAML can set
 * them but cannot bind them, and they raise no change notice.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Label that can fade in/out (IsVisibleUsingAnimation) over its own background.</summary>
    public class ExtLabel : Label
    {
        public static readonly BindableProperty IsVisibleUsingAnimationProperty = BindableProperty.Create(nameof(IsVisibleUsingAnimation), typeof(bool), typeof(ExtLabel), true);
        public static readonly BindableProperty ControlBackgroundColorProperty = BindableProperty.Create(nameof(ControlBackgroundColor), typeof(Color), typeof(ExtLabel), Color.Default);

        public bool IsVisibleUsingAnimation { get => (bool)GetValue(IsVisibleUsingAnimationProperty); set => SetValue(IsVisibleUsingAnimationProperty, value); }
        public Color ControlBackgroundColor { get => (Color)GetValue(ControlBackgroundColorProperty); set => SetValue(ControlBackgroundColorProperty, value); }

        public int PaddingLeft { get; set; }
        public int PaddingTop { get; set; }
        public int PaddingRight { get; set; }
        public int PaddingBottom { get; set; }
    }
}
