/*
 * Drives the login screen: it restores the saved ID and password, checks them, and then queues a
 * chain of REST operations on the shared RestManager (login, system authorisation, inspection
 * master, reman part master and delivery info), whose handlers write their results into settings
 * and the SQLite database. When that chain ends without cancellation, report lists, suggestions
 * and class codes are initialised, and the user goes to the terms page or the report list. An
 * offline login skips the network and goes through a confirmation dialog that initialises from
 * local data only. Each time the page appears, it also deletes image files of reports deleted
 * locally and files that no database photo path names.
 */
using GarteLix.Network;
using GarteLix.Network.Model;
using GarteLix.Network.Operations;
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Resx;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Network.Operations;
using SoltaRen.Utils;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using System.Net.Http;
using System.Threading.Tasks;
using Xamarin.Forms;

using System;
using SoltaRen.Network.Model;
using PCLStorage;
using SoltaRen.Data;
using System.Windows.Input;
using System.Collections.Generic;
using SoltaRen.Database;
using Plugin.Media.Abstractions;
using SoltaRen.Database.Models;
using System.Linq;
using System.Text;
using System.Collections;

namespace SoltaRen.ViewModels
{
	/// <summary>
	/// LoginPageのViewModel
	/// </summary>
	public class LoginPageViewModel : ViewModelBase
	{
		/// <summary>
		/// GES
		/// </summary>
		private string _gesId;

		/// <summary>
		/// GES
		/// </summary>
		public string GesId {
			get { return _gesId; }
			set { SetProperty (ref _gesId, value); }
		}

		/// <summary>
		/// パスワード
		/// </summary>
		private string _password;

		/// <summary>
		/// パスワード
		/// </summary>
		public string Password {
			get { return _password; }
			set { SetProperty (ref _password, value); }
		}

		/// <summary>
		/// スイッチバインド変数
		/// </summary>
		private bool _isChecked;

		/// <summary>
		/// スイッチバインド変数
		/// </summary>
		public bool IsChecked {
			get { return _isChecked; }
			set { SetProperty (ref _isChecked, value); }
		}

		/// <summary>
		/// バージョン名
		/// </summary>
		private string _versionName;

		/// <summary>
		/// バージョン名
		/// </summary>
		public string VersionName
		{
			get { return _versionName; }
			set { SetProperty(ref _versionName, value); }
		}

		/// <summary>
		/// クリックしたい文字リスト
		/// </summary>
		public IList<string> SpannableWords { get; private set; }

		/// <summary>
		/// ログイン認証Command
		/// </summary>
		public ICommand OnLoginClickedCommand
		{
			// Each read builds a new DelegateCommand with no CanExecute, so this command never
			// disables the button.
			get { return new DelegateCommand(OnLoginClicked); }
		}

		public ICommand OnSpannableWordClickedCommand
		{
			// Receives the tapped word from SpannableWords; only the forgot-password label
			// triggers an action in OnSpannbleWordClicked.
			get { return new DelegateCommand<string>(OnSpannbleWordClicked); }
		}

		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		/// <summary>
		/// コンストラクタ
		/// </summary>
		/// <param name="navigationService"></param>
		/// <param name="pageDialogService"></param>
		/// <param name="dependencyService"></param>
		public LoginPageViewModel (INavigationService navigationService,
								   IPageDialogService pageDialogService,
								   IDependencyService dependencyService)
									: base (navigationService, pageDialogService, dependencyService)
		{
			// Settings and properties are loaded first so that ApplicationUserSettings holds the
			// stored values read just below.
			ApplicationManager.Instance.LoadUserSettings();
			ApplicationManager.Instance.LoadProperties ();

			GesId = ApplicationManager.Instance.ApplicationUserSettings.GesId;
			Password = ApplicationManager.Instance.ApplicationUserSettings.Password;
			// The switch starts on only when both values were stored; for example, a saved ID with
			// an empty password leaves it off.
			IsChecked = !string.IsNullOrEmpty (GesId) && !string.IsNullOrEmpty (Password);

			SpannableWords = new List<string>
			{
				AppResources.Login_Label_fogot_password
			};

			// InspectionManager state is reset whenever a new instance of this view model is
			// built.
			InspectionManager.Instance.Reset();

		}

