namespace GarteLix.Network
{
    /// <summary>
    /// 認証結果コードを管理するクラス。
    /// </summary>
    /// <history>
    /// データ要求仕様 Ver.0.34 対応。
    /// </history>
    public sealed class AuthenticationCodes
    {
        /// <summary>
        /// OK（<see cref="Network.Model.LoginResult.GetResultCode"/>は<see cref="Ok"/>を返却する。）。
        /// </summary>
        public const string Ok = "00";

        /// <summary>
        /// NG（<see cref="Network.Model.LoginResult.GetResultCode"/>は<see cref="Ng"/>を返却する。）。
        /// </summary>
        public const string Ng = "01";

        /// <summary>
        /// パスワード有効期限切れ（<see cref="Network.Model.LoginResult.GetResultCode"/>は<see cref="PasswardIsAboutToExpire"/>を返却する。）。
        /// </summary>
        public const string PasswardIsAboutToExpire = "02";

        /// <summary>
        /// システム権限不適合（<see cref="Network.Model.LoginResult.GetResultCode"/>は<see cref="NgSystemPriviledge"/>を返却する。）。
        /// </summary>
        public const string NgSystemPriviledge = "03";
    }
}
