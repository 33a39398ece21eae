namespace SoltaRen.Network
{
    /// <summary>
    /// アプリケーション時に格納するアプリケーションIDの値を定数化したクラスです。
    /// </summary>
    public sealed class ApplicationIds
    {
        /// <summary>GarteLix Pocket</summary>
        public const string Pocket = "Pocket";

        /// <summary>GarteLix Shot</summary>
        public const string Shot = "Shot";

        /// <summary>GarteLix Remanufacturing</summary>
        public const string Reman = "Reman";
    }
}