		public override void Destroy()
		{
			base.Destroy();

			// Backing fields are cleared directly, so no property change notifications are raised
			// during teardown.
			_gesId = null;
			_password = null;
			_versionName = null;

			SpannableWords.Clear();
			// After Destroy the list is null, so this instance is not meant to be used again.
			SpannableWords = null;
		}

		/// <summary>
		/// LoginPageが表示される際に呼び出されるイベント
		/// </summary>
		/// <param name="parameters">パラメータ</param>
		public override async void OnNavigatedTo (NavigationParameters parameters)
		{
			base.OnNavigatedTo (parameters);
			// Lets URL-scheme credentials that arrive while this page is shown fill the input
			// fields; OnNavigatedFrom removes the callback again.
			InspectionManager.Instance.SetDataUpdateAction(UrlSchemeDataUpdate);

			// The server address comes from the saved country code before any request; Login may
			// later switch it to "CHN" or to the country code in the login response.
			var countryCode = ApplicationManager.Instance.ApplicationUserSettings.CountryCode;
			RestManager.GetInstance ()
			           .SetServerAddress (BuildConfig.ApiAddress (countryCode), BuildConfig.LocationApiAddress (countryCode));


			// Image cleanup for deleted reports runs only when SQLite reports deleted data.
			if (SQLiteManager.GetInstance().IsExistsDeletedData())
			{
				await DeleteReportsFromLocalDatabase();
			}

			// Runs on every appearance, after the deleted-report cleanup, and removes files that
			// no stored photo path names.
			await DeleteUnusedImageFile();

			var appUtil = GetDependencyService().Get<IApplicationUtil>();
			// The version is read from the platform service and shown on screen.
			var versionName = appUtil.GetVersionName();
			VersionName = versionName;

		}

		public override void OnNavigatedFrom(NavigationParameters parameters)
		{
			base.OnNavigatedFrom(parameters);
			InspectionManager.Instance.ResetDataUpdateAction();
		}

		/// <summary>
		/// DialogClose時に呼び出される処理
		/// </summary>
		/// <param name="dialogId">DialogId</param>
		protected override async Task OnDialogClosedAsyncWithPositive (int dialogId)
		{
			switch (dialogId) {
			// Positive answer to the offline-login dialog: it initialises the report list and
			// suggestions from local data only, then resets the navigation stack with an absolute
			// URI.
			case DialogId.LoginOnlineComm:
				{
					ShowIndicator ();

					var reportSortingConditions = ApplicationManager.Instance.ApplicationSettings.ReportSortingConditions;
					await ReportListManager.Instance.Initialize (reportSortingConditions);

					await SuggestManager.GetInstance ().Initialize ();

					HideIndicator ();

					await NavigateAsync ($"/RootPage/NavigationPage/ReportListPage");
				}
				break;
			}
		}

		/// <summary>
		/// OnLoginClickCommand
		/// </summary>
		private async void OnLoginClicked () {
			// ID、PASSチェック
			var dialogId = await CheckLogin ();

			// Any result other than ConnectionSuccess shows its dialog. That includes
			// LoginOnlineComm, whose positive close continues in OnDialogClosedAsyncWithPositive
			// instead of calling Login.
			if (DialogId.ConnectionSuccess != dialogId)
			{
				await ShowDialogAsync (dialogId);
				return;
			}

			await Login ();
		}

