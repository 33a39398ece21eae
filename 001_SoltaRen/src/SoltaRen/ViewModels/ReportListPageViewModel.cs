/*
 * Drives the report list screen: the user picks a report type, may pass through a machine search
 * page, and then lands on that report's create page with the report already created or loaded by
 * the matching singleton manager. The chosen type is kept in ReportType between the tap and the
 * return from the search page, where TransitionToDataCreatePage reads it to pick the page, the
 * category code and the manager. On a fresh arrival from the login page it also warns about
 * location, fetches delivery suggestions for offices with the "JPN" country code, and decides
 * whether to download or offer to refresh the machine suggestion data. Network calls go through
 * the shared RestManager singleton, so each call attaches ErrorOperation only while it runs.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Models;
using SoltaRen.Models.Core;
using SoltaRen.Network;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using SoltaRen.Utils;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;

namespace SoltaRen.ViewModels
{
    public class ReportListPageViewModel : Base.ViewModelBase
    {
        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        /// <summary>
        /// Invoked with the tapped list item; each invocation runs OnItemSelectedAsync, which loads
        /// the report and opens its create page.
        /// </summary>
        public AsyncReactiveCommand<ReportBase> OnItemSelectedCommandAsync { get; } = new AsyncReactiveCommand<ReportBase>();
        /// <summary>
        /// Receives the sort index chosen in the list; Sort stores it as the setting when it
        /// differs from the current one and then reorders through ReportListManager.
        /// </summary>
        public AsyncReactiveCommand<int> SortCommand { get; } = new AsyncReactiveCommand<int>();


        public ApplicationManager AppMgr { get; } = ApplicationManager.Instance;
        /// <summary>
        /// Shared list manager; its _reportType list supplies the picker entries that
        /// OnReportTypeSelected matches by index.
        /// </summary>
        public ReportListManager RLMgr { get; } = ReportListManager.Instance;

        /// <summary>
        /// Receives the zero-based picker index; the handler maps it to a report type by comparing
        /// localized labels, not by position.
        /// </summary>
        public ReactiveCommand<int> OnReportTypeSelecedCommand { get; } = new ReactiveCommand<int>();
        /// <summary>
        /// Holds one of the Core, TLCore, ManualDisassembly or Installation tags; set before
        /// leaving for the search page so TransitionToDataCreatePage can choose the target after
        /// the return.
        /// </summary>
        public ReactiveProperty<string> ReportType { get; } = new ReactiveProperty<string>();

        public const string EditedReportIdKey = "KeyEditedReportId";
        /// <summary>
        /// A true value under this key triggers the first-arrival checks in OnNavigatedToNewAsync.
        /// </summary>
        public const string FromLoginPageKey = "KeyFromLogin";
        public const string IsLoginOmittedKey = "KeyIsLoginOmitted";

        private const int ParamCoreSelected = 0;
        private const int ParamCoreTotalSelected = 1;
        private const int ParamInstallationReportSelected = 2;
        private const int ParamAcceptanceInspectionSelected = 3;
        private const int ParamAcceptanceInspectionManualSelected = 4;
        private const int ParamDisassemblyReportSelected = 5;
        private const int ParamDisassemblyReportManualSelected = 6;

        /// <summary>
        /// Internal report type tags stored in ReportType and compared in
        /// TransitionToDataCreatePage; they are never shown to the user.
        /// </summary>
        private const string Core = "Core";
        private const string TLCore = "TotalLostCore";
        private const string ManualDisassembly = "ManualDisassembly";
        private const string Installation = "Installation";


        public ReportListPageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            IsTopPage = true;

            // Each subscription is added to CompositDisposable so it is released together with the
            // view model's other disposables.
            OnItemSelectedCommandAsync.Subscribe(async x => await OnItemSelectedAsync(x));
            CompositDisposable.Add(OnItemSelectedCommandAsync);

            SortCommand.Subscribe(async x => await Sort(x));
            CompositDisposable.Add(SortCommand);

            OnReportTypeSelecedCommand.Subscribe(x => OnReportTypeSelected(x));
            CompositDisposable.Add(OnReportTypeSelecedCommand);
        }

        protected override async Task OnNavigatedToNewAsync(NavigationParameters parameters)
        {
            // The picker list is rebuilt on every fresh navigation, before the login-specific
            // checks, so the picker has entries even when those checks are skipped.
            await RLMgr.SetReportTypeList();
            // The remaining checks run only when a true value arrives under FromLoginPageKey; a
            // missing key or false skips them.
            if (parameters.TryGetValue(FromLoginPageKey, out bool fromLogin) && fromLogin)
            {
                if (!ApplicationManager.Instance.ApplicationDeviceStatus.IsProviderAvailable)
                {
                    // Only a warning; the page stays usable without location.
                    await ShowDialogAsync(DialogCreator.DialogIdLocationDisabled);
                }

                // Delivery-info suggestions are fetched only when an office code is set and the
                // country code is exactly "JPN", compared ordinally and case-sensitively.
                if (!string.IsNullOrEmpty(ApplicationManager.Instance.ApplicationUserSettings.OfficeCode) &&
                    string.Equals(ApplicationManager.Instance.ApplicationUserSettings.CountryCode, "JPN"))
                {
                    await SuggestDeliveryInfoManeger.GetInstance().SetSuggestOrderNo(ApplicationManager.Instance.ApplicationUserSettings.OfficeCode);
                }

                // Runs last, so its dialogs appear after the location warning has been closed.
                await CheckUpdateSuggestData();
            }
        }

        protected override async Task OnNavigatedToBackAsync(NavigationParameters parameters)
        {
            // Returns without a BackFromKey value are ignored; a return from TabbedSearchPage
            // continues the creation flow with the search result.
            if (!parameters.TryGetValue(BackFromKey, out string backFrom))
            {
                return;
            }

            if (backFrom == "TabbedSearchPage")
            {
                await BackFromSearchPage(parameters);
            }
        }

        protected override async Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            // Base handling runs first; the login-confirm dialog then logs the user out and
            // navigates to the absolute "/LoginPage" URI, which in Prism replaces the whole
            // navigation stack.
            await base.OnDialogClosedAsyncWithPositive(dialogId);

            switch (dialogId)
            {
                case (DialogManager.LoginConfirmDialogId):
                    {
                        ApplicationManager.Instance.Logout();
                        await NavigateAsync("/LoginPage");
                        break;
                    }
                default:
                    break;
            }
        }

        /// <summary>
        /// 検索ボタンを押してから検索画面より戻って来たときの処理.
        /// </summary>
        /// <param name="parameters">Parameters.</param>
        private async Task BackFromSearchPage(NavigationParameters parameters)
        {
            // A return without a result under "keyMachineSearchData" creates no report and stays
            // on this page.
            if (!parameters.TryGetValue<SearchPageViewModelBase.MachineSearchResult>("keyMachineSearchData", out var data))
            {
                return;
            }

            await PreTransitionToDataCreatePage(data);
        }

        /// <summary>
        /// 検索結果データから各点検報告書登録画面に遷移する（検索/直接入力の振り分け）.
        /// </summary>
        /// <returns>The transition to data create page.</returns>
        /// <param name="data">Data.</param>
        private async Task PreTransitionToDataCreatePage(SearchPageViewModelBase.MachineSearchResult data)
        {
            // Both the search-result path and the direct-input path come through here with the
            // guide function turned off; data is null on the direct-input path.
            var useGuideFunction = false;
            await TransitionToDataCreatePage(useGuideFunction, data);
        }

        /// <summary>
        /// 検索結果データから各点検報告書登録画面に遷移する.
        /// </summary>
        /// <returns>The transition to data create page.</returns>
        /// <param name="useGuideFunction">If set to <c>true</c> use guide function.</param>
        /// <param name="data">Data.</param>
        private async Task TransitionToDataCreatePage(bool useGuideFunction, SearchPageViewModelBase.MachineSearchResult data)
        {
            // Core maps to CoreReportCreatePage with "CSR1", TLCore to the same page with "CSR2",
            // ManualDisassembly to DisassemblyReportCreatePage with "CS06", and Installation to
            // InstallationReportCreatePage with "CS07". The manager is filled before NavigateAsync
            // so the target page finds its report ready.
            ShowIndicator();

            var page = string.Empty;
            var inspectionCategory = string.Empty;
            switch (ReportType.Value)
            {
                case Core:
                    page = "CoreReportCreatePage";
                    inspectionCategory = "CSR1";
                    // Machine suggestions are reset before a core or disassembly report is
                    // created; the installation branch does not reset them.
                    await SoltaRen.Utils.SuggestManager.GetInstance().Reset();
                    await CoreInspectionManager.Instance.Create(inspectionCategory, data);
                    break;

                case TLCore:
                    page = "CoreReportCreatePage";
                    inspectionCategory = "CSR2";
                    await SoltaRen.Utils.SuggestManager.GetInstance().Reset();
                    await CoreInspectionManager.Instance.Create(inspectionCategory, data);
                    break;

                case ManualDisassembly:
                    page = "DisassemblyReportCreatePage";
                    inspectionCategory = "CS06";
                    await SoltaRen.Utils.SuggestManager.GetInstance().Reset();
                    await DisassemblyInspectionManager.Instance.Create(inspectionCategory, data);
                    break;

                case Installation:
                    page = "InstallationReportCreatePage";
                    inspectionCategory = "CS07";
                    await InstallationInspectionManager.Instance.Create(inspectionCategory, data);
                    // Installation also loads RemanUnitSearch results for the selected model; on
                    // direct input data is null, so the model code is null and GetUnitCd returns
                    // at once.
                    await GetUnitCd(data?.ModelCode);
                    break;
            }

            await NavigateAsync(page);

            HideIndicator();
        }

        private async Task GetUnitCd(string modelCode)
        {
            // A null or empty model code means no request is sent and no unit data is stored.
            if (string.IsNullOrEmpty(modelCode))
            {
                return;
            }

            // The query combines the model code with the device's current language.
            var currentLg = ApplicationManager.Instance.ApplicationDeviceStatus.CurrentLanguage;
            var builder = new RemanUnitSearch.Args.Builder();
            var args = builder
                .SetModel(modelCode)
                .SetLanguageId(currentLg)
                .Build();

            var rmgr = RestManager.GetInstance();

            var operation = new RemanUnitSearch(args);
            // Results are handed on through OnDataLoadedUnitOperationAsync to
            // InstallationInspectionManager.
            operation.OnDataLoadedAsync += (elements) =>
            {
                return OnDataLoadedUnitOperationAsync(elements);
            };

            rmgr.SetOperation(operation);
            // ErrorOperation is attached only around StartAsync; RestManager is a shared
            // singleton, so leaving the handler attached would raise this page's error dialogs for
            // operations started elsewhere.
            rmgr.OnErrored += ErrorOperation;
            await rmgr.StartAsync(false);
            rmgr.OnErrored -= ErrorOperation;
        }

        private async Task OnDataLoadedUnitOperationAsync(IList<ResponseModelRemanUnitSearch.Data> elements)
        {
            // Passes the loaded elements to InstallationInspectionManager.SetRemanUnitData for the
            // installation create page.
            InstallationInspectionManager.Instance.SetRemanUnitData(elements);
        }

        private async Task CheckUpdateSuggestData()
        {
            // Chooses between a first download, a silent auto-update, an update prompt or nothing,
            // based on values stored in Application.Current.Properties.
            IDictionary<string, object> properties = Xamarin.Forms.Application.Current.Properties;
            // Without the downloaded flag the user is asked; OK downloads now, and any other
            // answer calls UpdateFlagSuggestDownload(true). In both cases the date checks below
            // are skipped.
            if (!Xamarin.Forms.Application.Current.Properties.ContainsKey(PropertyDictionaryKeys.SuggestDataDownloaded))
            {
                var dssult = await ShowDialogAsyncForResult(DialogManager.DialogIdSuggestInitUpdate);
                if (dssult == DialogManager.DialogIdSuggestInitUpdateOK)
                {
                    await UpdateSuggestData();
                }
                else
                {
                    await AppMgr.UpdateFlagSuggestDownload(true);
                }

                return;
            }

            // A missing or unparsable last-update date ends the check with no update and no
            // prompt.
            if (!properties.TryGetValue(PropertyDictionaryKeys.LastUpdateDate, out var lastUpdateDateSource))
            {
                return;
            }

            // Parsed with the invariant culture, the same culture ShouldUpdate uses, so the later
            // DateTime.Parse on this string also succeeds.
            if (!DateTime.TryParse(lastUpdateDateSource as string, System.Globalization.CultureInfo.InvariantCulture, System.Globalization.DateTimeStyles.None, out var lastUpdateDate))
            {
                return;
            }

            // Auto-update needs both keys, and the stored values must be a bool and an int or the
            // casts throw. When the interval has passed, the data is downloaded without asking and
            // the notification check is skipped.
            if (properties.TryGetValue(PropertyDictionaryKeys.UseAutoUpdate, out var IsUpdateSource)
            && properties.TryGetValue(PropertyDictionaryKeys.AutoUpdateDistance, out var updateDistanceSource))
            {
                var isUpdate = (bool)IsUpdateSource;
                var shouldUpdate = ShouldUpdate(lastUpdateDateSource as string, (int)updateDistanceSource);

                if (isUpdate && shouldUpdate)
                {
                    await UpdateSuggestData();
                    return;
                }
            }

            // Reached when auto-update is off, not yet due or not configured; it reuses the
            // first-download dialog, with the same OK and other-answer handling.
            if (properties.TryGetValue(PropertyDictionaryKeys.UseNotificate, out var IsNotificateSource)
            && properties.TryGetValue(PropertyDictionaryKeys.NotificateDistance, out var notificateDistanceSource))
            {
                var isNotificate = (bool)IsNotificateSource;
                var shouldNotification = ShouldUpdate(lastUpdateDateSource as string, (int)notificateDistanceSource);
                if (isNotificate && shouldNotification)
                {
                    const int dialogIdSuggestAction = DialogManager.DialogIdSuggestInitUpdate;
                    var res = await ShowDialogAsyncForResult(dialogIdSuggestAction);

                    if (res == DialogManager.DialogIdSuggestInitUpdateOK)
                    {
                        await UpdateSuggestData();
                    }
                    else
                    {
                        await AppMgr.UpdateFlagSuggestDownload(true);
                    }
                }
            }
        }

        private async Task UpdateRemanDeliveryInfo()
        {
            ShowIndicator();
            var args = new CommonRemanDeliveryInfoSearchOperation.Args.Builder()
                            .SetLimit(10000)
                            .SetStart(1)
                            .Build();

            var operation = new CommonRemanDeliveryInfoSearchOperation(args);
            operation.OnDataLoadedAsync += (elements) =>
            {
                return OnDataLoadedDeliveryInfoAsync(elements);
            };

            RestManager mgr = RestManager.GetInstance();
            mgr.SetOperation(operation);
            mgr.OnErrored += ErrorOperation;
            var ret = await mgr.StartAsync();
            mgr.OnErrored -= ErrorOperation;
            HideIndicator();

            if (ret == ResultDefine.ConnectionFailed)
            {
                await ShowDialogAsync(DialogManager.DialogIdErrorConnectionFailed);
            }
        }

        private async Task UpdateSuggestData()
        {
            // Requests held-machine suggestion data from start 1 with a limit of 10000 in a single
            // operation; the indicator covers the whole call.
            ShowIndicator();
            var args = new CommonHeldMachineAllSearchOperation.Args.Builder()
                            .SetLimit(10000)
                            .SetStart(1)
                            .Build();

            var operation = new CommonHeldMachineAllSearchOperation(args);
            operation.OnDataLoadedAsync += (elements) =>
            {
                return OnDataLoadedAsync(elements);
            };

            RestManager mgr = RestManager.GetInstance();
            mgr.SetOperation(operation);
            mgr.OnErrored += ErrorOperation;
            var ret = await mgr.StartAsync();
            mgr.OnErrored -= ErrorOperation;
            HideIndicator();

            // A connection failure gets its own dialog; for any other result the completion dialog
            // appears unless the shared RestManager reports the run as canceled.
            if (ret == ResultDefine.ConnectionFailed)
            {
                await ShowDialogAsync(DialogManager.DialogIdErrorConnectionFailed);
            }
            else
            {
                if (!RestManager.GetInstance().Canceled)
                {
                    await ShowDialogAsync(DialogManager.DialogIdSuggestCompleteUpdate);
                }
            }
        }

        /// <summary>
        /// Stores the data, sets SuggestDataDownloaded and saves Properties to disk, so later
        /// entries from the login page no longer take the first-download branch of
        /// CheckUpdateSuggestData. It then stamps the home last-update date and reinitializes
        /// SuggestManager with the new data.
        /// </summary>
        private static async Task OnDataLoadedAsync(IList<ResponseModelCommonHeldMachineSearch.Data> elements)
        {
            await SoltaRen.Utils.SuggestManager.UpdateSuggestDataAll(elements);
            Xamarin.Forms.Application.Current.Properties[PropertyDictionaryKeys.SuggestDataDownloaded] = true;
            await Xamarin.Forms.Application.Current.SavePropertiesAsync();
            ApplicationManager.Instance.UpdateHomeLastUpdateDate();
            await SoltaRen.Utils.SuggestManager.GetInstance().Initialize();
        }

        private async Task OnDataLoadedDeliveryInfoAsync(IList<ResponseModelDeliveryInfoSearch.Data> elements)
        {
            await SuggestDeliveryInfoManeger.UpdateSuggestDeliveryInfoDataAll(elements);
            Xamarin.Forms.Application.Current.Properties[PropertyDictionaryKeys.SuggestDeliveryDataDownloaded] = true;
            await Xamarin.Forms.Application.Current.SavePropertiesAsync();
            ApplicationManager.Instance.UpdateHomeLastUpdateDate();

            await SoltaRen.Utils.SuggestDeliveryInfoManeger.GetInstance().Initialize();
        }

        /// <summary>
        /// Matches the RestManager OnErrored handler signature; shows the server message under the
        /// localized error title and ignores the operation id and error code.
        /// </summary>
        public async Task ErrorOperation(int operationId, string errorCode, string errorMessage)
        {
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMessage);
        }

        /// <summary>
        /// Returns true when lastUpdateDate plus the configured interval is at or before the local
        /// current time. updateDistance indexes UpdateDistance.Values, and a negative or too-large
        /// index falls back to Values[0]. Example: with index 2 and Values[2] equal to 7, a last
        /// update eight days ago gives true and one six days ago gives false.
        /// </summary>
        private static bool ShouldUpdate(string lastUpdateDate, int updateDistance)
        {
            var lastUpdateTime = DateTime.Parse(lastUpdateDate, System.Globalization.CultureInfo.InvariantCulture);
            var addTime = (updateDistance < 0 || UpdateDistance.ElementsCount <= updateDistance) ?
                          TimeSpan.FromDays(UpdateDistance.Values[0]) :
                          TimeSpan.FromDays(UpdateDistance.Values[updateDistance]);

            return lastUpdateTime.Add(addTime).CompareTo(DateTime.Now) <= 0;
        }

        /// <summary>
        /// 点検報告書の項目選択時処理
        /// </summary>
        /// <param name="index">プルダウンの選択されている番号（0～）</param>
        private void OnReportTypeSelected(int index)
        {
            // An index outside _reportType throws. The label found there is compared with the
            // localized choice texts, so the list must hold exactly those resource strings; a
            // label that matches none does nothing.
            var reportType = RLMgr._reportType[index];

            if (reportType == AppResources.Choices_Core_Return)
            {
                OnCoreClicked();
            }
            else if (reportType == AppResources.Choices_Core_Total_Loss)
            {
                OnTotalLossCoreClicked();
            }
            else if (reportType == AppResources.Choices_Acceptance_Inspection)
            {
                OnAcceptanceInspectionClicked();
            }
            else if (reportType == AppResources.Choices_Acceptance_Inspection_Manual_Input)
            {
                OnAcceptanceManualInspectionClicked();
            }
            else if (reportType == AppResources.Choices_Disassembly_Report)
            {
                OnDisassemblyReportClicked();
            }
            else if (reportType == AppResources.Choices_Disassembly_Report_Manual_Input)
            {
                OnDisassemblyReportManualInputClicked();
            }
            else if (reportType == AppResources.Choices_Installation_Report)
            {
                OnInstallationReportInputClicked();
            }
        }

        /// <summary>
        /// コア返却報告書：コアボタンタップ時.
        /// </summary>
        /// <returns>The core clicked.</returns>
        private async Task OnCoreClicked()
        {
            // The type is stored first because the search page returns later through
            // OnNavigatedToBackAsync, and the create page is chosen from this value.
            this.ReportType.Value = Core;

            // Online but not logged in shows the login-confirm dialog, whose positive close logs
            // out and opens the login page; nothing else happens here. When offline, the flow
            // continues without a login.
            if (!AppMgr.IsLoggedIn && IsOnline())
            {
                await ShowDialogAsync(DialogManager.LoginConfirmDialogId);
                return;
            }

            // The search page is used when the web API is usable or local suggestion data exists;
            // otherwise the report is created directly with null machine data.
            if (CanUseWebApi() ||
                SoltaRen.Utils.SuggestManager.GetInstance().IsExistData)
            {
                // The flag lives on a shared singleton, so each flow sets it before navigating; it
                // is true for the core, total-loss core and manual disassembly flows.
                TabbedSearchPageViewModelBase.Parameters.Instance.ShowOtherManufactureButton = true;
                var path = AppMgr.SearchPagePath;
                await NavigateAsyncWithoutAnimation(path);
            }
            else
            {
                await PreTransitionToDataCreatePage(null);
            }
        }

        /// <summary>
        /// コア返却報告書：全損コアボタンタップ時.
        /// </summary>
        /// <returns>The total loss core clicked.</returns>
        private async Task OnTotalLossCoreClicked()
        {
            // Same flow as OnCoreClicked, but tagged TLCore, so TransitionToDataCreatePage creates
            // the report with "CSR2".
            this.ReportType.Value = TLCore;

            if (!AppMgr.IsLoggedIn && IsOnline())
            {
                await ShowDialogAsync(DialogManager.LoginConfirmDialogId);
                return;
            }

            if (CanUseWebApi() ||
                SoltaRen.Utils.SuggestManager.GetInstance().IsExistData)
            {
                TabbedSearchPageViewModelBase.Parameters.Instance.ShowOtherManufactureButton = true;
                var path = AppMgr.SearchPagePath;
                await NavigateAsyncWithoutAnimation(path);
            }
            else
            {
                await PreTransitionToDataCreatePage(null);
            }
        }

        /// <summary>
        /// 検収点検報告書：OEM検収ボタンタップ時.
        /// </summary>
        /// <returns>The acceptance inspection.</returns>
        private async Task OnAcceptanceInspectionClicked()
        {
            // Acceptance reports skip the login check, ReportType and the search page; the manager
            // creates the report under the given code and the page opens directly.
            await ReceiveInspectionManager.Instance.Create("CSR3");
            await NavigateAsyncWithoutAnimation("ReceiveReportCreatePage");
        }

        /// <summary>
        /// 検収点検報告書：OEM検収マニュアルボタンタップ時.
        /// </summary>
        /// <returns>The acceptance manual inspection.</returns>
        private async Task OnAcceptanceManualInspectionClicked()
        {
            await ReceiveInspectionManager.Instance.Create("CSR4");
            await NavigateAsyncWithoutAnimation("ReceiveReportCreatePage");
        }

        /// <summary>
        /// 分解点検報告書：分解点検ボタンタップ時.
        /// </summary>
        /// <returns>The disassembly report clicked.</returns>
        private async Task OnDisassemblyReportClicked()
        {
            // Disassembly inspection is created with null machine data and opens directly, unlike
            // the manual disassembly flow, which goes through the search page.
            await DisassemblyInspectionManager.Instance.Create("CSR5", null);
            await NavigateAsyncWithoutAnimation("DisassemblyReportCreatePage");
        }

        /// <summary>
        /// 分解点検報告書：分解点検マニュアルボタンタップ時.
        /// </summary>
        /// <returns>The disassembly report manual input clicked.</returns>
        private async Task OnDisassemblyReportManualInputClicked()
        {
            // Mirrors the core flow; after the search, TransitionToDataCreatePage creates the
            // report with "CS06" on the disassembly page.
            this.ReportType.Value = ManualDisassembly;

            if (!AppMgr.IsLoggedIn && IsOnline())
            {
                await ShowDialogAsync(DialogManager.LoginConfirmDialogId);
                return;
            }

            if (CanUseWebApi() ||
                SoltaRen.Utils.SuggestManager.GetInstance().IsExistData)
            {
                TabbedSearchPageViewModelBase.Parameters.Instance.ShowOtherManufactureButton = true;
                var path = AppMgr.SearchPagePath;
                await NavigateAsyncWithoutAnimation(path);
            }
            else
            {
                await PreTransitionToDataCreatePage(null);
            }
        }

        /// <summary>
        /// 据付報告書：据付報告書ボタンタップ時.
        /// </summary>
        /// <returns>The installation report input clicked.</returns>
        private async Task OnInstallationReportInputClicked()
        {
            this.ReportType.Value = Installation;

            if (!AppMgr.IsLoggedIn && IsOnline())
            {
                await ShowDialogAsync(DialogManager.LoginConfirmDialogId);
                return;
            }

            if (CanUseWebApi() ||
                SoltaRen.Utils.SuggestManager.GetInstance().IsExistData)
            {
                // The installation flow hides the other-manufacturer button on the search page.
                TabbedSearchPageViewModelBase.Parameters.Instance.ShowOtherManufactureButton = false;
                var path = AppMgr.SearchPagePath;
                await NavigateAsyncWithoutAnimation(path);
            }
            else
            {
                await PreTransitionToDataCreatePage(null);
            }
        }

        private async Task Sort(int index)
        {
            var appMgr = ApplicationManager.Instance;
            var sortingCondition = appMgr.ApplicationSettings.ReportSortingConditions;

            if (sortingCondition != index)
            {
                // 保持する場合は設定画面の保存に混ざるため、変更されてたときだけ処理する
                await appMgr.UpdateSortCondition(index);
            }

            // Reordering runs whether or not the stored setting changed.
            await RLMgr.Sort(index);
        }

        private async Task OnItemSelectedAsync(ReportBase item)
        {
            // Items with Id 0 are ignored, so nothing is loaded or opened for them.
            if (item.Id == 0)
            {
                return;
            }

            // Each category loads the report into its manager by Id before navigating, so the
            // create page opens on saved data. Core and CoreLost share the core page, Receive and
            // ManualReceive the receive page, and Disassembly and ManualDisassembly the
            // disassembly page. The item's runtime type must match the cast used for its category.
            if (item.GetCategory() == ReportBase.Category.Core)
            {
                ShowIndicator();

                var model = item as Report;
                await CoreInspectionManager.Instance.Load(model.Id, "00");
                await NavigateAsync("CoreReportCreatePage");

                HideIndicator();
            }
            else if (item.GetCategory() == ReportBase.Category.CoreLost)
            {
                ShowIndicator();

                var model = item as Report;
                await CoreInspectionManager.Instance.Load(model.Id, "00");
                await NavigateAsync("CoreReportCreatePage");

                HideIndicator();
            }
            else if (item.GetCategory() == ReportBase.Category.Receive)
            {
                ShowIndicator();

                var item1 = item as CommonInspectionReport;

                await ReceiveInspectionManager.Instance.Load(item1.Id, "01");
                await NavigateAsync("ReceiveReportCreatePage");

                HideIndicator();
            }
            else if (item.GetCategory() == ReportBase.Category.ManualReceive)
            {
                ShowIndicator();

                var item1 = item as CommonInspectionReport;

                await ReceiveInspectionManager.Instance.Load(item1.Id, "01");
                await NavigateAsync("ReceiveReportCreatePage");

                HideIndicator();
            }
            else if (item.GetCategory() == ReportBase.Category.Disassembly)
            {
                ShowIndicator();

                var model = item as DisassemblyInspectionReport;

                await DisassemblyInspectionManager.Instance.Load(model.Id, "02");
                await NavigateAsync("DisassemblyReportCreatePage");

                HideIndicator();
            }
            else if (item.GetCategory() == ReportBase.Category.ManualDisassembly)
            {
                ShowIndicator();

                var model = item as DisassemblyInspectionReport;

                await DisassemblyInspectionManager.Instance.Load(model.Id, "02");
                await NavigateAsync("DisassemblyReportCreatePage");

                HideIndicator();
            }
            else if (item.GetCategory() == ReportBase.Category.Installation)
            {
                ShowIndicator();

                var model = item as InstallationInspectionReport;
                // The installation manager loads by Id alone; the other managers also receive a
                // two-digit code.
                await InstallationInspectionManager.Instance.Load(model.Id);
                await NavigateAsync("InstallationReportCreatePage");

                HideIndicator();
            }
        }
    }
}
