namespace GarteLix.Network
{
    /// <summary>
    /// エントリポイント情報を管理するクラス。
    /// </summary>
    /// <history>
    /// データ要求仕様 Ver.0.34 対応。
    /// </history>
    public class EntryPoints
    {
        /// <summary>
        /// Operation #1: GarteLix共通ログイン情報取得
        /// </summary>
        public const string CommonLogin = "/Common_Login";

        /// <summary>
        /// Operation #2: GarteLix共通AccessToken再発行
        /// </summary>
        public const string CommonAccessTokenReissue = "/Common_AccessToken_Reissue";
        
        /// <summary>
        /// Operation #4: GarteLix共通利用規約確認状態登録
        /// </summary>
        public const string CommonAgreementRegistration = "/Common_Agreement_Registration";

        /// <summary>
        /// Operation #3: GarteLix共通ログインユーザ情報検索
        /// </summary>
        public const string CommonLoginUserSearch = "/Common_Login_User_Search";

        /// <summary>
        /// Operation #5: GarteLix共通ログ情報登録
        /// </summary>
        public const string CommonLogRegistration = "/Common_Log_Registration";

        /// <summary>
        /// Operation #6: GarteLix共通取扱説明書ダウンロード
        /// </summary>
        public const string CommonHelpManualDownload = "/Common_HelpManual_Download";
        
        /// <summary>
        /// Operation #17: GarteLix共通機械情報有無検索
        /// </summary>
        public const string CommonMachineSearch = "/Common_Machine_Search";

        /// <summary>
        /// Operation #18: GarteLix共通機械情報一覧検索
        /// </summary>
        public const string CommonMachineListSearch = "/Common_Machine_List_Search";

        /// <summary>
        /// Operation #19: GarteLix共通保留機械情報検索
        /// </summary>
        public const string CommonHeldMachineSearch = "/Common_HeldMachine_Search";

        /// <summary>
        /// Operation #20: GarteLix共通保留機械情報全件検索
        /// </summary>
        public const string CommonHeldMachineAllSearch = "/Common_HeldMachine_All_Search";

        /// <summary>
        /// Operation #21: GarteLix共通機種分類名称検索
        /// </summary>
        public const string CommonClassSearch = "/Common_Class_Search";
        
        /// <summary>
        /// Operation #34: GarteLix共通機能使用可否確認
        /// </summary>
        public const string CommonSystemAuth = "/Common_System_Auth";

        /// <summary>
        /// Operation #35: GarteLix共通アプリケーションバージョン有効性確認
        /// </summary>
        public const string CommonAppVersionCheck = "/Common_AppVersion_Check";
        
        /// <summary>
        /// Operation #36: GarteLix共通ニュース情報検索
        /// </summary>
        public const string CommonNewsSearch = "/Common_News_Search";
        
        /// <summary>
        /// Operation #49: GarteLix共通機種情報読込
        /// </summary>
        public const string CommonModelSearch = "/Common_Model_Search";

        /// <summary>
        /// Operation #65: GarteLix共通ファイル登録
        /// </summary>
        public const string CommonFileRegistration = "/Common_File_Registration";

        /// <summary>
        /// Operation #82: GarteLix共通点検項目読込
        /// </summary>
        public const string GarteLixInspectionItemSearch = "/GarteLix_InspectionItem_Search";

        /// <summary>
        /// Operation #83: GarteLix共通点検部品読込
        /// </summary>
        public const string GarteLixInspectionKeyPartsSearch = "/GarteLix_InspectionKeyParts_Search";

        /// <summary>
        /// Operation #84: GarteLix共通最新予測結果読込
        /// </summary>
        public const string GarteLixLatestPredictionResultSearch = "/GarteLix_LatestPredictionResult_Search";

        /// <summary>
        /// Operation #85: GarteLix共通機械分類情報検索
        /// </summary>
        public const string GarteLixPredictionSearch = "/GarteLix_Prediction_Search";

        /// <summary>
        /// Operation #92: GarteLix共通メジャメント実測詳細情報取得
        /// </summary>
        public const string GarteLixWesrMeasurementMasterSearch = "/GarteLix_WesrMeasurementMaster_Search";

        /// <summary>
        /// Operation #95: GarteLixSHOT_稼動情報分析結果検索
        /// </summary>
        public const string GarteLixOperationInfomationAnalysisSearch = "/GarteLix_OperationInfomationAnalysis_Search";

        /// <summary>
        /// Operation #114: Reman共通ログイン情報取得
        /// </summary>
        public const string SoltaRenLogin = "/Reman_Login";

        /// <summary>
        /// Operation #119: Reman共通ヘッダ情報取得
        /// </summary>
        public const string SoltaRenReportHeaderSearch = "/Reman_ReportHeader_Search";

        /// <summary>
        /// Operation #97: GarteLixSHOTリビルド検査報告書・作業報告書共通情報登録
        /// </summary>
        public const string SoltaRenReportRegistration = "/Reman_Report_Registration";

        /// <summary>
        /// Operation #116: Reman共通受入検査報告書検索
        /// </summary>
        public const string SoltaRenAcceptanceInspectionSearch = "/Reman_AcceptanceInspection_Search";

        /// <summary>
        /// Operation #120: Reman共通送付情報検索
        /// </summary>
        public const string SoltaRenDeliveryInfoSearch = "/Reman_DeliveryInfo_Search";

        /// <summary>
        /// Operation #121: Reman共通リビルド分類情報検索
        /// </summary>
        public const string SoltaRenRemanClassSearch = "/Reman_Class_Search";

        /// <summary>
        /// Operation #128: Reman共通劣化コンポ情報検索
        /// </summary>
        public const string SoltaRenRemanUnitSearch = "/Reman_Unit_Search";

        /// <summary>
        /// Operation #129: Reman共通取付部品検査報告書登録
        /// </summary>
        public const string SoltaRenRemanInstallPartsReportRegistration = "/Reman_Install_Parts_Report_Registration";


        /// <summary>
        /// Operation #86: GarteLixSHOT検査報告書登録
        /// </summary>
        public const string GarteLixShotInspectReportRegistration = "/GarteLixSHOT_InspectReport_Registration";

        /// <summary>
        /// Operation #113: GarteLixSHOTリビルド検査報告書・作業報告書共通情報登録(コア品用)
        /// </summary>
        public const string SoltaRenCoreReportRegistration = "/GarteLixSHOTRemanufacturing_CoreReport_Registration";


        #region Operation #-1: 北京超图地理信息系统・化標APIエンドポイント
        #endregion

        /// <summary>
        /// キー特定API。
        /// </summary>
        public const string BeijingSuperMapConvertPoint = "/convert";

    }
}
