namespace SoltaRen.Resx {
    /// <summary>
    ///   簡易的に型指定されていないリソース クラスなどを構築します。
    ///   クラスは ResGen または Visual Studio などのツールを使用して StronglyTypedResourceBuilder
    ///   から自動的に生成されました。モジュールを
    ///   再度ビルドせずに、ResGen ファイルを再生成するか、
    ///   Visual Studio プロジェクトをやり直して、メンバーを追加または削除するには、
    ///   .ResX ファイルを編集してください。
    /// </summary>
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources() {
        }
        
        /// <summary>
        ///   このクラスで使用されるキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SoltaRen.Resx.AppResources", typeof(AppResources).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの
        ///   現在のスレッドの CurrentUICulture プロパティをオーバーライドします。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Globalization.CultureInfo Culture {
            get {
                return resourceCulture;
            }
            set {
                resourceCulture = value;
            }
        }

        /// <summary>
        ///   Reman 画面[編集/見](Shot回数選択肢Lv0用)
        /// </summary>
        internal static string Remanufacturing_Shot {
            get {
                return ResourceManager.GetString("Remanufacturing_Shot", resourceCulture);
            }
        }

        /// <summary>
        ///   利用規約タイトル
        /// </summary>
        internal static string TermsOfServicePage_Title {
            get {
                return ResourceManager.GetString("TermsOfServicePage_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   PartsCondition要
        /// </summary>
        internal static string Common_PartsCondition_Attention {
            get {
                return ResourceManager.GetString("Common_PartsCondition_Attention", resourceCulture);
            }
        }

        /// <summary>
        ///   未取得
        /// </summary>
        internal static string Common_Unaquired {
            get {
                return ResourceManager.GetString("Common_Unaquired", resourceCulture);
            }
        }

        /// <summary>
        ///   利用規約 説明文章
        /// </summary>
        internal static string TermsOfService_Label_description {
            get {
                return ResourceManager.GetString("TermsOfService_Label_description", resourceCulture);
            }
        }

        /// <summary>
        ///   保存する
        /// </summary>
        internal static string Common_Save {
            get {
                return ResourceManager.GetString("Common_Save", resourceCulture);
            }
        }

        /// <summary>
        ///   システム
        /// </summary>
        internal static string Common_SortCondition_Placeholder {
            get {
                return ResourceManager.GetString("Common_SortCondition_Placeholder", resourceCulture);
            }
        }

        /// <summary>
        ///   CubePro Siteを起動するには、GADのユーザIDでのログインが必要です。
        ///ログインしますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_AskLoginWithSuggestDataLoading {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_AskLoginWithSuggestDataLoading", resourceCulture);
            }
        }

        /// <summary>
        ///   _タブレットの自動更新を行う_
        /// </summary>
        internal static string Setting_Label_automatic_update {
            get {
                return ResourceManager.GetString("Setting_Label_automatic_update", resourceCulture);
            }
        }

        /// <summary>
        ///   サーチの更新に失敗しました。失敗した件数は以下のとおりです。
        ///機械基本情報：{0}
        ///周辺機械情報：{1}
        ///地域別保有台数：{2}
        ///機種別部品：{3}
        ///アラート情報：{4}
        /// </summary>
        internal static string SoltaRenDialogMsg_LoadSuggestDataResult {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_LoadSuggestDataResult", resourceCulture);
            }
        }

        /// <summary>
        ///   利用規約同意文章
        /// </summary>
        internal static string TermsOfService_CheckBox {
            get {
                return ResourceManager.GetString("TermsOfService_CheckBox", resourceCulture);
            }
        }

        /// <summary>
        ///   _更新の時間_
        /// </summary>
        internal static string Setting_Label_during_of_update {
            get {
                return ResourceManager.GetString("Setting_Label_during_of_update", resourceCulture);
            }
        }

        /// <summary>
        ///   _設定_
        /// </summary>
        internal static string Setting_Title {
            get {
                return ResourceManager.GetString("Setting_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   表示できる上限件数を超えましたので，リスト上限まで結果を表示しています。
        /// </summary>
        internal static string SoltaRenDialogMsg_OverMaxPatsListSize {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_OverMaxPatsListSize", resourceCulture);
            }
        }

        /// <summary>
        ///   編集した写真が登録されていません。編集した写真を保存しますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_AskSaveEditedPicture {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_AskSaveEditedPicture", resourceCulture);
            }
        }

        /// <summary>
        ///   自動更新を行う間隔
        /// </summary>
        internal static string Setting_Label_during_of_automatic_update {
            get {
                return ResourceManager.GetString("Setting_Label_during_of_automatic_update", resourceCulture);
            }
        }

        /// <summary>
        ///   判別
        /// </summary>
        internal static string Common_ProblemType_Title {
            get {
                return ResourceManager.GetString("Common_ProblemType_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   削除する
        /// </summary>
        internal static string Common_Delete {
            get {
                return ResourceManager.GetString("Common_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   新しい(写真登録・詳細情報) > 古い(写真登録・詳細情報)
        /// </summary>
        internal static string Common_SortCondition_CreateDate_Dec {
            get {
                return ResourceManager.GetString("Common_SortCondition_CreateDate_Dec", resourceCulture);
            }
        }

        /// <summary>
        ///   古い(写真登録・詳細情報) > 新しい(写真登録・詳細情報)
        /// </summary>
        internal static string Common_SortCondition_CreateDate_Inc {
            get {
                return ResourceManager.GetString("Common_SortCondition_CreateDate_Inc", resourceCulture);
            }
        }

        /// <summary>
        ///   前回更新日
        /// </summary>
        internal static string Common_LastUpdateDate {
            get {
                return ResourceManager.GetString("Common_LastUpdateDate", resourceCulture);
            }
        }

        /// <summary>
        ///   再検索する
        /// </summary>
        internal static string SearchByLocation_Button_re_search {
            get {
                return ResourceManager.GetString("SearchByLocation_Button_re_search", resourceCulture);
            }
        }

        /// <summary>
        ///   機械号機も×・××号機
        ///のように入力のことも可能です。
        /// </summary>
        internal static string Common_EnterMachineSerialNo {
            get {
                return ResourceManager.GetString("Common_EnterMachineSerialNo", resourceCulture);
            }
        }

        /// <summary>
        ///   機械号機
        /// </summary>
        internal static string Common_SerialNo {
            get {
                return ResourceManager.GetString("Common_SerialNo", resourceCulture);
            }
        }

        /// <summary>
        ///   _更新の時間_
        /// 
        ///を知らせる
        /// </summary>
        internal static string Setting_Label_inform_the_update_time {
            get {
                return ResourceManager.GetString("Setting_Label_inform_the_update_time", resourceCulture);
            }
        }

        /// <summary>
        ///   客先名
        /// </summary>
        internal static string Common_CustomerName {
            get {
                return ResourceManager.GetString("Common_CustomerName", resourceCulture);
            }
        }

        /// <summary>
        ///   不明（N/A）の場合は、0で入力してください。
        /// </summary>
        internal static string ReportCreate_Placeholder_CustomerAdNumber {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_CustomerAdNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   客先AD番号
        /// </summary>
        internal static string ReportCreate_Label_CustomerAdNumber {
            get {
                return ResourceManager.GetString("ReportCreate_Label_CustomerAdNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   客先CD,客先名
        /// </summary>
        internal static string ReportCreate_Label_customer_code_and_name {
            get {
                return ResourceManager.GetString("ReportCreate_Label_customer_code_and_name", resourceCulture);
            }
        }

        /// <summary>
        ///   _言語_
        /// </summary>
        internal static string Setting_Label_language {
            get {
                return ResourceManager.GetString("Setting_Label_language", resourceCulture);
            }
        }

        /// <summary>
        ///   _検索可能な半径_
        /// </summary>
        internal static string Setting_Label_target_radius_distance {
            get {
                return ResourceManager.GetString("Setting_Label_target_radius_distance", resourceCulture);
            }
        }

        /// <summary>
        ///   検索結果
        /// </summary>
        internal static string Common_SearchResult {
            get {
                return ResourceManager.GetString("Common_SearchResult", resourceCulture);
            }
        }

        /// <summary>
        ///   検索する
        ///マーク
        /// </summary>
        internal static string SearchByMachineryInfomation_Button_Search {
            get {
                return ResourceManager.GetString("SearchByMachineryInfomation_Button_Search", resourceCulture);
            }
        }

        /// <summary>
        ///   提出する
        /// </summary>
        internal static string Common_Submit {
            get {
                return ResourceManager.GetString("Common_Submit", resourceCulture);
            }
        }

        /// <summary>
        ///   現在地から半径
        /// 
        ///10~500m以内の機械を　検索する
        /// </summary>
        internal static string SearchByLocation_Label_near_machine_search {
            get {
                return ResourceManager.GetString("SearchByLocation_Label_near_machine_search", resourceCulture);
            }
        }

        /// <summary>
        ///   _距離の表示_
        /// </summary>
        internal static string Setting_Label_display_of_distance {
            get {
                return ResourceManager.GetString("Setting_Label_display_of_distance", resourceCulture);
            }
        }

        /// <summary>
        ///   機種名
        /// </summary>
        internal static string Common_ModelName {
            get {
                return ResourceManager.GetString("Common_ModelName", resourceCulture);
            }
        }

        /// <summary>
        ///   機種・号機を入力してください
        /// </summary>
        internal static string SoltaRenDialogMsg_ReportSaveValidation_NotInputModelOrSerial {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_ReportSaveValidation_NotInputModelOrSerial", resourceCulture);
            }
        }

        /// <summary>
        ///   機種CD,機種名
        /// </summary>
        internal static string ReportCreate_Label_model_code_and_name {
            get {
                return ResourceManager.GetString("ReportCreate_Label_model_code_and_name", resourceCulture);
            }
        }

        /// <summary>
        ///   機種CD
        /// </summary>
        internal static string Common_ModelCode {
            get {
                return ResourceManager.GetString("Common_ModelCode", resourceCulture);
            }
        }

        /// <summary>
        ///   _機械情報検索_
        /// 
        ///機械情報で
        ///保持機械を検索する
        /// </summary>
        internal static string SearchByMachineryInfomation_Label_machine_condition_search {
            get {
                return ResourceManager.GetString("SearchByMachineryInfomation_Label_machine_condition_search", resourceCulture);
            }
        }

        /// <summary>
        ///   _検索_
        /// </summary>
        internal static string TabbedSearchPage_Title {
            get {
                return ResourceManager.GetString("TabbedSearchPage_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   入力された機械情報の検索結果：0件
        /// 取得している機械: {0} 件
        /// </summary>
        internal static string Common_DialogMsg_NoMachineResult {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NoMachineResult", resourceCulture);
            }
        }

        /// <summary>
        ///   _部品編集_
        /// </summary>
        internal static string PartsEditPage_Title {
            get {
                return ResourceManager.GetString("PartsEditPage_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   アワーメータ値を入力してください
        /// (例. 999999)
        /// </summary>
        internal static string Common_EnterHourMeterReading {
            get {
                return ResourceManager.GetString("Common_EnterHourMeterReading", resourceCulture);
            }
        }

        /// <summary>
        ///   高い(写真登録・詳細情報) > 低い(写真登録・詳細情報)
        /// </summary>
        internal static string Common_SortCondition_OperatingTime_Dec {
            get {
                return ResourceManager.GetString("Common_SortCondition_OperatingTime_Dec", resourceCulture);
            }
        }

        /// <summary>
        ///   低い(写真登録・詳細情報) > 高い(写真登録・詳細情報)
        /// </summary>
        internal static string Common_SortCondition_OperatingTime_Inc {
            get {
                return ResourceManager.GetString("Common_SortCondition_OperatingTime_Inc", resourceCulture);
            }
        }

        /// <summary>
        ///   Reman入力
        ///一時保存
        /// </summary>
        internal static string Common_TemporarySave {
            get {
                return ResourceManager.GetString("Common_TemporarySave", resourceCulture);
            }
        }

        /// <summary>
        ///   特記無し
        /// </summary>
        internal static string Common_PartsCondition_NotParticular {
            get {
                return ResourceManager.GetString("Common_PartsCondition_NotParticular", resourceCulture);
            }
        }

        /// <summary>
        ///   特記有り
        /// </summary>
        internal static string Common_PartsCondition_Particular {
            get {
                return ResourceManager.GetString("Common_PartsCondition_Particular", resourceCulture);
            }
        }

        /// <summary>
        ///   位置情報の取得に失敗しました
        /// </summary>
        internal static string SoltaRenDialogMsg_FailedGetLoacationInfo {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_FailedGetLoacationInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   ログイン
        /// </summary>
        internal static string Login_Button_login {
            get {
                return ResourceManager.GetString("Login_Button_login", resourceCulture);
            }
        }

        /// <summary>
        ///   ログアウトしますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_Logout {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_Logout", resourceCulture);
            }
        }

        /// <summary>
        ///   ログアウト
        /// </summary>
        internal static string Menu_Label_logout {
            get {
                return ResourceManager.GetString("Menu_Label_logout", resourceCulture);
            }
        }

        /// <summary>
        ///   作成
        /// </summary>
        internal static string ReportCreate_Title {
            get {
                return ResourceManager.GetString("ReportCreate_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Reportリスト
        /// </summary>
        internal static string ReportList_Title {
            get {
                return ResourceManager.GetString("ReportList_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   Reportの保存に失敗しました
        /// </summary>
        internal static string SoltaRenDialogMsg_FailureSaveReportToLocal {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_FailureSaveReportToLocal", resourceCulture);
            }
        }

        /// <summary>
        ///   部品情報は一つ以上は必要です。
        ///部品固定を外す場合には他の部品を追加するか、
        ///または部品に入力保存してから部品固定をはずしてください。
        /// </summary>
        internal static string SoltaRenDialogMsg_RequiredLeastThanOnePartsData {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_RequiredLeastThanOnePartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   部品情報は一つ以上は必要です。他の部品を追加するか、部品に入力保存してから部品削除をしてください。
        /// </summary>
        internal static string SoltaRenDialogMsg_RequiredLeastThanOnePartsDataAtPartsDelete {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_RequiredLeastThanOnePartsDataAtPartsDelete", resourceCulture);
            }
        }

        /// <summary>
        ///   Report
        /// </summary>
        internal static string Menu_Label_report {
            get {
                return ResourceManager.GetString("Menu_Label_report", resourceCulture);
            }
        }

        /// <summary>
        ///   ログインIDとパスワードを保存する
        /// </summary>
        internal static string Login_CheckBox_save_user_id_and_password {
            get {
                return ResourceManager.GetString("Login_CheckBox_save_user_id_and_password", resourceCulture);
            }
        }

        /// <summary>
        ///   GESIDとパスワードを英数字で入力してください。
        /// </summary>
        internal static string SoltaRenDialogMsg_InvalidateCharacterGesIdOrPassword {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_InvalidateCharacterGesIdOrPassword", resourceCulture);
            }
        }

        /// <summary>
        ///   FACT ID
        /// </summary>
        internal static string Login_Entry_user_id {
            get {
                return ResourceManager.GetString("Login_Entry_user_id", resourceCulture);
            }
        }

        /// <summary>
        ///   メートル
        /// </summary>
        internal static string Common_Unit_Meter {
            get {
                return ResourceManager.GetString("Common_Unit_Meter", resourceCulture);
            }
        }

        /// <summary>
        ///   基本位置を再設定する
        /// </summary>
        internal static string Setting_Label_reload_home_position {
            get {
                return ResourceManager.GetString("Setting_Label_reload_home_position", resourceCulture);
            }
        }

        /// <summary>
        ///   フィート
        /// </summary>
        internal static string Common_Unit_Feet {
            get {
                return ResourceManager.GetString("Common_Unit_Feet", resourceCulture);
            }
        }

        /// <summary>
        ///   パスワードを忘れた
        /// </summary>
        internal static string Login_Label_fogot_password {
            get {
                return ResourceManager.GetString("Login_Label_fogot_password", resourceCulture);
            }
        }

        /// <summary>
        ///   はい
        /// </summary>
        internal static string Common_Yes {
            get {
                return ResourceManager.GetString("Common_Yes", resourceCulture);
            }
        }

        /// <summary>
        ///    初回起動時は、ネットに接続してください。
        /// </summary>
        internal static string CS_DialogMsg_ShouldConnectNetwork {
            get {
                return ResourceManager.GetString("CS_DialogMsg_ShouldConnectNetwork", resourceCulture);
            }
        }

        /// <summary>
        ///   CubePro Siteを起動するには、認証エージェント機能のオフラインモードの認証が必要です。
        ///認証エージェントを起動しますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_AskOfflineMode {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_AskOfflineMode", resourceCulture);
            }
        }

        /// <summary>
        ///   警告
        /// </summary>
        internal static string Common_DialogTitle_Caution {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Caution", resourceCulture);
            }
        }

        /// <summary>
        ///   _写真登録_
        /// </summary>
        internal static string Capture_Title {
            get {
                return ResourceManager.GetString("Capture_Title", resourceCulture);
            }
        }

        /// <summary>
        ///   削除
        /// </summary>
        internal static string Common_DialogTitle_Delete {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Delete", resourceCulture);
            }
        }

        /// <summary>
        ///   Reportを本部に送信しますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_SaveReport {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_SaveReport", resourceCulture);
            }
        }

        /// <summary>
        ///   コメント
        /// </summary>
        internal static string Common_Comment {
            get {
                return ResourceManager.GetString("Common_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   この部品の情報は削除されます。
        /// </summary>
        internal static string SoltaRenDialogMsg_DeletePartsInformation {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_DeletePartsInformation", resourceCulture);
            }
        }

        /// <summary>
        ///   ※このアプリの機密性の高い情報が含まれているのでアプリ外ご使用禁止。
        /// </summary>
        internal static string Common_DialogMsg_UsageProhibited {
            get {
                return ResourceManager.GetString("Common_DialogMsg_UsageProhibited", resourceCulture);
            }
        }

        /// <summary>
        ///   Reportを削除しますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_DeleteReport {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_DeleteReport", resourceCulture);
            }
        }

        /// <summary>
        ///   Reman入力を一時保存しますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_TemporarySaveReport {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_TemporarySaveReport", resourceCulture);
            }
        }

        /// <summary>
        ///   取消する
        /// </summary>
        internal static string Common_Cancel {
            get {
                return ResourceManager.GetString("Common_Cancel", resourceCulture);
            }
        }

        /// <summary>
        ///   確認
        /// </summary>
        internal static string Common_DialogTitle_Confirm {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Confirm", resourceCulture);
            }
        }

        /// <summary>
        ///   エラー
        /// </summary>
        internal static string Common_DialogTitle_Error {
            get {
                return ResourceManager.GetString("Common_DialogTitle_Error", resourceCulture);
            }
        }

        /// <summary>
        ///   いいえ
        /// </summary>
        internal static string Common_No {
            get {
                return ResourceManager.GetString("Common_No", resourceCulture);
            }
        }

        /// <summary>
        ///   アワーメータ
        /// </summary>
        internal static string Common_PartsName_Hourmeter {
            get {
                return ResourceManager.GetString("Common_PartsName_Hourmeter", resourceCulture);
            }
        }

        /// <summary>
        ///   アプリケーションを終了しますか？
        /// </summary>
        internal static string SoltaRenDialogMsg_ExitApplication {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_ExitApplication", resourceCulture);
            }
        }

        /// <summary>
        ///   メール送信
        /// </summary>
        internal static string Common_SendMail {
            get {
                return ResourceManager.GetString("Common_SendMail", resourceCulture);
            }
        }

        /// <summary>
        ///   QRコードスキャン
        /// </summary>
        internal static string ScannerPage_Label_TopText {
            get {
                return ResourceManager.GetString("ScannerPage_Label_TopText", resourceCulture);
            }
        }

        /// <summary>
        ///   （別途）GES認証アプリを起動にQRコードをスキャナして保持機械を検索する
        /// </summary>
        internal static string ScannerPage_Label_BottomText {
            get {
                return ResourceManager.GetString("ScannerPage_Label_BottomText", resourceCulture);
            }
        }

        /// <summary>
        ///   ※QRコードはGAD3.0から取得可能です。
        /// </summary>
        internal static string SearchByQrCode_Subtitle {
            get {
                return ResourceManager.GetString("SearchByQrCode_Subtitle", resourceCulture);
            }
        }

        /// <summary>
        ///   QRコード読み取り機能：
        /// </summary>
        internal static string SearchByQrCode_Label_Caption_how_to_use {
            get {
                return ResourceManager.GetString("SearchByQrCode_Label_Caption_how_to_use", resourceCulture);
            }
        }

        /// <summary>
        ///   機械号機も×・××号機
        ///のように入力のことも可能です。
        /// </summary>
        internal static string Common_EnterPinVin {
            get {
                return ResourceManager.GetString("Common_EnterPinVin", resourceCulture);
            }
        }

        /// <summary>
        ///   機種・号機・アワーメーターを入力、もしくはPIN/VINを入力してください。
        /// </summary>
        internal static string SoltaRenDialogMsg_ReportSaveValidation_RequirePinVinOrModelSerial {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_ReportSaveValidation_RequirePinVinOrModelSerial", resourceCulture);
            }
        }

        /// <summary>
        ///   PIN,VIN
        /// </summary>
        internal static string ReportCreate_Label_pin_vin {
            get {
                return ResourceManager.GetString("ReportCreate_Label_pin_vin", resourceCulture);
            }
        }

        /// <summary>
        ///   OK
        /// </summary>
        internal static string Common_Ok {
            get {
                return ResourceManager.GetString("Common_Ok", resourceCulture);
            }
        }

        /// <summary>
        ///   1年
        /// </summary>
        internal static string Common_1_year {
            get {
                return ResourceManager.GetString("Common_1_year", resourceCulture);
            }
        }

        /// <summary>
        ///   1週間
        /// </summary>
        internal static string Common_1_week {
            get {
                return ResourceManager.GetString("Common_1_week", resourceCulture);
            }
        }

        /// <summary>
        ///   1ヶ月
        /// </summary>
        internal static string Common_1_month {
            get {
                return ResourceManager.GetString("Common_1_month", resourceCulture);
            }
        }

        /// <summary>
        ///   本システム利用規約を同意してください。
        /// </summary>
        internal static string SoltaRenDialogMsg_TermsOfService_CheckBoxUnChecked {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_TermsOfService_CheckBoxUnChecked", resourceCulture);
            }
        }

        /// <summary>
        ///   0～99999の整数を入力してください。
        /// </summary>
        internal static string Common_Regex_ReportCount {
            get {
                return ResourceManager.GetString("Common_Regex_ReportCount", resourceCulture);
            }
        }

        /// <summary>
        ///   位置情報が有効ではない為、情報を取得できません。端末の「設定」->「位置情報の利用」を確認して下さい。
        /// </summary>
        internal static string Common_LocationDisabled {
            get {
                return ResourceManager.GetString("Common_LocationDisabled", resourceCulture);
            }
        }

        /// <summary>
        ///   写真を複製
        /// </summary>
        internal static string Common_CopyPhoto {
            get {
                return ResourceManager.GetString("Common_CopyPhoto", resourceCulture);
            }
        }

        /// <summary>
        ///   同じ部品に種類の全ての写真を複製
        /// </summary>
        internal static string Common_CopyAllPhoto {
            get {
                return ResourceManager.GetString("Common_CopyAllPhoto", resourceCulture);
            }
        }

        /// <summary>
        ///   位置情報が取得できないため、取得に失敗しました
        /// </summary>
        internal static string Common_DialogMsg_LocationNotAvailable {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LocationNotAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   次の100件
        /// </summary>
        internal static string Common_Next100 {
            get {
                return ResourceManager.GetString("Common_Next100", resourceCulture);
            }
        }

        /// <summary>
        ///   再認証が必要です
        /// </summary>
        internal static string Common_InvalidRefreshToken {
            get {
                return ResourceManager.GetString("Common_InvalidRefreshToken", resourceCulture);
            }
        }

        /// <summary>
        ///   {0}を{1}にコピーしました。
        /// </summary>
        internal static string Common_SavePhotoResult {
            get {
                return ResourceManager.GetString("Common_SavePhotoResult", resourceCulture);
            }
        }

        /// <summary>
        ///   password
        /// </summary>
        internal static string Login_Entry_password {
            get {
                return ResourceManager.GetString("Login_Entry_password", resourceCulture);
            }
        }

        /// <summary>
        ///   アワーメーター
        /// </summary>
        internal static string ReportCreate_Label_operating_time {
            get {
                return ResourceManager.GetString("ReportCreate_Label_operating_time", resourceCulture);
            }
        }

        /// <summary>
        ///   0~99の整数を入力してください。
        /// </summary>
        internal static string Common_Regex_MachineCount {
            get {
                return ResourceManager.GetString("Common_Regex_MachineCount", resourceCulture);
            }
        }

        /// <summary>
        ///   客先CD
        /// </summary>
        internal static string Common_CustomerCode {
            get {
                return ResourceManager.GetString("Common_CustomerCode", resourceCulture);
            }
        }

        /// <summary>
        ///   0000/00/00
        /// </summary>
        internal static string Common_Regex_DateFormat {
            get {
                return ResourceManager.GetString("Common_Regex_DateFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   0000/00
        /// </summary>
        internal static string Common_Regex_DateFormatNotIncludeDay {
            get {
                return ResourceManager.GetString("Common_Regex_DateFormatNotIncludeDay", resourceCulture);
            }
        }

        /// <summary>
        ///   yyyy/MM/dd HH:mm
        /// </summary>
        internal static string Common_Regex_DateFormatForList {
            get {
                return ResourceManager.GetString("Common_Regex_DateFormatForList", resourceCulture);
            }
        }

        /// <summary>
        ///   yyyy/mm/dd
        /// </summary>
        internal static string Common_Regex_LabelDateFormat {
            get {
                return ResourceManager.GetString("Common_Regex_LabelDateFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   yyyy/mm/dd
        /// </summary>
        internal static string Common_XamlStringFormat_DateFormat {
            get {
                return ResourceManager.GetString("Common_XamlStringFormat_DateFormat", resourceCulture);
            }
        }

        /// <summary>
        ///   この項目は入力必須です。
        /// </summary>
        internal static string Common_RequiredInput {
            get {
                return ResourceManager.GetString("Common_RequiredInput", resourceCulture);
            }
        }

        /// <summary>
        ///   削除しました。
        /// </summary>
        internal static string SoltaRenDialogMsg_DeletePartsInformation_Result {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_DeletePartsInformation_Result", resourceCulture);
            }
        }

        /// <summary>
        ///   １つ以上は入力してください。
        /// </summary>
        internal static string SoltaRenDialogMsg_SearchByMachineryInformation_ValidationError {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_SearchByMachineryInformation_ValidationError", resourceCulture);
            }
        }

        /// <summary>
        ///   IDとパスワードを確認して下さい。
        /// </summary>
        internal static string Common_DialogMsg_LoginAuthenticationNG {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginAuthenticationNG", resourceCulture);
            }
        }

        /// <summary>
        ///   期限が切れました。
        ///
        /// 再度認証エージェンを起動して有効期限を延長して下さい。
        /// </summary>
        internal static string Common_DialogMsg_LoginAuthenticationExpiringClose {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginAuthenticationExpiringClose", resourceCulture);
            }
        }

        /// <summary>
        ///   利用規約に同意いただけない場合はログイン処理は行えません。アプリケーションを終了します。
        /// </summary>
        internal static string Common_DialogMsg_LoginGarteLixDisagree {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginGarteLixDisagree", resourceCulture);
            }
        }

        /// <summary>
        ///   ログインしますか？
        /// </summary>
        internal static string Common_DialogMsg_AskLogin {
            get {
                return ResourceManager.GetString("Common_DialogMsg_AskLogin", resourceCulture);
            }
        }

        /// <summary>
        ///   入力した情報を破棄しますか？
        /// </summary>
        internal static string ReportCreate_DialogMsg_AskDiscardChanges {
            get {
                return ResourceManager.GetString("ReportCreate_DialogMsg_AskDiscardChanges", resourceCulture);
            }
        }

        /// <summary>
        ///   単位:h
        ///最大値までオーバーしています。
        /// </summary>
        internal static string Common_DialogMsg_ValidationRequireOperatingTime {
            get {
                return ResourceManager.GetString("Common_DialogMsg_ValidationRequireOperatingTime", resourceCulture);
            }
        }

        /// <summary>
        ///   認証エージェントのパスワードが違います。
        /// </summary>
        internal static string Common_DialogMsg_PasswordIsIncorrect {
            get {
                return ResourceManager.GetString("Common_DialogMsg_PasswordIsIncorrect", resourceCulture);
            }
        }

        /// <summary>
        ///   マニュアル
        /// </summary>
        internal static string Menu_Label_manual {
            get {
                return ResourceManager.GetString("Menu_Label_manual", resourceCulture);
            }
        }

        /// <summary>
        ///   機械番号は、最新の技術情報です。
        ///ダウンロードしますか？
        /// </summary>
        internal static string Common_DialogMsg_AskManualDownload {
            get {
                return ResourceManager.GetString("Common_DialogMsg_AskManualDownload", resourceCulture);
            }
        }

        /// <summary>
        ///   技術情報はありません。
        /// </summary>
        internal static string Common_DialogMsg_AskManualDownload_NoExists {
            get {
                return ResourceManager.GetString("Common_DialogMsg_AskManualDownload_NoExists", resourceCulture);
            }
        }

        /// <summary>
        ///   技術情報をダウンロードしました。
        ///ファイルを共有する
        ///「マイファイル」
        ///→「CIT_DATA」
        ///→「Manual」
        /// </summary>
        internal static string Common_DialogMsg_ResultManualDownload {
            get {
                return ResourceManager.GetString("Common_DialogMsg_ResultManualDownload", resourceCulture);
            }
        }

        /// <summary>
        ///   技術情報を表示するには、GESサービス端末用のPDFアプリケーションが必要です。
        /// </summary>
        internal static string Common_DialogMsg_NoInstalledPdfApplication {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NoInstalledPdfApplication", resourceCulture);
            }
        }

        /// <summary>
        ///   _広域_
        /// </summary>
        internal static string Setting_Label_wide_area {
            get {
                return ResourceManager.GetString("Setting_Label_wide_area", resourceCulture);
            }
        }

        /// <summary>
        ///   指定したIDにはGarteLixのアクセス資格がありません。
        ///できれば、SIP-Tにログインで使ったIDでGartelixにログインしてください。
        /// </summary>
        internal static string Common_DialogMsg_LoginAuthenticationNgSystemPriviledge {
            get {
                return ResourceManager.GetString("Common_DialogMsg_LoginAuthenticationNgSystemPriviledge", resourceCulture);
            }
        }

        /// <summary>
        ///   _保持機械の検索範囲_
        ///
        ///全国
        ///日本
        ///海外
        /// </summary>
        internal static string Setting_Label_HeldMachineSearchAll {
            get {
                return ResourceManager.GetString("Setting_Label_HeldMachineSearchAll", resourceCulture);
            }
        }

        /// <summary>
        ///   保持機械リストを更新する場合、以前成功した時から時間がかかりますのでご了承ください。
        ///よろしいですか？
        /// </summary>
        internal static string SoltaRenDialogMsg_AskDownloadHeldMachineAllInfo {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_AskDownloadHeldMachineAllInfo", resourceCulture);
            }
        }

        /// <summary>
        ///   基本位置を再設定する場合、以前成功した時から時間がかかりますのでご了承ください。
        ///よろしいですか？
        /// </summary>
        internal static string SoltaRenDialogMsg_AskSetHomePosition {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_AskSetHomePosition", resourceCulture);
            }
        }

        /// <summary>
        ///   新規バージョンがリリースしました。
        ///ストアを開けて、新しいバージョンへバージョンアップしてください。
        /// </summary>
        internal static string Common_DialogMsg_NewVersionAvailable {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NewVersionAvailable", resourceCulture);
            }
        }

        /// <summary>
        ///   報告書の登録が完了しました。
        /// </summary>
        internal static string DialogMsg_CompletionOfReportRegistration {
            get {
                return ResourceManager.GetString("DialogMsg_CompletionOfReportRegistration", resourceCulture);
            }
        }

        /// <summary>
        ///   閉じる
        /// </summary>
        internal static string Button_Close {
            get {
                return ResourceManager.GetString("Button_Close", resourceCulture);
            }
        }

        /// <summary>
        ///   検索範囲_
        /// </summary>
        internal static string Title_SelectSearchRadius {
            get {
                return ResourceManager.GetString("Title_SelectSearchRadius", resourceCulture);
            }
        }

        /// <summary>
        ///   クリア
        /// </summary>
        internal static string Common_Clear {
            get {
                return ResourceManager.GetString("Common_Clear", resourceCulture);
            }
        }

        /// <summary>
        ///   機械情報入力
        /// </summary>
        internal static string Specified_Botton_Label {
            get {
                return ResourceManager.GetString("Specified_Botton_Label", resourceCulture);
            }
        }

        /// <summary>
        ///   帳票タイプ
        /// </summary>
        internal static string Common_Choices_ReportType {
            get {
                return ResourceManager.GetString("Common_Choices_ReportType", resourceCulture);
            }
        }

        /// <summary>
        ///   返却報告書
        /// </summary>
        internal static string Choices_Core_Return {
            get {
                return ResourceManager.GetString("Choices_Core_Return", resourceCulture);
            }
        }

        /// <summary>
        ///   全損報告書
        /// </summary>
        internal static string Choices_Core_Total_Loss {
            get {
                return ResourceManager.GetString("Choices_Core_Total_Loss", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品
        /// </summary>
        internal static string Choices_Acceptance_Inspection {
            get {
                return ResourceManager.GetString("Choices_Acceptance_Inspection", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品（手入力）
        /// </summary>
        internal static string Choices_Acceptance_Inspection_Manual_Input {
            get {
                return ResourceManager.GetString("Choices_Acceptance_Inspection_Manual_Input", resourceCulture);
            }
        }

        /// <summary>
        ///   解析報告書
        /// </summary>
        internal static string Choices_Analysis {
            get {
                return ResourceManager.GetString("Choices_Analysis", resourceCulture);
            }
        }

        /// <summary>
        ///   返却報告書
        /// </summary>
        internal static string Title_InspectionName_Core {
            get {
                return ResourceManager.GetString("Title_InspectionName_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   全損報告書
        /// </summary>
        internal static string Title_InspectionName_CoreLost {
            get {
                return ResourceManager.GetString("Title_InspectionName_CoreLost", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品報告書
        /// </summary>
        internal static string Title_InspectionName_Receive {
            get {
                return ResourceManager.GetString("Title_InspectionName_Receive", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品報告書（手入力）
        /// </summary>
        internal static string Title_InspectionName_ManualReceive {
            get {
                return ResourceManager.GetString("Title_InspectionName_ManualReceive", resourceCulture);
            }
        }

        /// <summary>
        ///   全体
        /// </summary>
        internal static string Title_Capture_Category_Entire {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Entire", resourceCulture);
            }
        }

        /// <summary>
        ///   部品
        /// </summary>
        internal static string Title_Capture_Category_Parts {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Parts", resourceCulture);
            }
        }

        /// <summary>
        ///   その他
        /// </summary>
        internal static string Title_Capture_Category_Other {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Other", resourceCulture);
            }
        }

        /// <summary>
        ///   写真
        /// </summary>
        internal static string Title_Capture_Category_Photo {
            get {
                return ResourceManager.GetString("Title_Capture_Category_Photo", resourceCulture);
            }
        }

        /// <summary>
        ///   返却区分
        /// </summary>
        internal static string ReportCreate_Label_ReturnType {
            get {
                return ResourceManager.GetString("ReportCreate_Label_ReturnType", resourceCulture);
            }
        }

        /// <summary>
        ///   返却区分を選択してください
        /// </summary>
        internal static string ReportCreate_Placeholder_ReturnType {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_ReturnType", resourceCulture);
            }
        }

        /// <summary>
        ///   返却区分
        /// </summary>
        internal static string ReportCreate_Dialog_ReturnType {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_ReturnType", resourceCulture);
            }
        }

        /// <summary>
        ///   返材
        /// </summary>
        internal static string Common_ReturnType_Normal_Return {
            get {
                return ResourceManager.GetString("Common_ReturnType_Normal_Return", resourceCulture);
            }
        }

        /// <summary>
        ///   調査依頼
        /// </summary>
        internal static string Common_ReturnType_Request_For_Investigation {
            get {
                return ResourceManager.GetString("Common_ReturnType_Request_For_Investigation", resourceCulture);
            }
        }

        /// <summary>
        ///   新品クレーム
        /// </summary>
        internal static string Common_ReturnType_New_Claim {
            get {
                return ResourceManager.GetString("Common_ReturnType_New_Claim", resourceCulture);
            }
        }

        /// <summary>
        ///   再生件クレーム
        /// </summary>
        internal static string Common_ReturnType_Reclaimed_Goods_Claim {
            get {
                return ResourceManager.GetString("Common_ReturnType_Reclaimed_Goods_Claim", resourceCulture);
            }
        }

        /// <summary>
        ///   FIR番号
        /// </summary>
        internal static string ReportCreate_Label_FirNo {
            get {
                return ResourceManager.GetString("ReportCreate_Label_FirNo", resourceCulture);
            }
        }

        /// <summary>
        ///   出荷日
        /// </summary>
        internal static string ReportCreate_Label_ShipmentDt {
            get {
                return ResourceManager.GetString("ReportCreate_Label_ShipmentDt", resourceCulture);
            }
        }

        /// <summary>
        ///   出荷日
        /// </summary>
        internal static string ReportCreate_Dialog_ShipmentDt {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_ShipmentDt", resourceCulture);
            }
        }

        /// <summary>
        ///   整理NO
        /// </summary>
        internal static string ReportCreate_Label_OrderNo {
            get {
                return ResourceManager.GetString("ReportCreate_Label_OrderNo", resourceCulture);
            }
        }

        /// <summary>
        ///   整理NOを入力してください
        /// </summary>
        internal static string ReportCreate_Placeholder_OrderNo {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_OrderNo", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CD
        /// </summary>
        internal static string ReportCreate_Label_Core {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CDを入力してください
        /// </summary>
        internal static string ReportCreate_Placeholder_Core {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CD
        /// </summary>
        internal static string ReportCreate_Dialog_Core {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   No.
        /// </summary>
        internal static string ReportCreate_Label_Number {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Number", resourceCulture);
            }
        }

        /// <summary>
        ///   部品番号
        /// </summary>
        internal static string ReportCreate_Label_PartsNo {
            get {
                return ResourceManager.GetString("ReportCreate_Label_PartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   部品号機
        /// </summary>
        internal static string ReportCreate_Label_PartsSerialNumber {
            get {
                return ResourceManager.GetString("ReportCreate_Label_PartsSerialNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   交換理由
        /// </summary>
        internal static string ReportCreate_Label_ExchangeReason {
            get {
                return ResourceManager.GetString("ReportCreate_Label_ExchangeReason", resourceCulture);
            }
        }

        /// <summary>
        ///   Reman
        /// </summary>
        internal static string ReportCreate_Label_Reman {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Reman", resourceCulture);
            }
        }

        /// <summary>
        ///   Remanタイプを選択してください
        /// </summary>
        internal static string ReportCreate_Placeholder_Reman {
            get {
                return ResourceManager.GetString("ReportCreate_Placeholder_Reman", resourceCulture);
            }
        }

        /// <summary>
        ///   Remanタイプ
        /// </summary>
        internal static string ReportCreate_Dialog_Reman {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_Reman", resourceCulture);
            }
        }

        /// <summary>
        ///   備考
        /// </summary>
        internal static string ReportCreate_Label_Comment {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   は入力必要です
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_Require {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_Require", resourceCulture);
            }
        }

        /// <summary>
        ///   表示部品情報は一つ以上は必要です。
        ///部品固定を外す場合には他の部品を追加するか，
        ///  または部品に入力後部品固定をはずしてください。
        /// </summary>
        internal static string SoltaRen_DialogMsg_RequiredLeastThanDisplayPartsData {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_RequiredLeastThanDisplayPartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   Reman入力して下さい
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_ReturnReman {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_ReturnReman", resourceCulture);
            }
        }

        /// <summary>
        ///   表示できる上限件数を超えましたので，リスト上限までのその他Assy結果を表示しています。
        /// </summary>
        internal static string SoltaRen_DialogMsg_OverMaxOtherPartsListSize {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_OverMaxOtherPartsListSize", resourceCulture);
            }
        }

        /// <summary>
        ///   交換部部品情報を入力及び交換部品固定を解除して下さい.
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_PartsData {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_PartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CD部品情報を入力保存して情報固定を解除して下さい.
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCdData {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCdData", resourceCulture);
            }
        }

        /// <summary>
        ///   FIRNo,出荷日のいずれかを保存して情報固定を解除して下さい.
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_DeliveryData {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_DeliveryData", resourceCulture);
            }
        }

        /// <summary>
        ///   FIRNo,入力いずれかを保存或いはFIRNoの固定を外す事が必要です
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_FIRNo {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_FIRNo", resourceCulture);
            }
        }

        /// <summary>
        ///   機械検査報管理番号読み込み
        /// </summary>
        internal static string ManualReportCreate_Button_QR {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_QR", resourceCulture);
            }
        }

        /// <summary>
        ///   機械検査報告管理番号入力
        /// </summary>
        internal static string ManualReportCreate_Button_ID {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_ID", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品日
        /// </summary>
        internal static string ManualReportCreate_Label_AcceptedDate {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_AcceptedDate", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品日
        /// </summary>
        internal static string ManualReportCreate_Dialog_AcceptedDate {
            get {
                return ResourceManager.GetString("ManualReportCreate_Dialog_AcceptedDate", resourceCulture);
            }
        }

        /// <summary>
        ///   整理NO
        /// </summary>
        internal static string ManualReportCreate_Label_OrderNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_OrderNo", resourceCulture);
            }
        }

        /// <summary>
        ///   整理NOを入力してください
        /// </summary>
        internal static string ManualReportCreate_Placeholder_OrderNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Placeholder_OrderNo", resourceCulture);
            }
        }

        /// <summary>
        ///   工場管理No
        /// </summary>
        internal static string ManualReportCreate_Label_FactoryManageNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_FactoryManageNo", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CD
        /// </summary>
        internal static string ManualReportCreate_Label_Core {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CDを入力してください
        /// </summary>
        internal static string ManualReportCreate_Placeholder_Core {
            get {
                return ResourceManager.GetString("ManualReportCreate_Placeholder_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CD
        /// </summary>
        internal static string ManualReportCreate_Dialog_Core {
            get {
                return ResourceManager.GetString("ManualReportCreate_Dialog_Core", resourceCulture);
            }
        }

        /// <summary>
        ///   No.
        /// </summary>
        internal static string ManualReportCreate_Label_Number {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Number", resourceCulture);
            }
        }

        /// <summary>
        ///   部品番号
        /// </summary>
        internal static string ManualReportCreate_Label_PartsNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_PartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   受領品番
        /// </summary>
        internal static string ManualReportCreate_Label_AcceptedPartsNo {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_AcceptedPartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   部品号機
        /// </summary>
        internal static string ManualReportCreate_Label_PartsSerialNumber {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_PartsSerialNumber", resourceCulture);
            }
        }

        /// <summary>
        ///   受領区分
        /// </summary>
        internal static string ManualReportCreate_Label_ReceiveType {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_ReceiveType", resourceCulture);
            }
        }

        /// <summary>
        ///   受領区分
        /// </summary>
        internal static string ManualReportCreate_CheckBox_Label_ReceiveType {
            get {
                return ResourceManager.GetString("ManualReportCreate_CheckBox_Label_ReceiveType", resourceCulture);
            }
        }

        /// <summary>
        ///   異常の有無
        /// </summary>
        internal static string ManualReportCreate_Label_AbNormal {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_AbNormal", resourceCulture);
            }
        }

        /// <summary>
        ///   あり
        /// </summary>
        internal static string ManualReportCreate_Button_Yes {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_Yes", resourceCulture);
            }
        }

        /// <summary>
        ///   なし
        /// </summary>
        internal static string ManualReportCreate_Button_No {
            get {
                return ResourceManager.GetString("ManualReportCreate_Button_No", resourceCulture);
            }
        }

        /// <summary>
        ///   改善要求事項
        /// </summary>
        internal static string ManualReportCreate_Label_Improvement {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Improvement", resourceCulture);
            }
        }

        /// <summary>
        ///   選択以外の指示/要求事項
        /// </summary>
        internal static string ManualReportCreate_Label_OtherContent {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_OtherContent", resourceCulture);
            }
        }

        /// <summary>
        ///   所見
        /// </summary>
        internal static string ManualReportCreate_Label_Comment {
            get {
                return ResourceManager.GetString("ManualReportCreate_Label_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   報告書管理番号を入力して下さい
        /// </summary>
        internal static string Common_EnterReportID {
            get {
                return ResourceManager.GetString("Common_EnterReportID", resourceCulture);
            }
        }

        /// <summary>
        ///   所見、改善要求事項
        /// </summary>
        internal static string PartsEdit_Label_Comment {
            get {
                return ResourceManager.GetString("PartsEdit_Label_Comment", resourceCulture);
            }
        }

        /// <summary>
        ///   通信エラーです。ネットワーク状況を確認してください。
        /// </summary>
        internal static string SoltaRenDialogMsg_NetWorkError {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_NetWorkError", resourceCulture);
            }
        }

        /// <summary>
        ///   全体
        /// </summary>
        internal static string PartsData_01_Entire {
            get {
                return ResourceManager.GetString("PartsData_01_Entire", resourceCulture);
            }
        }

        /// <summary>
        ///   機械号機
        /// </summary>
        internal static string PartsData_02_SerialNo {
            get {
                return ResourceManager.GetString("PartsData_02_SerialNo", resourceCulture);
            }
        }

        /// <summary>
        ///   その他
        /// </summary>
        internal static string PartsData_03_Other {
            get {
                return ResourceManager.GetString("PartsData_03_Other", resourceCulture);
            }
        }

        /// <summary>
        ///   写真が登録されていません。報告書を保存しますか？
        /// </summary>
        internal static string SoltaRen_DialogMsg_AskSavePhoto {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_AskSavePhoto", resourceCulture);
            }
        }

        /// <summary>
        ///   報告書タイプ選択 表示/非表示
        /// </summary>
        internal static string Setting_Label_ReportType_Visiable {
            get {
                return ResourceManager.GetString("Setting_Label_ReportType_Visiable", resourceCulture);
            }
        }

        /// <summary>
        ///   FENNETO
        /// </summary>
        internal static string Common_RemanType_FENNETO {
            get {
                return ResourceManager.GetString("Common_RemanType_FENNETO", resourceCulture);
            }
        }

        /// <summary>
        ///   HCMA
        /// </summary>
        internal static string Common_RemanType_HCMA {
            get {
                return ResourceManager.GetString("Common_RemanType_HCMA", resourceCulture);
            }
        }

        /// <summary>
        ///   HCME
        /// </summary>
        internal static string Common_RemanType_HCME {
            get {
                return ResourceManager.GetString("Common_RemanType_HCME", resourceCulture);
            }
        }

        /// <summary>
        ///   HCMZ
        /// </summary>
        internal static string Common_RemanType_HCMZ {
            get {
                return ResourceManager.GetString("Common_RemanType_HCMZ", resourceCulture);
            }
        }

        /// <summary>
        ///   HCA
        /// </summary>
        internal static string Common_RemanType_HCA {
            get {
                return ResourceManager.GetString("Common_RemanType_HCA", resourceCulture);
            }
        }

        /// <summary>
        ///   HAP
        /// </summary>
        internal static string Common_RemanType_HAP {
            get {
                return ResourceManager.GetString("Common_RemanType_HAP", resourceCulture);
            }
        }

        /// <summary>
        ///   HCS
        /// </summary>
        internal static string Common_RemanType_HCS {
            get {
                return ResourceManager.GetString("Common_RemanType_HCS", resourceCulture);
            }
        }

        /// <summary>
        ///   THCM
        /// </summary>
        internal static string Common_RemanType_THCM {
            get {
                return ResourceManager.GetString("Common_RemanType_THCM", resourceCulture);
            }
        }

        /// <summary>
        ///   PartsFENNETO
        /// </summary>
        internal static string Common_RemanType_PartsFENNETO {
            get {
                return ResourceManager.GetString("Common_RemanType_PartsFENNETO", resourceCulture);
            }
        }

        /// <summary>
        ///   HCMI
        /// </summary>
        internal static string Common_RemanType_HCMI {
            get {
                return ResourceManager.GetString("Common_RemanType_HCMI", resourceCulture);
            }
        }

        /// <summary>
        ///   Ver1.0.12_UT
        /// </summary>
        internal static string GarteLix_VersionName {
            get {
                return ResourceManager.GetString("GarteLix_VersionName", resourceCulture);
            }
        }

        /// <summary>
        ///   ＊
        /// </summary>
        internal static string Common_RequiredInputMark {
            get {
                return ResourceManager.GetString("Common_RequiredInputMark", resourceCulture);
            }
        }

        /// <summary>
        ///   Reman
        /// </summary>
        internal static string Remanufacturing {
            get {
                return ResourceManager.GetString("Remanufacturing", resourceCulture);
            }
        }

        /// <summary>
        ///   良好
        /// </summary>
        internal static string Common_CommentCode_GoodCondition {
            get {
                return ResourceManager.GetString("Common_CommentCode_GoodCondition", resourceCulture);
            }
        }

        /// <summary>
        ///   正常摩耗
        /// </summary>
        internal static string Common_CommentCode_NormalWear {
            get {
                return ResourceManager.GetString("Common_CommentCode_NormalWear", resourceCulture);
            }
        }

        /// <summary>
        ///   摩耗
        /// </summary>
        internal static string Common_CommentCode_Worn {
            get {
                return ResourceManager.GetString("Common_CommentCode_Worn", resourceCulture);
            }
        }

        /// <summary>
        ///   キズ
        /// </summary>
        internal static string Common_CommentCode_Scratch {
            get {
                return ResourceManager.GetString("Common_CommentCode_Scratch", resourceCulture);
            }
        }

        /// <summary>
        ///   錆・腐食
        /// </summary>
        internal static string Common_CommentCode_Rust {
            get {
                return ResourceManager.GetString("Common_CommentCode_Rust", resourceCulture);
            }
        }

        /// <summary>
        ///   クラック
        /// </summary>
        internal static string Common_CommentCode_Crack {
            get {
                return ResourceManager.GetString("Common_CommentCode_Crack", resourceCulture);
            }
        }

        /// <summary>
        ///   欠け
        /// </summary>
        internal static string Common_CommentCode_Chipped {
            get {
                return ResourceManager.GetString("Common_CommentCode_Chipped", resourceCulture);
            }
        }

        /// <summary>
        ///   破損
        /// </summary>
        internal static string Common_CommentCode_Fracture {
            get {
                return ResourceManager.GetString("Common_CommentCode_Fracture", resourceCulture);
            }
        }

        /// <summary>
        ///   変形
        /// </summary>
        internal static string Common_CommentCode_Deformation {
            get {
                return ResourceManager.GetString("Common_CommentCode_Deformation", resourceCulture);
            }
        }

        /// <summary>
        ///   ヤレ棒
        /// </summary>
        internal static string Common_CommentCode_Convitation {
            get {
                return ResourceManager.GetString("Common_CommentCode_Convitation", resourceCulture);
            }
        }

        /// <summary>
        ///   TO欠け
        /// </summary>
        internal static string Common_CommentCode_Erosion {
            get {
                return ResourceManager.GetString("Common_CommentCode_Erosion", resourceCulture);
            }
        }

        /// <summary>
        ///   メッキ剥がれ
        /// </summary>
        internal static string Common_CommentCode_Flaking {
            get {
                return ResourceManager.GetString("Common_CommentCode_Flaking", resourceCulture);
            }
        }

        /// <summary>
        ///   ピッチング
        /// </summary>
        internal static string Common_CommentCode_Pitching {
            get {
                return ResourceManager.GetString("Common_CommentCode_Pitching", resourceCulture);
            }
        }

        /// <summary>
        ///   微動摩耗
        /// </summary>
        internal static string Common_CommentCode_Fretting {
            get {
                return ResourceManager.GetString("Common_CommentCode_Fretting", resourceCulture);
            }
        }

        /// <summary>
        ///   ゆがみ
        /// </summary>
        internal static string Common_CommentCode_Distorted {
            get {
                return ResourceManager.GetString("Common_CommentCode_Distorted", resourceCulture);
            }
        }

        /// <summary>
        ///   変色
        /// </summary>
        internal static string Common_CommentCode_Discoloration {
            get {
                return ResourceManager.GetString("Common_CommentCode_Discoloration", resourceCulture);
            }
        }

        /// <summary>
        ///   焼付き
        /// </summary>
        internal static string Common_CommentCode_Galling {
            get {
                return ResourceManager.GetString("Common_CommentCode_Galling", resourceCulture);
            }
        }

        /// <summary>
        ///   折損
        /// </summary>
        internal static string Common_CommentCode_Disconnection {
            get {
                return ResourceManager.GetString("Common_CommentCode_Disconnection", resourceCulture);
            }
        }

        /// <summary>
        ///   焼損
        /// </summary>
        internal static string Common_CommentCode_BurnOut {
            get {
                return ResourceManager.GetString("Common_CommentCode_BurnOut", resourceCulture);
            }
        }

        /// <summary>
        ///   腐食
        /// </summary>
        internal static string Common_CommentCode_Corrosion {
            get {
                return ResourceManager.GetString("Common_CommentCode_Corrosion", resourceCulture);
            }
        }

        /// <summary>
        ///   分解不能
        /// </summary>
        internal static string Common_CommentCode_CannotDisassemble {
            get {
                return ResourceManager.GetString("Common_CommentCode_CannotDisassemble", resourceCulture);
            }
        }

        /// <summary>
        ///   偽物
        /// </summary>
        internal static string Common_CommentCode_Imitation {
            get {
                return ResourceManager.GetString("Common_CommentCode_Imitation", resourceCulture);
            }
        }

        /// <summary>
        ///   その他
        /// </summary>
        internal static string Common_CommentCode_Others {
            get {
                return ResourceManager.GetString("Common_CommentCode_Others", resourceCulture);
            }
        }

        /// <summary>
        ///   新品
        /// </summary>
        internal static string Common_DisassemblyType_New {
            get {
                return ResourceManager.GetString("Common_DisassemblyType_New", resourceCulture);
            }
        }

        /// <summary>
        ///   修理
        /// </summary>
        internal static string Common_DisassemblyType_Repair {
            get {
                return ResourceManager.GetString("Common_DisassemblyType_Repair", resourceCulture);
            }
        }

        /// <summary>
        ///   Reman
        /// </summary>
        internal static string Common_DisassemblyType_Reman {
            get {
                return ResourceManager.GetString("Common_DisassemblyType_Reman", resourceCulture);
            }
        }

        /// <summary>
        ///   返却報告書ID入力
        /// </summary>
        internal static string Title_Inspection_InputQR_CoreReportID {
            get {
                return ResourceManager.GetString("Title_Inspection_InputQR_CoreReportID", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品報告書ID入力
        /// </summary>
        internal static string Title_Inspection_InputQR_ReceiveReportID {
            get {
                return ResourceManager.GetString("Title_Inspection_InputQR_ReceiveReportID", resourceCulture);
            }
        }

        /// <summary>
        ///   分解日
        /// </summary>
        internal static string Title_Inspection_DisassemblyDate {
            get {
                return ResourceManager.GetString("Title_Inspection_DisassemblyDate", resourceCulture);
            }
        }

        /// <summary>
        ///   分解区分
        /// </summary>
        internal static string Title_Inspection_DisassemblyType {
            get {
                return ResourceManager.GetString("Title_Inspection_DisassemblyType", resourceCulture);
            }
        }

        /// <summary>
        ///   分解国
        /// </summary>
        internal static string Title_Inspection_DisassemblyLocation {
            get {
                return ResourceManager.GetString("Title_Inspection_DisassemblyLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   大分類
        /// </summary>
        internal static string Title_SelectClassType {
            get {
                return ResourceManager.GetString("Title_SelectClassType", resourceCulture);
            }
        }

        /// <summary>
        ///   自由コメント
        /// </summary>
        internal static string Title_FreeComment {
            get {
                return ResourceManager.GetString("Title_FreeComment", resourceCulture);
            }
        }

        /// <summary>
        ///   解体報告書
        /// </summary>
        internal static string Choices_Disassembly_Report {
            get {
                return ResourceManager.GetString("Choices_Disassembly_Report", resourceCulture);
            }
        }

        /// <summary>
        ///   解体報告書（手入力）
        /// </summary>
        internal static string Choices_Disassembly_Report_Manual_Input {
            get {
                return ResourceManager.GetString("Choices_Disassembly_Report_Manual_Input", resourceCulture);
            }
        }

        /// <summary>
        ///   分解日を選択してください
        /// </summary>
        internal static string DialogTitle_Inspection_SelectDisassemblyData {
            get {
                return ResourceManager.GetString("DialogTitle_Inspection_SelectDisassemblyData", resourceCulture);
            }
        }

        /// <summary>
        ///   分解区分を選択してください
        /// </summary>
        internal static string DialogTitle_Inspection_SelectDisassemblyType {
            get {
                return ResourceManager.GetString("DialogTitle_Inspection_SelectDisassemblyType", resourceCulture);
            }
        }

        /// <summary>
        ///   分解区分を選択してください
        /// </summary>
        internal static string PickerTitle_Inspection_SelectDisassemblyType {
            get {
                return ResourceManager.GetString("PickerTitle_Inspection_SelectDisassemblyType", resourceCulture);
            }
        }

        /// <summary>
        ///   分解国を選択してください
        /// </summary>
        internal static string DialigTitle_Inspection_SelectDisassemblyLocation {
            get {
                return ResourceManager.GetString("DialigTitle_Inspection_SelectDisassemblyLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   分解国を選択してください
        /// </summary>
        internal static string PickerTitle_Inspection_SelectDisassemblyLocation {
            get {
                return ResourceManager.GetString("PickerTitle_Inspection_SelectDisassemblyLocation", resourceCulture);
            }
        }

        /// <summary>
        ///   送状番号
        /// </summary>
        internal static string Title_Inspection_InvoiceNo {
            get {
                return ResourceManager.GetString("Title_Inspection_InvoiceNo", resourceCulture);
            }
        }

        /// <summary>
        ///   事務所名
        /// </summary>
        internal static string Title_Inspection_OfficeName {
            get {
                return ResourceManager.GetString("Title_Inspection_OfficeName", resourceCulture);
            }
        }

        /// <summary>
        ///   大分類
        /// </summary>
        internal static string Title_SelectLargeType {
            get {
                return ResourceManager.GetString("Title_SelectLargeType", resourceCulture);
            }
        }

        /// <summary>
        ///   中分類
        /// </summary>
        internal static string Title_SelectMiddleType {
            get {
                return ResourceManager.GetString("Title_SelectMiddleType", resourceCulture);
            }
        }

        /// <summary>
        ///   コメント
        /// </summary>
        internal static string Title_SelectCommentType {
            get {
                return ResourceManager.GetString("Title_SelectCommentType", resourceCulture);
            }
        }

        /// <summary>
        ///   コメントを選択してください
        /// </summary>
        internal static string DialogTitle_SelectCommentType {
            get {
                return ResourceManager.GetString("DialogTitle_SelectCommentType", resourceCulture);
            }
        }

        /// <summary>
        ///    固定している交換部部品情報を{0}からに保存してから固定を解除して下さい
        /// </summary>
        internal static string SoltaRenDialogMsg_VilidateCheckError_RemanParts {
            get {
                return ResourceManager.GetString("SoltaRenDialogMsg_VilidateCheckError_RemanParts", resourceCulture);
            }
        }

        /// <summary>
        ///    固定している交換部部品情報を保存してから固定を解除して下さい
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_RemanParts {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_RemanParts", resourceCulture);
            }
        }

        /// <summary>
        ///   機械情報取得後写真を登録してください
        /// </summary>
        internal static string Error_TakePhotos_After_GetInformation_ {
            get {
                return ResourceManager.GetString("Error_TakePhotos_After_GetInformation ", resourceCulture);
            }
        }

        /// <summary>
        ///   機械情報がありません。機械情報を取得して下さい。
        /// </summary>
        internal static string Common_DialogMsg_Error_NotMachineData {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_NotMachineData", resourceCulture);
            }
        }

        /// <summary>
        ///   メール送信に失敗しました
        /// </summary>
        internal static string ReportRegistered_DialogMsg_Error_FailedSendEmail {
            get {
                return ResourceManager.GetString("ReportRegistered_DialogMsg_Error_FailedSendEmail", resourceCulture);
            }
        }

        /// <summary>
        ///   受領検品報告確定済みです。変更する場合はPDMに依頼して下さい。
        /// </summary>
        internal static string Common_DialogMsg_Error_AcceptedReceive {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_AcceptedReceive", resourceCulture);
            }
        }

        /// <summary>
        ///   解体報告書確定済みです。変更する場合はPDMに依頼して下さい。
        /// </summary>
        internal static string Common_DialogMsg_Error_AcceptedDisassembly {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_AcceptedDisassembly", resourceCulture);
            }
        }

        /// <summary>
        ///   工場管理Noを入力してください。
        /// </summary>
        internal static string Common_DialogMsg_InputFactoryManageNo {
            get {
                return ResourceManager.GetString("Common_DialogMsg_InputFactoryManageNo", resourceCulture);
            }
        }

        /// <summary>
        ///   工場管理No入力
        /// </summary>
        internal static string Button_Title_InputID_FactoryManageNo {
            get {
                return ResourceManager.GetString("Button_Title_InputID_FactoryManageNo", resourceCulture);
            }
        }

        /// <summary>
        ///   工場管理No読み込み
        /// </summary>
        internal static string Button_Title_ReadQR_FactoryManageNo {
            get {
                return ResourceManager.GetString("Button_Title_ReadQR_FactoryManageNo", resourceCulture);
            }
        }

        /// <summary>
        ///   返却CDを入力してください
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCd {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCd", resourceCulture);
            }
        }

        /// <summary>
        ///   部品番号を入力してください
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_PartsNo {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_PartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   工場管理Noを入力してください
        /// </summary>
        internal static string SoltaRen_DialogMsg_ReportSaveValidation_FactoryManageNo {
            get {
                return ResourceManager.GetString("SoltaRen_DialogMsg_ReportSaveValidation_FactoryManageNo", resourceCulture);
            }
        }

        /// <summary>
        ///   受入検品報告
        /// </summary>
        internal static string Choices_Installation_Report {
            get {
                return ResourceManager.GetString("Choices_Installation_Report", resourceCulture);
            }
        }

        /// <summary>
        ///   単位
        /// </summary>
        internal static string ReportCreate_Label_Unit {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   単位
        /// </summary>
        internal static string ReportCreate_Dialog_Unit {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_Unit", resourceCulture);
            }
        }

        /// <summary>
        ///   お客様取外し部品情報
        /// </summary>
        internal static string ReportCreate_Label_RemovalPartsData {
            get {
                return ResourceManager.GetString("ReportCreate_Label_RemovalPartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   報交換部品取り外し日
        /// </summary>
        internal static string ReportCreate_Label_RemovalPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Label_RemovalPartsDt", resourceCulture);
            }
        }

        /// <summary>
        ///   交換部品取り外し日
        /// </summary>
        internal static string ReportCreate_Dialog_RemovalPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_RemovalPartsDt", resourceCulture);
            }
        }

        /// <summary>
        ///   非純正部品取り付け情報
        /// </summary>
        internal static string ReportCreate_Label_InstallPartsData {
            get {
                return ResourceManager.GetString("ReportCreate_Label_InstallPartsData", resourceCulture);
            }
        }

        /// <summary>
        ///   非純正交換部品取り付け日
        /// </summary>
        internal static string ReportCreate_Label_InstallPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Label_InstallPartsDt", resourceCulture);
            }
        }

        /// <summary>
        ///   非純正交換部品取り付け日
        /// </summary>
        internal static string ReportCreate_Dialog_InstallPartsDt {
            get {
                return ResourceManager.GetString("ReportCreate_Dialog_InstallPartsDt", resourceCulture);
            }
        }

        /// <summary>
        ///   カメラ写真、端末写真登録
        /// </summary>
        internal static string DialogTitle_CameraOrGallery {
            get {
                return ResourceManager.GetString("DialogTitle_CameraOrGallery", resourceCulture);
            }
        }

        /// <summary>
        ///   カメラ
        /// </summary>
        internal static string Choices_Camera {
            get {
                return ResourceManager.GetString("Choices_Camera", resourceCulture);
            }
        }

        /// <summary>
        ///   写真選択(複数)
        /// </summary>
        internal static string Choices_Gallery {
            get {
                return ResourceManager.GetString("Choices_Gallery", resourceCulture);
            }
        }

        /// <summary>
        ///   事務所名
        /// </summary>
        internal static string ReportCreate_Label_Office {
            get {
                return ResourceManager.GetString("ReportCreate_Label_Office", resourceCulture);
            }
        }

        /// <summary>
        ///   写真選択
        /// </summary>
        internal static string Title_Gallery {
            get {
                return ResourceManager.GetString("Title_Gallery", resourceCulture);
            }
        }

        /// <summary>
        ///   写真を読み込む作業が終わっていません。中断しますか？
        /// </summary>
        internal static string DialogMsg_AskLeaveGallery {
            get {
                return ResourceManager.GetString("DialogMsg_AskLeaveGallery", resourceCulture);
            }
        }

        /// <summary>
        ///    写真の読み込みに失敗しました
        /// </summary>
        internal static string DialogMsg_PictureImportError {
            get {
                return ResourceManager.GetString("DialogMsg_PictureImportError", resourceCulture);
            }
        }

        /// <summary>
        ///   報交換部品部品番号
        /// </summary>
        internal static string InstalltionReportCreate_Label_PartsNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_Label_PartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   解体報告書
        /// </summary>
        internal static string Title_InspectionName_Disassemble {
            get {
                return ResourceManager.GetString("Title_InspectionName_Disassemble", resourceCulture);
            }
        }

        /// <summary>
        ///   解体報告書（手入力）
        /// </summary>
        internal static string Title_InspectionName_ManualDisassemble {
            get {
                return ResourceManager.GetString("Title_InspectionName_ManualDisassemble", resourceCulture);
            }
        }

        /// <summary>
        ///   事務所情報を入力してください
        /// </summary>
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_UnitCode {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_UnitCode", resourceCulture);
            }
        }

        /// <summary>
        ///   お客様取外し部品情報を入力及びお客様取外し部品情報を解除して下さい
        /// </summary>
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   お客様取外し部品情報を入力及びお客様取外し部品情報を解除して下さい
        /// </summary>
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsSerialNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_RemovalPartsSerialNo", resourceCulture);
            }
        }

        /// <summary>
        ///   非純正部品情報を入力及び非純正部品情報を解除して下さい
        /// </summary>
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsNo", resourceCulture);
            }
        }

        /// <summary>
        ///   非純正部品情報を入力及び非純正部品情報を解除して下さい
        /// </summary>
        internal static string InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsSerialNo {
            get {
                return ResourceManager.GetString("InstalltionReportCreate_DialogMsg_ReportSaveValidation_InstallPartsSerialNo", resourceCulture);
            }
        }

        /// <summary>
        ///   ネットワークに接続されていません。
        /// </summary>
        internal static string Common_Message_02 {
            get {
                return ResourceManager.GetString("Common_Message_02", resourceCulture);
            }
        }

        /// <summary>
        ///   位置情報を取得できません。
        /// </summary>
        internal static string Common_Message_03 {
            get {
                return ResourceManager.GetString("Common_Message_03", resourceCulture);
            }
        }

        /// <summary>
        ///   この通信は許可されていません。
        /// </summary>
        internal static string Common_Message_04 {
            get {
                return ResourceManager.GetString("Common_Message_04", resourceCulture);
            }
        }

        /// <summary>
        ///   位置情報機能が無効になっています。
        /// </summary>
        internal static string Common_Message_09 {
            get {
                return ResourceManager.GetString("Common_Message_09", resourceCulture);
            }
        }

        /// <summary>
        ///   検索結果は0件です。
        /// </summary>
        internal static string Common_Message_27 {
            get {
                return ResourceManager.GetString("Common_Message_27", resourceCulture);
            }
        }

        /// <summary>
        ///   検索条件を1つ以上入力してください。
        /// </summary>
        internal static string Common_Message_36 {
            get {
                return ResourceManager.GetString("Common_Message_36", resourceCulture);
            }
        }
    }
}
