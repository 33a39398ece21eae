/*
 * View model for creating an installation report whose data lives in the
 * InstallationInspectionManager singleton, exposed as InsMgr. Temporary-save, save and delete
 * buttons all go through OnClickedCommandAsync, which passes a ButtonId. Each path runs validation
 * or confirmation dialogs, writes through InsMgr, refreshes ReportListManager and goes back with
 * the edited report's Id. The QR buttons open SearchReportQRCodePage with a QRIndex. A scanned
 * value returns as a navigation parameter, which OnNavigatedToBackAsync splits into a part number
 * and a serial number. The back button and positive dialog results handle discarding changes and
 * the temporary-save-then-login flow.
 */
using GarteLix.Network;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Resx;
using SoltaRen.Views;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using SoltaRen.Utils;

namespace SoltaRen.ViewModels
{
    public class InstallationReportCreatePageViewModel : CreatePageViewModelBase
    {
        /// <summary>
        /// Buttonのid
        /// </summary>
        public enum ButtonId
        {
            /// <summary>
            /// The enum values are also exposed through the IdTemporarySave, IdSave and IdDelete
            /// properties, so bindings can pass them as the command parameter that OnClicked
            /// switches on.
            /// </summary>
            TemporarySave,
            Save,
            Delete,
        }

        private static readonly bool IsDebugLog = BuildConfig.IsDebug & false;
        /// <summary>
        /// These keys are read in OnNavigatedToBackAsync and also passed to SetPartsData to say
        /// whether the removed or the installed part is being set.
        /// </summary>
        public const string RemovePartsDataKey = "keyRemovePartsData";
        public const string InstallPartsDataKey = "keyInstallPartsData";

        public ButtonId IdTemporarySave { get; } = ButtonId.TemporarySave;
        public ButtonId IdSave { get; } = ButtonId.Save;
        public ButtonId IdDelete { get; } = ButtonId.Delete;

        /// <summary>
        /// Each read of these properties creates a new DelegateCommand.
        /// </summary>
        public ICommand InputQRRemovalCmd { get { return new DelegateCommand(OnInputQRRemovalClicked); } }
        public ICommand InputQRInstallCmd { get { return new DelegateCommand(OnInputQRInstallClicked); } }

        public AsyncReactiveCommand<object> OnClickedCommandAsync { get; } = new AsyncReactiveCommand<object>();
        /// <summary>
        /// The manager is a process-wide singleton, so report state is shared with any other page
        /// that uses it.
        /// </summary>
        public InstallationInspectionManager InsMgr { get; } = InstallationInspectionManager.Instance;

        // 画面のタイトル
        private string _pageTitle;
        public string PageTitle
        {
            get
            {
                return _pageTitle;
            }
            set
            {
                SetProperty(ref _pageTitle, value);
            }
        }

        public InstallationReportCreatePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
             : base(navigationService, pageDialogService, dependencyService)
        {
            OnClickedCommandAsync.Subscribe(async x => await OnClicked(x));
            CompositDisposable.Add(OnClickedCommandAsync);
        }
        /// <summary>
        /// 新規作成に遷移した際に画面のタイトルを設定する処理
        /// </summary>
        /// <param name="parameters">ナビゲーションパラメータ</param>
        protected override async void OnNavigatingToNew(NavigationParameters parameters)
        {
            // The method is marked async but contains no await, so the title is set synchronously
            // during navigation.
            base.OnNavigatingToNew(parameters);
            PageTitle = AppResources.Choices_Installation_Report;
        }

        protected override async Task OnNavigatedToNewAsync(NavigationParameters parameters)
        {
        }

        protected override void OnNavigatedToNew(NavigationParameters parameters)
        {
        }

