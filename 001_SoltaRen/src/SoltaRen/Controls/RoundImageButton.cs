/*
 * Adds one bindable property to Button that picks the background from a fixed set; inside the
 * class, the nested Color enum hides Xamarin.Forms.Color.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Round image button; ButtonColor picks the background.</summary>
    public class RoundImageButton : Button
    {
        public enum Color
        {
            Gray,
            Red,
            Green,
            Blue,
            Yellow,
            Enabled,
            Disabled,
        }

        /// <summary>
        /// Defaults to Gray.
        /// </summary>
        public static readonly BindableProperty ButtonColorProperty = BindableProperty.Create(nameof(ButtonColor), typeof(Color), typeof(RoundImageButton), Color.Gray);

        public Color ButtonColor { get => (Color)GetValue(ButtonColorProperty); set => SetValue(ButtonColorProperty, value); }
    }
}
