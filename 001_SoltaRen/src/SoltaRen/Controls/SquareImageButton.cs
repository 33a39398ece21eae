/*
 * A plain Button with one extra bindable property that picks a colour from a fixed set of named
 * choices.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Controls
{
    public class SquareImageButton : Button
    {
        /// <summary>
        /// Inside this class, Color means this enum rather than Xamarin.Forms.Color.
        /// </summary>
        public enum Color
        {
            White,
            Gray,
            Red,
            WhiteGray,
            Green,
            Blue,
            Purple,
            Orange,
        }

        /// <summary>
        /// The default is White.
        /// </summary>
        public static readonly BindableProperty ButtonColorProperty =
            BindableProperty.Create(
                nameof(ButtonColor),
                typeof(Color),
                typeof(RoundImageButton),
                Color.White);

        /// <summary>
        /// This property only stores the chosen value, and this class does not draw it.
        /// </summary>
        public Color ButtonColor
        {
            get
            {
                return (Color)GetValue(ButtonColorProperty);
            }

            set
            {
                SetValue(ButtonColorProperty, value);
            }
        }

        public SquareImageButton() : base()
        {
        }
    }
}
