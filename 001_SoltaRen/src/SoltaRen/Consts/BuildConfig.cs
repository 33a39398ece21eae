namespace SoltaRen.Consts
{
    public static class BuildConfig
    {
        public const bool IsRelease = true;
        public static bool IsDebug = false;
        public static bool IsDebugLogOutputOn = false;
        public static TargetData DebugLogOutputObjects = TargetData.None;
        public static bool IsShowAdapterDebugLog = false;
        public static bool IsAdapterReleaseDebugLog = false;

        private const string Verify = "https://test.portal.example/GarteLixAPI";
        private const string LocationChinaVerify = "https://location-test.portal-cn.example/GarteLixAPI/";
        private const string Product = "https://app.portal.example/GarteLixAPI";
        private const string LocationProduct = "https://app.portal.example/GarteLixAPI";
        private const string China = "https://app.portal-cn.example/GarteLixAPI";
        private const string LocationChina = "https://location.portal-cn.example/GarteLixAPI";
        private const string Origin = "https://app.portal-cn.example/GarteLixAPI";
        internal static string Server => System.Environment.GetEnvironmentVariable("SOLTAREN_SERVER");

        /// <summary>
        /// A null or empty country selects Origin. Only the exact, case-sensitive "CHN" selects
        /// China, and every other code gets Product.
        /// A non-empty SOLTAREN_SERVER setting comes first: $SOLTAREN_SERVER/GarteLixAPI for every country.
        /// </summary>
        public static string ApiAddress(string countryCode)
        {
            if (!string.IsNullOrEmpty(Server)) return Server + "/GarteLixAPI";
            if (string.IsNullOrEmpty(countryCode))
            {
                return Origin;
            }
            return countryCode == "CHN" ? China : Product;
        }

        /// <summary>
        /// Same rule as ApiAddress, but "CHN" selects LocationChina, while other codes still get
        /// Product.
        /// A non-empty SOLTAREN_SERVER setting comes first: $SOLTAREN_SERVER/GarteLixAPI for every country.
        /// </summary>
        public static string LocationApiAddress(string countryCode)
        {
            if (!string.IsNullOrEmpty(Server)) return Server + "/GarteLixAPI";
            if (string.IsNullOrEmpty(countryCode))
            {
                return Origin;
            }
            return countryCode == "CHN" ? LocationChina : Product;
        }
    }
}
