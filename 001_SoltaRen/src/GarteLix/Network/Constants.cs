namespace GarteLix.Network
{
    /// <summary>
    /// ネットワーク通信に関する定数を定義するクラス。
    /// </summary>
    public class Constants
    {
        /// <summary>
        /// AccessTokenの有効期間（分）。
        /// </summary>
        public const int AccessTokenExpirationTimeMinutes = 120;

        /// <summary>
        /// RefreshTokenの有効期間（時）。
        /// </summary>
        public const int RefreshTokenExpirationTimeHours = 24;

        /// <summary>
        /// Basic認証認証スキーム。
        /// </summary>
        public const string KeyBasicAuthentication = "Basic";

        /// <summary>
        /// Token認証認証スキーム。
        /// </summary>
        public const string KeyTokenAuthentication = "Bearer";

        /// <summary>
        /// 通信タイムアウト時間（ミリ秒）。
        /// </summary>
        public const long TimeoutMillisDefault = 60000L;

        /// <summary>
        /// 通信タイムアウト時間（ミリ秒）。
        /// </summary>
        public const long TimeoutMillisCommonMachineListSearch = 30000L;
        
        /// <summary>
        /// 通信タイムアウト時間（ミリ秒）。
        /// </summary>
        public const long TimeoutMillisCommonFileRegistration = 30000L;

        /// <summary>
        /// 通信タイムアウト時間（ミリ秒）。
        /// </summary>
        public const long TimeoutMillisGarteLixShotSoltaRenReportRegistration = 30000L;

        /// <summary>
        /// 通信タイムアウト時間（ミリ秒）。
        /// </summary>
        public const long TimeoutMIllosRemanAcceptanceInspectionSearch = 120000L;
        
        /// <summary>
        /// <para>通信タイムアウト時間（ミリ秒）</para>        
        /// <para>リビルド分類情報検索</para>       
        /// </summary>
        public const long TimeoutMillisRemanClassSearch = 120000L;

    }
}
