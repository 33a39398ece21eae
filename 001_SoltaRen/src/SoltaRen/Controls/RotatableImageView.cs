/*
 * Holds the bindable inputs of an image view: a path, a whole-degree rotation and an untyped
 * Invalidator, all OneWay. ImagePath starts null and RotateDegrees at 0, so an unset view has no
 * image path and no turn.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Shows the image at ImagePath turned by RotateDegrees.</summary>
    public class RotatableImageView : View
    {
        public static readonly BindableProperty ImagePathProperty = BindableProperty.Create(nameof(ImagePath), typeof(string), typeof(RotatableImageView), null);
        /// <summary>
        /// An int, so fractional angles cannot be bound, and the value is not wrapped into 0 to 359
        /// here.
        /// </summary>
        public static readonly BindableProperty RotateDegreesProperty = BindableProperty.Create(nameof(RotateDegrees), typeof(int), typeof(RotatableImageView), 0);
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(RotatableImageView), null);

        public string ImagePath { get => (string)GetValue(ImagePathProperty); set => SetValue(ImagePathProperty, value); }
        public int RotateDegrees { get => (int)GetValue(RotateDegreesProperty); set => SetValue(RotateDegreesProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
    }
}
