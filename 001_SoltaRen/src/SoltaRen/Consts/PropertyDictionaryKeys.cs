/*
 * String keys for app settings and session values, covering login and token data, location search,
 * distances, notifications, guide options, news and terms state. Lookups match on the key text,
 * not on the constant name. Each text must therefore stay distinct and unchanged for existing
 * entries to be found. The texts follow no single pattern: some use a PropertiesDictionaryKey or
 * PropertyKey prefix, others are bare words, and several differ from their constant's name.
 */
namespace SoltaRen.Consts
{
    public static class PropertyDictionaryKeys
    {
        public const string GesId = "PropertiesDictionaryKeyGesId";
        public const string GesPassword = "PropertiesDictionaryKeyPassword";

        public const string CountryCode = "PropertyKeyCountryCode";

        public const string CompanyRank = "PropertiesDictionaryKeyCompanyRank";
        public const string LocationSearchRadius = "PropertyKeyLocationSearchRadius";

        public const string LocationSearchRadiusRatio = "PropertiesDictionaryKeySearchRadiusRatio";

        public const string HomeLatitude = "PropertiesDictionaryKeyHomeLatitude";
        public const string HomeLongitude = "PropertiesDictionaryKeyHomeLongitude";

        /// <summary>
        /// The key text says IsHeldMachineSearchAll although the constant is UseMachineSearchAll.
        /// </summary>
        public const string UseMachineSearchAll = "PropertiesDictionaryKeyIsHeldMachineSearchAll";
        public const string UseWideArea = "PropertiesDictionaryKeyIsWideArea";
        
        public const string LastUpdateDate = "PropertiesDictionaryKeyLastUpdateDate";

        public const string UseAutoUpdate = "PropertiesDictionaryKeyIsUpdate";
        public const string AutoUpdateDistance = "PropertiesDictionaryKeyUpdateDistance";

        public const string UseNotificate = "PropertiesDictionaryKeyIsNotificate";
        public const string NotificateDistance = "PropertiesDictionaryKeyNotificateDistance";

        public const string DistanceUnit = "PropertiesDictionaryKeyUnit";
        public const string UseDistanceNavigation = "PropertiesDictionaryKeyIsShowDistance";

        public const string AskUseGuideFunction = "AskUsingGuideFunction";
        public const string UseGuideFunction = "UsingGuideFunction";

        public const string AlarmRange = "PropertiesDictionaryKeyAlarmRange";
        
        public const string JobTitle = "PropertiesDictionaryKeyJobTitle";

        public const string ReadNewsIds = "AlreadyReadNewsId";

        public const string SortCondition = "PropertiesDictionaryKeySortCondition";

        public const string TermsAgreed = "PropertiesDictionaryKeyTermsOfServiceAgreed";
        public const string TermsAppVersion = "PropertiesDictionaryKeyTermsOfServiceAppVersion";

        public const string SuggestDataDownloaded = "PropertiesDictionaryKeyInitialSuggest";
        public const string SuggestDeliveryDataDownloaded = "PropertiesDictionaryKeyInitialDeliverySuggest";

        /// <summary>
        /// The key text names an introduction movie being visited.
        /// </summary>
        public const string MovieWatched = "PropertiesDictionaryKeyIsIntroductionMovieVisited";

        /// <summary>
        /// The token and login keys carry no prefix in their text.
        /// </summary>
        public const string AccessToken = "AccessToken";
        public const string RefreshToken = "RefreshToken";
        public const string LastTokenRefreshTime = "TokenLastRefreshTime";

        public const string LastLoginDateTime = "LastLoginDateTime";

        /// <summary>
        /// Despite the constant's name, the key text is IsResizeImage.
        /// </summary>
        public const string EditImageSize = "PropertiesDictionaryKeyIsResizeImage";

        public const string IsVisiableReportType = "PropertiesDictionaryKeyIsVisiableReportType";

        public const string OfficeCode = "PropertyKeyOfficeCode";
    }
}
