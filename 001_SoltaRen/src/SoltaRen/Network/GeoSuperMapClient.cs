/*
 * Holds the coordinate service address and the reply codes that replies are checked against. The
 * codes come in two parallel sets with matching member names, one for the Info element and one for
 * the Status element, so each outcome, such as OK, goes by the same name in both.
 */
using System.Net.Http;
using Newtonsoft.Json;

namespace SoltaRen.Network
{
    public static class ServerAddresses
    {
        /// <summary>
        /// This is a const, so its value is compiled into every caller; changing it means
        /// rebuilding those callers.
        /// </summary>
        public const string BeijingSuperMap = "http://apps.dituhui.com/v1/coord";
    }

    public static class BeijingSuperMapCodes
    {
        /// <summary>
        /// APIサーバから返却されるInfo要素のコード
        /// </summary>
        public static class Info
        {
            public const string OK = "OK";
            public const string InvalidAk = "INVALID_AK";
            public const string InvalidParam = "INVALID_PARAM";
            public const string AccessTooFrequent = "ACCESS_TOO_FREQUENT";
            public const string DailyQueryOverLimit = "DAILY_QUERY_OVER_LIMIT";
            public const string UnknownError = "UNKNOW_ERROR";
        }

        /// <summary>
        /// APIサーバから返却されるStatus要素のコード
        /// </summary>
        public static class Status
        {
            /// <summary>
            /// Status codes are numeric but stored as strings, so compare them as text.
            /// </summary>
            public const string OK = "10000";
            public const string InvalidAk = "10001";
            public const string InvalidParam = "10002";
            public const string AccessTooFrequent = "10005";
            public const string DailyQueryOverLimit = "10006";
            public const string UnknownError = "99999";
        }
    }
}
