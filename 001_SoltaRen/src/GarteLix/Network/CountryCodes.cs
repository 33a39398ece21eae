namespace GarteLix.Network
{
    /// <summary>
    /// 国コードを管理するクラス。
    /// </summary>
    /// <history>
    /// データ要求仕様 Ver.0.34 対応。
    /// </history>
    public sealed class CountryCodes
    {
        /// <summary>
        /// 中国。
        /// </summary>
        public const string China = "CHN";

        /// <summary>
        /// 日本。
        /// </summary>
        public const string Japan = "JPN";
    }
}