		/// <summary>
		/// ログイン時チェック
		/// </summary>
		/// <returns>ダイアログId</returns>
		private async Task<int> CheckLogin ()
		{
			// The bound values are copied once, so the save and the checks below use the same
			// input.
			var isChecked = this.IsChecked;
			var gesId = this.GesId;
			var password = this.Password;
			var mgr = ApplicationManager.Instance;

			// 設定情報の保存
			await mgr.SaveUserSettings (isChecked, gesId, password);

			// Runs after the settings are saved, so the entered values are kept even when this
			// validation fails.
			if (!Util.IsValidOfGesIdAndPassword(gesId, password))
			{
				return DialogCreator.DialogIdContainsInvalidateCharacterGesIdOrPassword;
			}

			var isOnline = IsOnline();

			var agreedTerms = mgr.ApplicationUserSettings.IsAgreedTerms;
			var termsAppVersion = mgr.ApplicationUserSettings.TermsAppVersion;
			if (string.IsNullOrEmpty(termsAppVersion))
			{
				// A missing stored terms version is treated as "1.0.0" for the comparison below.
				termsAppVersion = "1.0.0";
			}
			var appUtil = GetDependencyService().Get<IApplicationUtil>();
			var versionName = appUtil.GetVersionName();
			var result = Util.CompareVersion(termsAppVersion, versionName);
			// Offline login is refused when the terms were never agreed or when
			// CompareVersion(termsAppVersion, versionName) returns a positive value. Online, this
			// check is skipped here and CmnFinishOperation handles the terms afterwards.
			if (!isOnline && (!agreedTerms || 0 < result))
			{
				return DialogId.CommonNotLoginAtOffLine;
			}

			// Online leads to the network Login. Offline with valid terms leads to the
			// LoginOnlineComm confirmation dialog.
			return (isOnline) ? DialogId.ConnectionSuccess : DialogId.LoginOnlineComm;
		}

		/// <summary>
		/// Login認証を行い、入力された帳票データリストを取得する
		/// </summary>
		/// <returns>Task</returns>
		private async Task Login ()
		{
			// The indicator stays visible until the end of this method, including any dialogs
			// shown along the way.
			ShowIndicator ();
			var gesId = this.GesId;
			var password = this.Password;
			var languageCode = ApplicationManager.Instance.ApplicationDeviceStatus.CurrentLanguage;
			var rmgr = RestManager.GetInstance ();

			// 通信処理設定
			// 認証
			var loginOperation = new SoltaRenLoginOperation (new GarteLix.Network.Operations.BaseLoginOperation<ResponseModelSoltaRenLogin>.Args.Builder ()
				.SetGesId(gesId)
				.SetPassword(password)
				.SetLanguageCode (languageCode)
				.Build ());
			// The handler may cancel the rest of the queue, depending on the authentication
			// status.
			loginOperation.OnDataLoadedAsync += OnDataLoadedLoginOperationAsync;
			rmgr.SetOperation (loginOperation);

			// The first login runs on its own. A non-zero result switches the address to "CHN" and
			// queues a second login, which then runs together with the operations below in the
			// later StartAsync.
			if ((await rmgr.StartAsync(false)) != 0)
			{
				// 失敗したので中国サーバ使って確認
				RestManager.GetInstance ()
						   .SetServerAddress (BuildConfig.ApiAddress ("CHN"), BuildConfig.LocationApiAddress ("CHN"));

				// 認証
				var loginOperation2 = new SoltaRenLoginOperation (new GarteLix.Network.Operations.BaseLoginOperation<ResponseModelSoltaRenLogin>.Args.Builder ()
					.SetGesId(gesId)
					.SetPassword(password)
					.SetLanguageCode (languageCode)
					.Build ());
				loginOperation2.OnDataLoadedAsync += OnDataLoadedLoginOperationAsync;
				rmgr.SetOperation (loginOperation2);
			}

			// システム認証
			var systemAuthOperaiton = new CommonSystemAuthOperation ();

			// Operations are queued in this order on the shared RestManager; each handler runs
			// when its response arrives.
			systemAuthOperaiton.OnDataLoadedAsync += OnDataLoadedSystemAuthOperation;

			rmgr.SetOperation (systemAuthOperaiton);

			// 再生検査マスタ取得
			var reInspectionSearchOperation = new SoltaRen.Network.Operations.RefacturingInspectionSearchOperation (new SoltaRen.Network.Operations.RefacturingInspectionSearchOperation.Args.Builder().
				SetMaxNum(10000).
				SetStart(1).
				SetLanguageId(languageCode).
				Build ());
			// Stores the inspection master in SQLite.
			reInspectionSearchOperation.OnDataLoadedAsync += OnDataLoadedReInspectionSearchOperationAsync;

			rmgr.SetOperation (reInspectionSearchOperation);


			// リユースパーツマスタ属性情報取得
			var remanPartOperation = new SoltaRen.Network.Operations.RemanClassSearchOperation (
				new SoltaRen.Network.Operations.RemanClassSearchOperation.Args.Builder()
	            .SetLanguageId(languageCode)
				.Build ());
			// Stores the reman part master in SQLite.
			remanPartOperation.OnDataLoadedAsync += OnDataLoadedRemanClassSearchOperationAsync;

			rmgr.SetOperation (remanPartOperation);

			// 納品情報
			var searchDeliveryInfoOperation = new SoltaRen.Network.Operations.CommonRemanDeliveryInfoSearchOperation (new SoltaRen.Network.Operations.CommonRemanDeliveryInfoSearchOperation.Args.Builder ()
																									.SetLimit (10000)
																									.SetStart (1)
																				.Build ());
			// Stores delivery info and rebuilds the delivery suggestions.
			searchDeliveryInfoOperation.OnDataLoadedAsync += OnDataLoadedDeliveryInfoAsync;

			rmgr.SetOperation (searchDeliveryInfoOperation);

			// ErrorOperation is attached only for this run and detached right after, so later
			// users of the shared RestManager do not get login error dialogs.
			rmgr.OnErrored += ErrorOperation;
			var result = await rmgr.StartAsync(false);
			rmgr.OnErrored -= ErrorOperation;

			// A RemoteLoginUserId result shows the invalid-token dialog. Otherwise FinishOperation
			// runs only if nothing cancelled the queue, so a login status of "01" or "03" skips
			// it.
			if (result == DialogId.RemoteLoginUserId)
			{
				//リモートによる認証エラー
				await ShowDialogAsync(DialogCreator.DialogIdInvalidRefreshToken);
			}
			else if (!rmgr.Canceled)
			{
				await FinishOperation();
			}

			HideIndicator ();
		}

