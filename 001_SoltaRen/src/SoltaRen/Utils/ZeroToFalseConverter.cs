/*
 * Binding converter that gives true for a non-zero int and false for zero or null; it requires a
 * bool target and converts one way only.
 */
using System;
using System.Globalization;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
	public class ZeroToFalseConverter : IValueConverter
	{
		public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
		{
			if (targetType != typeof(bool))
			{
				throw new InvalidOperationException("The target must be a boolean");
			}

			if (value == null)
			{
				return false;
			}

			// The value is unboxed as int, so a boxed long or a string throws
			// InvalidCastException.
			return ((int)value != 0);
		}
  
		public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
		{
			throw new NotSupportedException();
		}
	}
}