        /// <summary>
        /// Example without a slash in the last three characters: "0000123456ABCDEF" gives the part
        /// number "123456" (the first 10 characters with leading zeros trimmed) and the serial
        /// "ABCDEF" (characters 10 to 15). Example with a slash: "ABC/12" gives "ABC" and "12".
        /// Only the last three characters are checked for '/'. A value shorter than 3 characters,
        /// or shorter than 16 on the fixed-width path, makes Substring throw
        /// ArgumentOutOfRangeException. On the slash path, any text after a second '/' is ignored.
        /// </summary>
        protected override async Task OnNavigatedToBackAsync(NavigationParameters parameters)
        {
            if (parameters.TryGetValue<string>(RemovePartsDataKey, out var removePartsData))
            {
                string partsNo = string.Empty;
                string partsSerialNumber = string.Empty;
                if (!removePartsData.Substring(removePartsData.Length - 3).Contains("/"))
                {
                    // 半角スラッシュが含まれていない場合、文字列を分割する。
                    //（取り外しパーツNoの上位の「0」を取り除く）
                    string strTemp = removePartsData.Substring(0, 10);
                    partsSerialNumber = removePartsData.Substring(10, 6);
                    partsNo = strTemp.TrimStart('0');
                }
                else
                {
                    // 半角スラッシュが含まれている場合はそのまま半角スラッシュで分割。
                    var temp = removePartsData.Split('/');
                    partsNo = temp[0];
                    partsSerialNumber = temp[1];
                }
                InsMgr.SetPartsData(partsNo, partsSerialNumber, RemovePartsDataKey);

            }
            // The installed part uses the same parsing rules as the removed part above; only the
            // key passed to SetPartsData differs.
            if (parameters.TryGetValue<string>(InstallPartsDataKey, out var installPartsData))
            {
                string partsNo = string.Empty;
                string partsSerialNumber = string.Empty;
                if (!installPartsData.Substring(installPartsData.Length - 3).Contains("/"))
                {
                    // 半角スラッシュが含まれていない場合、文字列を分割する。
                    //（取り付けパーツNoの上位の「0」を取り除く）
                    string strTemp = installPartsData.Substring(0, 10);
                    partsSerialNumber = installPartsData.Substring(10, 6);
                    partsNo = strTemp.TrimStart('0');
                }
                else
                {
                    // 半角スラッシュが含まれている場合はそのまま半角スラッシュで分割。
                    var temp = installPartsData.Split('/');
                    partsNo = temp[0];
                    partsSerialNumber = temp[1];
                }
                InsMgr.SetPartsData(partsNo, partsSerialNumber, InstallPartsDataKey);
            }
        }

        /// <summary>
        /// 破棄されるときの処理
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();

        }

        /// <summary>
        /// 戻るボタンが押されたときの処理
        /// </summary>
        /// <returns>画面を戻るならtrue、画面を戻らないならfalseを返す</returns>
        public override bool OnBackButtonPressed()
        {
            // A veto from the base class ends handling before the edit check.
            if (!base.OnBackButtonPressed())
            {
                // ここで終了
                return false;
            }
            // The dialog is not awaited; if the user confirms, OnDialogClosedAsyncWithPositive
            // goes back, otherwise the page stays.
            if (InsMgr.IsReportEdited())
            {
                ShowDialogAsync(DialogCreator.DialogIdAskDiscardChanges);
                return false;
            }

            return true;
        }

