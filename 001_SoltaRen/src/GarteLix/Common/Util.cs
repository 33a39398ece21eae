using System;
using System.Globalization;

namespace GarteLix.Common
{
    /// <summary>
    /// Date strings, written with the invariant culture: yyyyMMdd for the request bodies, and
    /// "yyyy/MM/dd HH:mm:ss" for the stored report fields, which the DB models read back by
    /// splitting on the separators.
    /// </summary>
    public static class Util
    {
        public static string DateTime2yyyyMMddAsString(DateTime dateTime)
        {
            return dateTime.ToString("yyyyMMdd", CultureInfo.InvariantCulture);
        }

        public static string DateTime2yyyyMMddHHmmssAsString(DateTime dateTime)
        {
            return dateTime.ToString(StringFormats.yyyyMMdd_HHmmss, CultureInfo.InvariantCulture);
        }

        /// <summary>
        /// The app's string for a resource key (SoltaRen.Resx.AppResources, in the culture the
        /// view models' strings use); an unknown key is returned as it is, like the Translate markup.
        /// </summary>
        public static string GetTranslateString(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return string.Empty;
            }
            return SoltaRen.Resx.AppResources.ResourceManager.GetString(key, SoltaRen.Resx.AppResources.Culture) ?? key;
        }
    }
}