		/// <summary>
		/// 終了処理
		/// </summary>
		/// <returns>非同期タスク</returns>
		public async Task FinishOperation ()
		{
			// 初期化処理
			var reportSortingConditions = ApplicationManager.Instance.ApplicationSettings.ReportSortingConditions;
			// The report list is rebuilt with the saved sorting conditions before any navigation.
			await ReportListManager.Instance.Initialize (reportSortingConditions);

			// Suggestions are initialised only when this key exists in the application properties
			// dictionary.
			if (Application.Current.Properties.ContainsKey("PropertiesDictionaryKeyInitialSuggest"))
			{
				await SuggestManager.GetInstance().Initialize();
			}
			var mgr = ClassCodeManager.GetInstance ();

			var languageCode = ApplicationManager.Instance.ApplicationDeviceStatus.CurrentLanguage;

			var appUtil = GetDependencyService().Get<IApplicationUtil>();
			var versionName = appUtil.GetVersionName();

			// Class codes are initialised before CmnFinishOperation, so navigation happens only
			// after the masters are ready.
			await mgr.Initialize();

			await CmnFinishOperation(); 
		}

		/// <summary>
		/// 完了処理・規約同意へ遷移処理・始めるを実行した時のOrgの処理を共通化
		/// </summary>
		/// <returns>async Task</returns>
		private async Task CmnFinishOperation()
		{
			var mgr = ApplicationManager.Instance;
			var agreedTerms = mgr.ApplicationUserSettings.IsAgreedTerms;
			var termsAppVersion = mgr.ApplicationUserSettings.TermsAppVersion;
			if (string.IsNullOrEmpty(termsAppVersion))
			{
				termsAppVersion = "1.0.0";
			}
			var appUtil = GetDependencyService().Get<IApplicationUtil>();
			var versionName = appUtil.GetVersionName();
			var result = Util.CompareVersion(termsAppVersion, versionName);
			// Without agreement the user is sent to the terms page with the checkbox flag set, and
			// the report list is not opened.
			if (!agreedTerms)
			{ // 注:もしまだ規約に同意してなかったら、ローカルストレージが空だったら。
				var naviPara1 = new NavigationParameters();
				naviPara1.Add("KeyShowCheckBox", true);

				await NavigateAsync("TermsOfServicePage", naviPara1);
				return;
			}

			// 起動理由がURLSchemeの場合。
			if (InspectionManager.Instance.IsLaunchFromUrlScheme)
			{
				// ログイン成功時には、なにも処理しない。
			}
			else
			{
				// Reached only when the launch was not from a URL scheme. The absolute URI
				// replaces the navigation stack, and KeyFromLogin tells the report list where the
				// user came from.
				var naviPara2 = new NavigationParameters();
				naviPara2.Add("KeyFromLogin", true);

				await NavigateAsync ("/RootPage/NavigationPage/ReportListPage", naviPara2);
			}
		}

