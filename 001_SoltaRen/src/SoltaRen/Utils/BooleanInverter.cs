/*
 * Negates a boolean for one-way Xamarin.Forms bindings. Convert rejects any target type other than
 * bool, and ConvertBack always throws NotSupportedException, so a binding can never write back
 * through it.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
    public class BooleanInverter : IValueConverter
    {
        public object Convert(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            if (targetType != typeof(bool))
            {
                throw new InvalidOperationException("The target must be a boolean");
            }

            // A null or non-bool value makes this unboxing cast throw.
            return !((bool)value);
        }

        public object ConvertBack(
            object value,
            Type targetType,
            object parameter,
            CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
