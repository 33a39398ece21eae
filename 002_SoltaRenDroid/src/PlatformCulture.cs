using System;

namespace SoltaRen
{
    /// <summary>
    /// A platform locale name ("en-US", "en_US", "gsw") split into its parts; Localize falls back to the language code.
    /// </summary>
    public class PlatformCulture
    {
        public PlatformCulture(string platformCultureString)
        {
            if (string.IsNullOrEmpty(platformCultureString))
                throw new ArgumentException("Expected culture identifier", nameof(platformCultureString));
            LanguageCode = platformCultureString.Replace("_", "-").Split('-')[0];
        }

        /// <summary>The language part, before the first dash.</summary>
        public string LanguageCode { get; }
    }
}