		/// <summary>
		/// データ設定イベント処理(Login)
		/// </summary>
		/// <param name="result">取得したデータ</param>
		/// <returns>非同期タスク</returns>
		private async Task OnDataLoadedLoginOperationAsync(ResponseModelSoltaRenLogin result)
		{
			// A null response leaves the settings and server address unchanged.
			if (result == null)
			{
				return;
			}

			// "01" and "03" cancel the remaining queue with a dialog and skip saving. "02" shows a
			// dialog and then continues like "00". Any other value also falls through to saving.
			switch (result.AuthentificationStatus)
			{
				case "01":
					await CmnCancelOperation(4101);
					return;

				case "03":
					await CmnCancelOperation(DialogId.OtherCompanyLogin);
					return;

				case "02":
					await ShowDialogAsync(DialogCreator.DialogIdLoginAuthenticationExpiringClose);
					break;

				case "00":
					break;
			}


			// ログインユーザー情報取得
			ApplicationManager.Instance.SaveLoginUserInfo(result);
			// Later queued operations in the same run go to the server for the country code in the
			// response.
			RestManager.GetInstance ().SetServerAddress (BuildConfig.ApiAddress (result.CountryCode), BuildConfig.LocationApiAddress (result.CountryCode));

		}

		/// <summary>
		/// データ設定イベント処理(システム認証)
		/// </summary>
		/// <param name="result">取得したデータ</param>
		/// <returns>非同期タスク</returns>
		private async Task OnDataLoadedSystemAuthOperation (ResponseModelCommonSystemAuth result)
		{

			// Replaces the stored system codes with the ones in the response; nothing is persisted
			// here.
			ApplicationManager.Instance.ApplicationUserSettings.AuthentificatedSystemCodes = result.SystemCodes;

			return;
		}

		/// <summary>
		/// データ設定イベント処理(アプリバージョンチェック)(ログイン認証操作  = OnDataLoadedVersionOperation)
		/// </summary>
		/// <param name="result">取得したデータ</param>
		/// <returns>非同期タスク</returns>
		private async Task OnDataLoadedAppVersion1Async(ResponseModelCommonAppVersionCheck result)
		{
			var currentVersion = VersionName;
			var serverVersion = result.NewestApplicationVersion;
			// A dialog is shown only when CompareVersion(current, server) returns a positive
			// value.
			var version = Util.CompareVersion(currentVersion, serverVersion);

			if (0 < version)
			{
				await ShowDialogAsync(DialogId.VersionWaringInLogin);
			}
		}

		#region 処理終了

		/// <summary>
		/// データ設定イベント処理(再生検査データ取得操作)
		/// </summary>
		/// <param name="value">取得したデータ</param>
		/// <returns>非同期タスク</returns>
		private async Task OnDataLoadedReInspectionSearchOperationAsync (ResponseModelReInspectionSearch value)
		{
			// DBに再生検査項目データを保存・更新
			var elements = new List<MasterReInspectionItem>();
			// The nested response is flattened to one row per check item; for example, a core with
			// 2 groups of 3 items gives 6 rows that repeat the core and group fields.
			var coreGroup = value.CoreList;

			foreach (var core in coreGroup)
			{
				foreach (var checkGroup in core.CheckGroupList)
				{
					foreach (var checkItem in checkGroup.CheckItemList)
					{
						var item = new MasterReInspectionItem
						{
							CoreCode = core.CoreCode,
							CoreName = core.CoreName,
							FactoryManagementNoFlg = core.FactoryManagementNoFlg,
							CheckGroupCode = checkGroup.CheckGroupCode,
							CheckGroupName = checkGroup.CheckGroupName,
							CheckItemCode = checkItem.CheckItemCode,
							CheckItemName = checkItem.CheckItemName,
						};
						elements.Add(item);
					}
				}
			}

			// The whole flattened list is handed to SQLite in a single call.
			await SQLiteManager.GetInstance().ReversalObjects<DBMasterReInspectionItem, MasterReInspectionItem>(elements);
		}

