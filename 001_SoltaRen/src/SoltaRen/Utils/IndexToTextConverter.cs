using System;
using System.Collections;
using System.Globalization;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
    /// <summary>
    /// Turns an index into the text at that position of the list given as parameter, and back.
    /// </summary>
    public class IndexToTextConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var list = parameter as IList;
            return (list != null && value is int index && 0 <= index && index < list.Count) ? list[index]?.ToString() : string.Empty;
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            return (parameter as IList)?.IndexOf(value) ?? -1;
        }
    }
}
