namespace GarteLix.Network
{
    /// <summary>
    /// エラーコードを管理するクラス。
    /// </summary>
    /// <history>
    /// データ要求仕様 Ver.0.34 対応。
    /// </history>
    public sealed class ErrorCodes
    {
        /// <summary>
        /// HTTPリクエストエラー。
        /// </summary>
        public const string HttpRequest = "HttpRequest";

        /// <summary>
        /// HTTPリクエストタイムアウト。
        /// </summary>
        public const string HttpTimeout = "HttpTimeout";

        /// <summary>
        /// HTTPレスポンスなし。
        /// </summary>
        public const string HttpNullResponse = "HttpNullResponse";

        /// <summary>
        /// HTTP認証エラー。
        /// </summary>
        public const string Unauthorized = "Unauthorized";

        /// <summary>
        /// HTTPの未定義エラー。
        /// </summary>
        public const string Unknown = "Unknown";

        /// <summary>
        /// 戻り値取得失敗。
        /// </summary>
        public const string ReturnedNullOrEmpty = "ReturnedNullOrEmpty";

        /// <summary>
        /// 入力エラー(必須入力)。
        /// </summary>
        public const string RequireNonInput = "E1";

        /// <summary>
        /// 入力エラー(長さ)。
        /// </summary>
        public const string SizeOver = "E2";

        /// <summary>
        /// 入力エラー(文字種)。
        /// </summary>
        public const string FormatDifference = "E3";

        /// <summary>
        /// 入力エラー(上下限)。
        /// </summary>
        public const string NumericalRange = "E4";

        /// <summary>
        /// 入力エラー(参照権限)。
        /// </summary>
        public const string ReferenceAuthority = "E5";

        /// <summary>
        /// 入力エラー(アラーム)。
        /// </summary>
        public const string InvalidAlarmLevel = "E6";

        /// <summary>
        /// 入力エラー(利用権限)。
        /// </summary>
        public const string UsageAuthority = "E7";

        /// <summary>
        /// 検索対象データなし。
        /// </summary>
        public const string NoTargetData = "E8";

        /// <summary>
        /// 異常年月。
        /// </summary>
        public const string IncorrectYearMonth = "E9";

        /// <summary>
        /// 不正な言語ID。
        /// </summary>
        public const string InvalidLanguageId = "E10";

        /// <summary>
        /// 報告書作成不可。
        /// </summary>
        public const string NoReportCreation = "E11";

        /// <summary>
        /// アプリケーションコード未設定。
        /// </summary>
        public const string NoAppCode = "E12";

        /// <summary>
        /// 用途区分コード未設定。
        /// </summary>
        public const string NoPurposeCode = "E13";

        /// <summary>
        /// 優先区分コード未設定。
        /// </summary>
        public const string NoPriorityCode = "E14";

        /// <summary>
        /// FIR報告書番号（リビルド用）難易度取得用。
        /// </summary>
        public const string FIRReportNo = "E15";

        /// <summary>
        /// GarteLix-SHOT報告書番号（リビルド用）難易度取得用。
        /// </summary>
        public const string ShotReportNo = "E16";

        /// <summary>
        /// 拡張子未設定。
        /// </summary>
        public const string NoFileExtension = "E17";

        /// <summary>
        /// 存在しないファイル。
        /// </summary>
        public const string NoTargetFile = "E18";

        /// <summary>
        /// 履歴コード未設定。
        /// </summary>
        public const string HistoryCode = "E19";

        /// <summary>
        /// 日付項目未設定。
        /// </summary>
        public const string DateCode = "E20";

        /// <summary>
        /// 対履歴更新場合の機械情報キー項目未設定。
        /// </summary>
        public const string MandatoryHistoryCode = "E21";

        /// <summary>
        /// 作業者①権限エラー
        /// </summary>
        public const string MProAuthority = "E22";

        /// <summary>
        /// 未実行
        /// </summary>
        public const string Unpublished = "E23";

        /// <summary>
        /// mPro① 5.14.ｼｽﾃﾑ連携連動API実行失敗
        /// </summary>
        public const string MProAPI = "E24";

        /// <summary>
        /// 作業者②権限エラー
        /// </summary>
        public const string EditAuthority = "E25";

        /// <summary>
        /// すでに受領済み
        /// </summary>
        public const string Accepted = "E26";

        /// <summary>
        /// MaiL送信エラー
        /// </summary>
        public const string MailError = "E27";

        /// <summary>
        /// 所属情報の取得エラー
        /// </summary>
        public const string AffiliatedError = "E28";

        /// <summary>
        /// 更新データなし
        /// </summary>
        public const string UpdateError = "E29";

        /// <summary>
        /// 指定作業報告書とリビルド分類情報に不整合あり
        /// </summary>
        public const string MatchError = "E30";
        /// <summary>
        /// 更新内容なし
        /// </summary>
        public const string NoChangeError = "E31";
    }
}