		/// <summary>
		/// データ設定イベント処理(納品情報取得操作)
		/// </summary>
		/// <param name="elements">取得したデータ</param>
		/// <returns>非同期タスク</returns>
		private async Task OnDataLoadedDeliveryInfoAsync(IList<SoltaRen.Network.Model.ResponseModelDeliveryInfoSearch.Data> elements)
		{
			// もし納品情報のサジェスト情報がRoomに存在していなければ、登録する。(saveする前じゃないと情報構成が変わるのでだめ

			// DBに納品情報を保存・更新
			await SuggestDeliveryInfoManeger.UpdateSuggestDeliveryInfoDataAll(elements); // saveも含む

			// This flag is stored and persisted only after the delivery data has been saved.
			Application.Current.Properties["PropertiesDictionaryKeyInitialDeliverySuggest"] = true;
			await Application.Current.SavePropertiesAsync();

			// The home screen's last update date is refreshed after the save.
			ApplicationManager.Instance.UpdateHomeLastUpdateDate();

			// saveしたので初期化しよう。
			await SuggestDeliveryInfoManeger.GetInstance().Initialize();
		}

		/// <summary>
		/// リユース部品マスタ情報取得操作 Response
		/// </summary>
		/// <param name="value">取得したデータ</param>
		/// <returns>非同期タスク</returns>
		private async Task OnDataLoadedRemanClassSearchOperationAsync(ResponseModelRemanPartSearch value)
		{
			var mgr = ClassCodeManager.GetInstance ();

			var elements = new List<MasterRemanParts>();

            // DB重いので、バックグラウンドで変換処理をして、表示速度を上げる試み。
            await Task.Run(() =>
            {
                // Conversion runs on a worker thread and is awaited before the database call, so
                // the list is complete when it is written. Each middle class becomes one row.
                foreach (var productGroup in value.CoreProductList)
                {
                    foreach (var largeGroup in productGroup.LargeClassList)
                    {
                        foreach (var middleGroup in largeGroup.MiddleClassList)
                        {
                            var item = new MasterRemanParts
                            {
                                CoreProductCd = productGroup.CoreProductCd,
                                CoreProductNm = productGroup.CoreProductNm,
                                CoreProductSimpleCd = productGroup.CoreProductSimpleCd,
                                LargeClassCd = largeGroup.LargeClassCd,
                                LargeClassNm = largeGroup.LargeClassNm,
                                ClassSerial = middleGroup.ClassSerial,
                                MiddleClassCd = middleGroup.MiddleClassCd,
                                MiddleClassNm = middleGroup.MiddleClassNm,
                                Required = middleGroup.Required,
                                FreeComment = middleGroup.FreeComment,
                                Sort = middleGroup.Sort,
                            };
                            elements.Add(item);
                        }
                    }
                }
                return;
            });

			// DBに保存・更新
			await SQLiteManager.GetInstance().ReversalObjects<DBMasterRemanParts, MasterRemanParts>(elements);
		}

		#endregion

		#region データ取得に失敗

		/// <summary>
		/// ダウンロード中止
		/// </summary>
		/// <param name="dialogId">戻り値</param>
		/// <returns>非同期タスク</returns>
		private async Task CmnCancelOperation (int dialogId)
		{
			// 残りのダウンロード操作を中止
			RestManager.GetInstance ().CancelOperations();

			// 通信中止のダイアログ表示
			await ShowDialogAsync(dialogId);
		}

		/// <summary>
		/// エラー終了処理
		/// </summary>
		/// <param name="operationId">呼び出した操作</param>
		/// <param name="errorCode">エラーコード</param>
		/// <param name="errorMsg">エラー内容</param>
		/// <returns>非同期タスク</returns>
		public async Task ErrorOperation(int operationId, string errorCode, string errorMsg)
		{
			// Only the exact error code "Unauthorized" gets the dedicated dialog; any other code
			// shows the server message under the common error title.
			bool is401 = errorCode == "Unauthorized";

			// ダイアログ表示
			
			if (is401)
			{
				
				await ShowDialogAsync (DialogId.ErrorApi401);
			}
			else
			{
				await ShowDialogAsync (Resx.AppResources.Common_DialogTitle_Error, errorMsg);
			}
		}

		#endregion

        #region URLSchema関係

