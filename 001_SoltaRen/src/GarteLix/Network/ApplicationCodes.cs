namespace GarteLix.Network
{
    /// <summary>
    /// アプリケーションコードを管理するクラス。
    /// </summary>
    /// <history>
    /// データ要求仕様 Ver.0.34 対応。
    /// </history>
    public sealed class ApplicationCodes
    {
        /// <summary>
        /// ポケットビュー。
        /// </summary>
        public const string Pocket = "1";

        /// <summary>
        /// GarteLix-SHOT。
        /// </summary>
        public const string Shot = "2";
        
        /// <summary>
        /// 工場リビルドシステム。
        /// </summary>
        public const string Reman = "4";
    }
}
