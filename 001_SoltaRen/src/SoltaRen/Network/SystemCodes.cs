namespace SoltaRen.Network
{
    /// <summary>
    /// システムコードを定数化したクラスです。
    /// </summary>
    public sealed class SystemCodes
    {
        /// <summary>GarteLix Pocket</summary>
        public const string GarteLixPocket = "4000000415";
        /// <summary>GarteLix Shot</summary>
        public const string GarteLixShot = "4000000416";
        /// <summary>GarteLix Remanufacturing</summary>
        public const string SoltaRen = "4000000417";
        /// <summary>Service Bulletin</summary>
        public const string ServiceBulletin = "4000000102";
    }
}