        private  void UrlSchemeDataUpdate()
        {
            // URLSchemeの情報が新しくなって、ログインのビューにいる状況
            var urlSchemeGesId = InspectionManager.Instance.UrlSchemeLoginUserId;
            var urlSchemePassword = InspectionManager.Instance.UrlSchemeLoginPassword;

            // Both values are required; if either is missing, the fields keep their current input.
            if (string.IsNullOrEmpty(urlSchemeGesId) || string.IsNullOrEmpty(urlSchemePassword))
            {
                return;
            }

            // データが更新されたので、ビューに反映させる。
            GesId = urlSchemeGesId;
            Password = urlSchemePassword;
        }

        #endregion

        private void OnSpannbleWordClicked (string word)
		{
			// The tapped word is compared with the localised label, so the match follows the
			// current language.
			if (string.Equals (word, AppResources.Login_Label_fogot_password))
			{
				// バスワードどうでしたっけ
				
				var url = new Uri (AppConstants.GlobalEServiceUrl);

				// The URL is opened through the platform browser service.
				var linkOpenManager = GetDependencyService().Get<IWebBrowserService>();

				linkOpenManager.Open (url);
			}

		}

		/// <summary>
		/// サーバ上で削除していたらローカルから除去
		/// </summary>
		/// <returns></returns>
		public static async Task DeleteReportsFromLocalDatabase()
		{
			var sqlManager = SQLiteManager.GetInstance();

			var ids = sqlManager.GetDeletedReportAll();

			// Loads the Parts rows marked as deleted and removes their main and thumbnail image
			// files.
			await DeleteImageFileFromStrage(sqlManager.LoadDeletedObjects<DBParts, Parts>());
		}

		private static async Task DeleteImageFileFromStrage(IEnumerable<Parts> elements)
		{
			foreach (var element in elements)
			{
				var main = await FileSystem.Current.GetFileFromPathAsync(element.ImgPathMain);
				var thumb = await FileSystem.Current.GetFileFromPathAsync(element.ImgPathThumbnail);
				// The main and thumbnail files are each deleted only when the lookup returns a
				// file.
				if(main != null)
				{
					await main.DeleteAsync();
				}
				if(thumb != null)
				{
					await thumb.DeleteAsync();
				}
			}
		}


		public static async Task DeleteUnusedImageFile()
		{
			StringBuilder sb = new StringBuilder();

			IEnumerable<string> qr = await SQLiteManager.GetInstance().GetPhotoPathAll();

			// 画像ディレクトリ以下の画像一覧をリストとして取得

			var localstorage = FileSystem.Current.LocalStorage;

            // nset collects the referenced file names and targetdir the directories to scan.
            var nset = new HashSet<string>();
            var targetdir = new HashSet<string>();
            foreach (var path in qr)
            {
                // Each path is split at the last '/'. For example, "img/r1/a.jpg" gives the
                // directory "img/r1/" and the name "a.jpg"; a path with no '/' gives an empty
                // directory and the whole path as the name.
                var il = path.LastIndexOf('/');
                var key = path.Substring(0, il + 1);

                targetdir.Add(key);

                var filename = path.Substring(il + 1);
                nset.Add(filename);
            }

			// Files are matched by name only, so a name referenced in any directory protects files
			// with that name in every scanned directory.
			foreach (var dir in targetdir)
			{
                // Directories that do not exist as folders are skipped.
                if (await localstorage.CheckExistsAsync(dir) == ExistenceCheckResult.FolderExists)
				{
					var folder = await localstorage.GetFolderAsync(dir);
					var files = await folder.GetFilesAsync();

                    int dirlength = dir.Length;
                    sb.Length = 0;
                    // The builder is reset to the directory prefix once per folder.
                    sb.Append(dir);

					foreach (var file in files)
					{
						//　file.Path <- fullpath
						var filename = file.Name;

						if (nset.Contains(filename))
						{
							// ファイルがあったので問題ない
						}
						else
						{
							// DBに無いファイルなので削除する。
							sb.Length = dirlength;
							// Truncating to dirlength drops the previous file name before the new
							// one is appended; for example, "img/r1/" plus "old.jpg" gives
							// "img/r1/old.jpg".
							sb.Append(filename);

							var tfile = await FileSystem.Current.GetFileFromPathAsync(sb.ToString());
							if (tfile != null)
							{
								await tfile.DeleteAsync();
							}
						}
					}
				}
			}

		}


	}
}
