namespace SoltaRen.Network.Resx {
    /// <summary>
    ///   ローカライズされた文字列などを検索するための、厳密に型指定されたリソース クラスです。
    /// </summary>
    // このクラスは StronglyTypedResourceBuilder クラスが ResGen
    // または Visual Studio のようなツールを使用して自動生成されました。
    // メンバーを追加または削除するには、.ResX ファイルを編集して、/str オプションと共に
    // ResGen を実行し直すか、または VS プロジェクトをビルドし直してください。
    [global::System.CodeDom.Compiler.GeneratedCodeAttribute("System.Resources.Tools.StronglyTypedResourceBuilder", "4.0.0.0")]
    [global::System.Diagnostics.DebuggerNonUserCodeAttribute()]
    [global::System.Runtime.CompilerServices.CompilerGeneratedAttribute()]
    internal class AppResources_ru {
        
        private static global::System.Resources.ResourceManager resourceMan;
        
        private static global::System.Globalization.CultureInfo resourceCulture;
        
        [global::System.Diagnostics.CodeAnalysis.SuppressMessageAttribute("Microsoft.Performance", "CA1811:AvoidUncalledPrivateCode")]
        internal AppResources_ru() {
        }
        
        /// <summary>
        ///   このクラスで使用されているキャッシュされた ResourceManager インスタンスを返します。
        /// </summary>
        [global::System.ComponentModel.EditorBrowsableAttribute(global::System.ComponentModel.EditorBrowsableState.Advanced)]
        internal static global::System.Resources.ResourceManager ResourceManager {
            get {
                if (object.ReferenceEquals(resourceMan, null)) {
                    global::System.Resources.ResourceManager temp = new global::System.Resources.ResourceManager("SoltaRen.Network.Resx.AppResources.ru", typeof(AppResources_ru).Assembly);
                    resourceMan = temp;
                }
                return resourceMan;
            }
        }
        
        /// <summary>
        ///   厳密に型指定されたこのリソース クラスを使用して、すべての検索リソースの現在のスレッドの CurrentUICulture
        ///   プロパティをオーバーライドします。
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
        ///   残画像を取消してください。\n\nC-1表示前    該当装置の軌跡なし
        ///　　　　　　　　該当装置以外の軌跡あり\nC-1表示後　　該当装置の軌跡　なし\n\n... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E1 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   抽出開始日が最終作業日を超えています。\n最終作業日:{0}\n抽出開始日:{1}\n\n... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E2 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E2", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}が入力されていません。\n\n... に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E4 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   重複チェックがOKです。\nよろしいでしょうか？  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E5 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   類似文言かぶりのため、エラーNo6は使用しない。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E6 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E6", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ネットワークが不安定です。\nしばらくしてから操作してください。  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E8 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   重複しているので更新完了できません。\n処理を終了します。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E26 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E26", resourceCulture);
            }
        }
        
        /// <summary>
        ///   処理が失敗しました。しばらく経ってから再実行してください。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_Unknown {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   未知なるエラーの類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Header_Unknown {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Header_Unknown", resourceCulture);
            }
        }
        
        /// <summary>
        ///   ネットワーク接続に失敗しました。\n再実行してください。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_NetworkError {
            get {
                return ResourceManager.GetString("Common_DialogMsg_NetworkError", resourceCulture);
            }
        }
        
        /// <summary>
        ///   接続に失敗しました。{0}に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string DialogMsg_Error_HttpStatusCode {
            get {
                return ResourceManager.GetString("DialogMsg_Error_HttpStatusCode", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}を全角で入力してください。\n\n[新規部品品番登録]画面または[新規部品特別対応指示登録]画面の[検索（履歴検索）]ボタンを押下する際に表示される類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E11 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E11", resourceCulture);
            }
        }
        
        /// <summary>
        ///    は入力内容を確認してください。\n\nC-18画像登録 画面 または C-19再報データ登録 画面の「次へ」ボタンを押下する際の類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E4E8 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E4E8", resourceCulture);
            }
        }
        
        /// <summary>
        ///   重複しているので登録完了できません。\n処理を終了します。\n\nC-15：作業ツリー登録 C-16：故障管理登録 画面の登録ボタン押下処理のペアに類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Error_E25 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Error_E25", resourceCulture);
            }
        }
        
        /// <summary>
        ///   データが存在しません。\n\nC - 19再報データ登録_品番指定 画面の【次へ】ボタン押下処理に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E1 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E1", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}は取付日よりも過去に日付を入力してください。  または {0}は取付日以前の日付を入力してください。\n\nC - 19再報データ登録_品番指定 画面の【次へ】ボタン押下処理の空欄チェックに類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E3_RemovalPartsDt {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E3_RemovalPartsDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   取付日は上限日よりも過去に（より過去を入力）日付を入力してください。  または 取付日は交換部品の取外日以降の日付を入力してください。 に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E3_InstallPartsDt {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E3_InstallPartsDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リビジョン№は2桁以内のアルファベットで入力してください。\n\nC - 19再報データ登録_品番指定 画面の【次へ】ボタン押下処理の空欄チェックの「リビジョン№」の入力に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E4 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E4", resourceCulture);
            }
        }
        
        /// <summary>
        ///   リビジョン№はアルファベットで重複せず且つ「－」を入力してください。\n\nC - 19再報データ登録_品番指定 画面の【次へ】ボタン押下処理の入力チェックの「リビジョン№」の入力に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E5 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E5", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}を全角で入力してください。　または {0}を2桁の数値で入力してください。　または {0}を8桁以内で入力してください。　または {0}を全角で入力してください。　または {0}を12桁以内の数値(整数)で入力してください。　に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E8_ReportNo {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E8_ReportNo", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}を半角英数字記号で入力してください。　または {0}を半角英数字記号で入力してください。　または {0}を半角英数字記号で入力してください。  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E8_ModelSerialNoPinVin {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E8_ModelSerialNoPinVin", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}を6桁以内の数値(整数)で入力してください。  または {0}を2桁の数値で入力してください。  または {0}を3桁の数値で入力してください。  または {0}を10桁以内の数値(整数)で入力してください。  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E8_UnitCd {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E8_UnitCd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}の入力形式が正しくないので変更してください。　または {0}の入力形式が正しくないので変更してください。  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E20_RemovalPartsDtInstallPartsDt {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E20_RemovalPartsDtInstallPartsDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   交換部品の{0}の入力形式が正しくないので変更してください。  に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E20_InstallPartsDt {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E20_InstallPartsDt", resourceCulture);
            }
        }
        
        /// <summary>
        ///   重複しているので更新完了できません。\n処理を終了します。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E30 {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E30", resourceCulture);
            }
        }
        
        /// <summary>
        ///   該当機械は登録されていません\n機械を入力し直してください。　または 該当の交換部品は登録されていません\n交換部品を入力し直してください。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E31_ModelSerialNoUnitCd {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E31_ModelSerialNoUnitCd", resourceCulture);
            }
        }
        
        /// <summary>
        ///   {0}は半角英数字記号であることが想定されているため、\n変更してください。　または {0}は半角英数字記号であることが想定されているため、\n変更してください。に類似しているローカライズされた文字列を検索します。
        /// </summary>
        internal static string Common_DialogMsg_Operation_81_Error_E31_InstallPartsNoInstallPartsSerialNo {
            get {
                return ResourceManager.GetString("Common_DialogMsg_Operation_81_Error_E31_InstallPartsNoInstallPartsSerialNo", resourceCulture);
            }
        }
    }
}
