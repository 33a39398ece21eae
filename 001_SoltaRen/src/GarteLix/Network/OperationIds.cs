namespace GarteLix.Network
{
    /// <summary>
    /// 通信操作IDを管理するクラス。
    /// </summary>
    /// <history>
    /// ・データ要求仕様 Ver.0.34 対応
    /// ・データ要求仕様 Ver.1.07 対応
    /// </history>
    public sealed class OperationIds
    {
        /// <summary>
        /// GarteLix共通ログイン情報取得操作ID。
        /// </summary>
        public const int CommonLogin = 1;

        /// <summary>
        /// GarteLix共通AccessToken再発行操作ID。
        /// </summary>
        public const int CommonAccessTokenReissue = 2;

        /// <summary>
        /// GarteLix共通ログインユーザ情報検索操作ID。
        /// </summary>
        public const int CommonLoginUserSearch = 3;

        /// <summary>
        /// GarteLix共通利用規約確認状態登録。
        /// </summary>
        public const int CommonAgreementRegistration = 4;

        /// <summary>
        /// GarteLix共通ログ情報登録操作ID。
        /// </summary>
        public const int CommonLogRegistration = 5;

        /// <summary>
        /// GarteLix共通取扱説明書ダウンロード操作ID。
        /// </summary>
        public const int CommonHelpManualDownload = 6;

        /// <summary>
        /// GarteLix共通機械情報有無検索
        /// </summary> 
        public const int CommonMachineSearch = 17;

        /// <summary>
        /// GarteLix共通機械情報一覧検索操作ID。
        /// </summary>
        public const int CommonMachineListSearch = 18;

        /// <summary>
        /// GarteLix共通保留機械情報検索操作ID。
        /// </summary>
        public const int CommonHeldMachineSearch = 19;

        /// <summary>
        /// GarteLix共通保留機械情報全件検索操作ID。
        /// </summary>
        public const int CommonHeldMachineAllSearch = 20;

        /// <summary>
        /// GarteLix共通機種分類名称検索操作ID。
        /// </summary>
        public const int CommonClassSearch = 21;

        /// <summary>
        /// GarteLix共通機能使用可否確認操作ID。
        /// </summary>
        public const int CommonSystemAuth = 34;

        /// <summary>
        /// GarteLix共通アプリケーションバージョン有効性確認操作ID。
        /// </summary>
        public const int CommonAppVersionCheck = 35;

        /// <summary>
        /// GarteLix共通ニュース情報検索操作ID。
        /// </summary>
        public const int CommonNewsSearch = 36;

        /// <summary>
        /// GarteLix共通機種情報読込操作ID。
        /// </summary>
        public const int CommonModelSearch = 49;

        /// <summary>
        /// GarteLix共通ファイル登録操作ID。
        /// </summary>
        public const int CommonFileRegistration = 65;

        /// <summary>
        /// GarteLix共通点検項目読込操作ID。
        /// </summary>
        public const int GarteLixInspectionItemSearch = 82;

        /// <summary>
        /// GarteLix共通点検部品読込操作ID。
        /// </summary>
        public const int GarteLixInspectionKeyPartsSearch = 83;

        /// <summary>
        /// GarteLix共通最新予測結果読込操作ID。
        /// </summary>
        public const int GarteLixLatestPredictionResultSearch = 84;


        /// <summary>
        /// GarteLixSHOTリビルド検査報告書・作業報告書共通情報登録操作ID。
        /// </summary>
        public const int SoltaRenReportRegistration = 97;

        /// <summary>
        /// GarteLixSHOTリビルド検査報告書・作業報告書共通情報登録(コア品用)操作ID。
        /// </summary>
        public const int SoltaRenCoreReportRegistration = 113;

        /// <summary>
        /// Reman共通ログイン情報取得操作ID。
        /// </summary>
        public const int SoltaRenLogin = 114;

        /// <summary>
        /// Reman共通報告書情報取得操作ID。
        /// </summary>
        public const int SoltaRenReportDownload = 115;

        /// <summary>
        /// Reman共通受領報告書登録操作ID。
        /// </summary>
        public const int SoltaRenReceiveReportRegistration = 116;

        /// <summary>
        /// Reman共通作業報告書遠隔地指示登録操作ID。
        /// </summary>
        public const int SoltaRenReportLocationRegistration = 117;

        /// <summary>
        /// Reman共通再検査対象機械検索操作ID。
        /// </summary>
        public const int SoltaRenReInspectionSearch = 118;

        /// <summary>
        /// Reman共通ヘッダ情報取得操作ID。
        /// </summary>
        public const int SoltaRenReportHeaderSearch = 119;

        /// <summary>
        /// Reman共通送付情報検索操作ID。
        /// </summary>
        public const int SoltaRenDeliveryInfoSearch = 120;

        /// <summary>
        /// Reman共通リビルド分類情報検索操作ID。
        /// </summary>
        public const int SoltaRenRemanClassSearch = 121;

        /// <summary>
        /// Reman共通劣化コンポ情報検索操作ID。
        /// </summary>
        public const int SoltaRenRemanUnitSearch = 128;

        /// <summary>
        /// Reman共通取付部品検査報告書登録操作ID。
        /// </summary>
        public const int SoltaRenRemanInstallPartsReportRegistration = 129;

        /// <summary>
        /// 北京超图地理信息系统・化標APIエンドポイント. 緯度経度=>画面ピクセル変換操作ID。
        /// </summary>
        public const int BeijingSuperMapConvertPoint = -1;
    }
}
