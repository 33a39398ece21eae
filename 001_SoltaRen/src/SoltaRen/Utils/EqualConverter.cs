using System;
using System.Globalization;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
    /// <summary>
    /// True when the bound value, as text, equals the parameter.
    /// </summary>
    public class EqualConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return string.Equals(value?.ToString(), parameter?.ToString());
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