        /// <summary>
        /// ダイアログをOKで閉じたときの非同期処理
        /// </summary>
        /// <param name="dialogId">ダイアログID</param>
        protected override async Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            // DialogIdAskLogin is the prompt OnSaveClicked shows when no user is logged in;
            // DialogIdAskDiscardChanges comes from OnBackButtonPressed.
            switch (dialogId)
            {
                case DialogCreator.DialogIdAskLogin:
                    await TemporarySaveReportAndGoLoginPage();
                    break;
                case DialogCreator.DialogIdAskDiscardChanges:
                    await GoBackAsync();
                    break;
                default:
                    break;
            }

        }

        private async Task TemporarySaveReportAndGoLoginPage()
        {
            // The report is saved locally before logging out so entered data is kept; if that save
            // fails, the user stays logged in on this page.
            ShowIndicator();
            bool ret = await InsMgr.SaveTemporary();
            HideIndicator();
            if (!ret)
            {
                await ShowDialogAsync(DialogCreator.DialogIdFailureSaveReportToLocal);
                return;
            }

            ApplicationManager.Instance.Logout();
            // The absolute path "/LoginPage" replaces the navigation stack rather than pushing
            // onto it.
            await NavigateAsync("/LoginPage");
        }

        /// <summary>
        /// 取り外しの入力QRコードの非同期処理
        /// </summary>
        public async void OnInputQRRemovalClicked()
        {
            // QRIndex tells the scan page which part field the result is for; the result comes
            // back through the keys handled in OnNavigatedToBackAsync.
            var searchCR9Parame = new NavigationParameters();
            searchCR9Parame.Add("QRIndex", "RemovePartsNo");
            await NavigateAsync("SearchReportQRCodePage", searchCR9Parame);

        }

        /// <summary>
        /// 取り付けの入力QRコードの非同期処理
        /// </summary>
        public async void OnInputQRInstallClicked()
        {
            var searchCR9Parame = new NavigationParameters();
            searchCR9Parame.Add("QRIndex", "InstallPartsNo");
            await NavigateAsync("SearchReportQRCodePage", searchCR9Parame);

        }




        /// <summary>
        /// Buttonがクリックされたときの非同期処理
        /// </summary>
        /// <param name="id">ButtonのID</param>
        /// <returns></returns>
        private async Task OnClicked(object id)
        {
            // A parameter that is not a ButtonId is ignored.
            if (id is ButtonId pId)
            {
                switch (pId)
                {
                    case ButtonId.TemporarySave:
                        // The save handlers are awaited, so the command finishes only after they
                        // do.
                        await OnTemporarySaveClicked();
                        break;
                    case ButtonId.Save:
                        await OnSaveClicked();
                        break;
                    case ButtonId.Delete:
                        await DeleteReportAndGoBack();
                        break;
                    default:
                        break;
                }
            }
        }

        /// <summary>
        /// 一時保存ボタンがクリックされたときの非同期処理
        /// </summary>
        private async Task OnTemporarySaveClicked()
        {
            // 整備報告書が必須入力が入力不備あり場合はエラーダイアログを表示する
            var errorId = ValidateSaveReport();
            // Validation runs before the confirmation dialog, so the user is asked only about a
            // report that can be saved.
            if (errorId != 0)
            {
                await ShowDialogAsync(errorId);
                return;
            }

            var ret = await ShowDialogAsyncForResult(DialogCreator.DialogIdTemporarySaveReport);

            // A result of 1 is treated as confirmation here, as it is in the save and delete
            // confirmations.
            if (1 == ret)
            {

                // 一時保存して戻る
                await TemporarySaveReportAndGoBack();
            }

        }

        private async Task TemporarySaveReportAndGoBack()
        {
            // The indicator is hidden before the result is checked, so the failure dialog is never
            // covered.
            ShowIndicator();
            var ret = await InsMgr.SaveTemporary();
            HideIndicator();
            if (!ret)
            {
                await ShowDialogAsync(DialogCreator.DialogIdFailureSaveReportToLocal);
                return;
            }
            // After a successful temporary save the report list is refreshed before going back,
            // and the parameters carry the edited report's Id so the list can find it.
            await SgtMgr.Reset();
            await ReportListManager.Instance.Update();

            var reportListUpadetParam = new NavigationParameters();
            reportListUpadetParam.Add("KeyEditedReportId", InsMgr.CReport.Id);
            reportListUpadetParam.Add(BackFromKey, "CoreReportCreatePage");
            var navParam = reportListUpadetParam;

            await GoBackAsync(navParam);
        }



        /// <summary>
        /// 保存ボタンがクリックされたときの非同期処理
        /// </summary>
        private async Task OnSaveClicked()
        {
            // Checks run in this order: connectivity, validation, login, confirmation. An offline
            // user therefore sees the offline dialog before any validation error.
            if (!IsOnline())
            {
                // オフラインのため報告を送信できない
                await ShowDialogAsync(DialogCreator.DialogIdOfflineModeCanNotSendReport);
                return;
            }


            // 整備報告書が必須入力が入力不備あり場合はエラーダイアログを表示する
            var errorId = ValidateSaveReport();
            if (errorId != 0)
            {
                await ShowDialogAsync(errorId);
                return;
            }

            // ログイン中かどうか
            if (!ApplicationManager.Instance.IsLoggedIn)
            {
                await ShowDialogAsync(DialogCreator.DialogIdAskLogin);
                return;
            }





            // 整備報告書を送信してよいかどうかの確認ダイアログを出す
            var result = await ShowDialogAsyncForResult(DialogCreator.DialogIdSaveReport);

            if (1 != result)
            {
                // ここで終了
                return;
            }


            // 整備報告書を送信して戻る
            await SaveReportAndGoBack();


        }

        private async Task SaveReportAndGoBack()
        {
            ShowIndicator();
            // Save receives this view model, the error callback ErrorReportRegistrationOperation
            // and the user's location-sharing setting; a false result stops before the list
            // refresh and navigation.
            bool ret = await InsMgr.Save(this, ErrorReportRegistrationOperation, ApplicationManager.Instance.ApplicationUserSettings.CanSendLocationInfo);

            if (!ret)
            {
                // The indicator is hidden on the failure path too, before the dialog appears.
                HideIndicator();
                await ShowDialogAsync(DialogCreator.DialogIdFailureSaveReportToLocal);
                return;
            }
            await ReportListManager.Instance.Update();

            HideIndicator();

            var reportListUpadetParam = new NavigationParameters();
            reportListUpadetParam.Add("KeyEditedReportId", InsMgr.CReport.Id);
            reportListUpadetParam.Add(BackFromKey, "CoreReportCreatePage");
            var navParam = reportListUpadetParam;

            await GoBackAsync(navParam);
        }

        /// <summary>
        /// 保存に失敗したときの非同期処理
        /// </summary>
        /// <param name="operationId"></param>
        /// <param name="errorCode"></param>
        /// <param name="errorMsg"></param>
        public async Task ErrorReportRegistrationOperation(int operationId, string errorCode, string errorMsg)
        {

            // ローカルに一時保存する
            await InsMgr.SaveTemporary();

            // エラーダイアログを表示する
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
        }


        /// <summary>
        /// 削除ボタンがクリックされたときの非同期処理
        /// </summary>
        private async Task DeleteReportAndGoBack()
        {
            // Nothing is deleted unless the confirmation returns 1.
            var result = await ShowDialogAsyncForResult(DialogCreator.DialogIdDeleteReport);

            if (1 != result)
            {
                // ここで終了
                return;
            }
            ShowIndicator();
            // 削除して終了
            await InsMgr.Delete();
            // This follows the same sequence as the temporary save: reset, refresh the report
            // list, then go back with the report's Id.
            await SgtMgr.Reset();

            await ReportListManager.Instance.Update();
            HideIndicator();

            var reportListUpadetParam = new NavigationParameters();
            reportListUpadetParam.Add("KeyEditedReportId", InsMgr.CReport.Id);
            reportListUpadetParam.Add(BackFromKey, "CoreReportCreatePage");
            var navParam = reportListUpadetParam;

            await GoBackAsync(navParam);
        }

        /// <summary>
        /// 整備報告書（取り付け記録表）がsaveできる状態かどうかバリデートする処理
        /// </summary>
        /// <returns>エラー表示するべきダイアログID。エラーがない場合は0</returns>
        int ValidateSaveReport()
        {
            // The first failing check decides the dialog Id. Example: Pin empty, ModelCode set,
            // SerialNumber empty gives DialogIdSaveValidationRequire. With Pin set, ModelCode and
            // SerialNumber are not checked.
            var report = InsMgr.CReport;

            // シリアルNoはPINが入力されていることを前提で
            //PINが未入力の場合は「型式」「シリアル番号」の未入力でエラー
            bool isEmptyPin = string.IsNullOrEmpty(report.Pin);
            bool isModelCodeAndSerialNoEmpty = string.IsNullOrEmpty(report.ModelCode) || string.IsNullOrEmpty(report.SerialNumber);
                           
            // The negative operating time is computed here but checked last. Example: all fields
            // filled and OperatingTime -1 gives DialogIdValidationRequireOperatingTime.
            bool isOperatingTimeMinus = report.OperatingTime < 0;

            if (isEmptyPin && isModelCodeAndSerialNoEmpty)
            {
                return DialogCreator.DialogIdSaveValidationRequire;
            }

            // ユニットコードが未入力の場合のチェック
            if (string.IsNullOrEmpty(report.UnitCd))
            {
                return DialogCreator.DialogIdSaveValidationRemoveUnitCd;
            }

            // 取り外しパーツNoが未入力の場合のチェック
            if (string.IsNullOrEmpty(report.RemovePartsNo))
            {
                return DialogCreator.DialogIdSaveValidationRemovePartsNo;
            }
            // 取り外しパーツ連番が未入力の場合のチェック
            if (string.IsNullOrEmpty(report.RemovePartsSerialNumber))
            {
                return DialogCreator.DialogIdSaveValidationRemovePartsSerialNumber;
            }
            // 取り付けパーツNoが未入力の場合のチェック
            if (string.IsNullOrEmpty(report.InstallPartsNo))
            {
                return DialogCreator.DialogIdSaveValidationInstallPartsNo;
            }
            // 取り付けパーツ連番が未入力の場合のチェック
            if (string.IsNullOrEmpty(report.InstallPartsSerialNumber))
            {
                return DialogCreator.DialogIdSaveValidationInstallPartsSerialNumber;
            }

            // 稼働時間がマイナス
            if (isOperatingTimeMinus)
            {
                return DialogCreator.DialogIdValidationRequireOperatingTime;
            }


            // Zero means no error, which the callers check before they show any dialog.
            return 0;
        }
    }
}
