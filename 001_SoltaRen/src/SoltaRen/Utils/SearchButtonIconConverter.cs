/*
 * Maps a bool binding to an image: true takes the icon before the bar in the parameter, anything
 * else takes the last icon, and an empty or missing name gives no image.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
    /// <summary>
    /// Picks one of two icons by a bool: the parameter is "iconWhenTrue|iconWhenFalse".
    /// </summary>
    public class SearchButtonIconConverter : IValueConverter
    {
        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            var icons = (parameter as string ?? string.Empty).Split('|');
            // With no bar in the parameter, both cases share the one name.
            var name = (value is bool b && b) ? icons[0] : icons[icons.Length - 1];
            return string.IsNullOrEmpty(name) ? null : ImageSource.FromFile(name);
        }

        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            throw new NotSupportedException();
        }
    }
}
