namespace GarteLix.Network
{
    /// <summary>
    /// ログに関する操作を呼び出すための共通クラス。
    /// </summary>
    public sealed class Log
    {
        /// <summary>
        /// ログに記録する。
        /// </summary>
        /// <param name="tag">識別タグ。</param>
        /// <param name="msg">メッセージ。</param>
        public static void Debug(string tag, string msg)
        { }
    }
}
