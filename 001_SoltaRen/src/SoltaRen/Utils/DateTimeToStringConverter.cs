/*
 * Formats a bound DateTime as display text, using the resource date format with the invariant
 * culture; any other value, including null, throws.
 */
using System;
using System.Globalization;
using SoltaRen.Resx;
using Xamarin.Forms;

namespace SoltaRen.Utils
{
    public class DateTimeToStringConverter : IValueConverter
    {
        #region IValueConverter Implementations

        public object Convert(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 引数で受け取ったvalueを DateTime型 に変換
            // NULLAbleなDateTime型として変換
            DateTime? dateTime = value as DateTime?;

            // Nullのときは DateTime型に変換できないので失敗とみなす
            // targetTypeははストリングであることを確かめる処理は意図的に省く
            if (!dateTime.HasValue)
            {
                throw new InvalidOperationException("The target must be a DateTime");
            }

            // 表示形式はリソースの日付フォーマットに従う
            return dateTime.Value.ToString(AppResources.Common_Regex_DateFormat,
                CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// Hands the value back unchanged, so a two-way binding would receive the formatted text as
        /// is.
        /// </summary>
        public object ConvertBack(object value, Type targetType, object parameter, CultureInfo culture)
        {
            // 今回は使用しない
            return value;
        }

        #endregion
    }
}
