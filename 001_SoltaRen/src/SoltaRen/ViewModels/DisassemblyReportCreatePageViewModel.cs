/*
 * Drives the page where a disassembly inspection report is created or edited. All report data
 * lives in the DisassemblyInspectionManager instance held in DisMgr and is edited through
 * DisMgr.CReport. User actions arrive as Prism delegate commands and as reactive commands wired in
 * the constructor, and each one runs a dialog, a navigation, a server search or a save. Searches
 * by receive report ID or factory management number go through CommonReportSearchOperation and
 * fill the report in SetFactoryNoReportData, as does search data handed back when a page returns
 * here. Saving runs ValidateSaveReport and further checks before DisMgr.Save, while temporary save
 * and delete skip the online and login checks; all three refresh ReportListManager before going
 * back with the report id.
 */
using GarteLix.Network;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Network;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using SoltaRen.Utils;
using Log = SoltaRen.Utils.Log;
using SoltaRen.Views;
using System;
using System.Linq;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System.Threading.Tasks;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.ViewModels
{
    public class DisassemblyReportCreatePageViewModel : CreatePageViewModelBase
    {
        /// <summary>
        /// Every read and write of report data in this class goes through this instance, which is
        /// set once when the view model is created.
        /// </summary>
        public DisassemblyInspectionManager DisMgr { get; }
            = DisassemblyInspectionManager.Instance;

        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        /// <summary>
        /// Navigation parameter keys. FactoryNoSearchReportDataKey is read when a page returns
        /// here, and it and ReceiveReportSearchDataKey are handed to the search operation as its
        /// key.
        /// </summary>
        public const string CoreReportSearchDataKey = "keyCoreReportSearchData";
        public const string ReceiveReportSearchDataKey = "keyReceiveReportSearchData";
        public const string FactoryNoSearchReportDataKey = "keyFactoryNoSearchReportData";
        public const string OriginalReportNoKey = "keyOriginalReportNo";
        public const string SelectedIndexKey = "KeySelectedIndex";

        private bool _isTouch;
        private string _countryCode;
        private string _pageTitle;
        private bool _isShowRead, _isShowInput;

        /// <summary>
        /// Indexes returned by the camera-or-gallery action sheet and matched in OnCaptureCliicked.
        /// Any other index leads to no navigation.
        /// </summary>
        private const int ParamCameraSelected = 0;
        private const int ParamGallerySelected = 1;

        /// <summary>
        /// Button identifiers sent as the parameter of OnClickedCommandAsync and dispatched in
        /// OnClicked.
        /// </summary>
        public enum ButtonId
        {
            TemporarySave,
            Save,
            Delete
        }

        public ButtonId IdSave { get; } = ButtonId.Save;
        public ButtonId IdDelete { get; } = ButtonId.Delete;
        /// <summary>
        /// This property has no initializer, so it holds default(ButtonId). That is TemporarySave,
        /// because it is the first member and has the value 0.
        /// </summary>
        public ButtonId IdTemporarySave { get; }

        /// <summary>
        /// Each read of these command properties builds a new DelegateCommand bound to the same
        /// handler.
        /// </summary>
        public ICommand InputReceiveReportIdCmd
        {
            get
            {
                return new Prism.Commands.DelegateCommand(OnInputReceiveReportIdClicked);
            }
        }

        public ICommand InputIDFactoryNoCmd
        {
            get
            {
                return new Prism.Commands.DelegateCommand(OnInputIDFactoryNoClicked);
            }
        }

        public ICommand InputQRFactoryNoCmd
        {
            get
            {
                return new Prism.Commands.DelegateCommand(OnInputQRFactoryNoClicked);
            }
        }

        public ICommand OnMainPartsCommand
        {
            get
            {
                return new Prism.Commands.DelegateCommand<object>(OnMainParts);
            }
        }

        /// <summary>
        /// Setting IsTouch first sets CanScroll to the opposite value, so scrolling is off while
        /// touch is on and comes back when touch ends.
        /// </summary>
        public bool IsTouch
        {
            get
            {
                return _isTouch;
            }
            set
            {
                CanScroll = !value;
                SetProperty(ref _isTouch, value);
            }
        }

        public bool CanScroll
        {
            get
            {
                return _canScroll;
            }
            set
            {
                SetProperty(ref _canScroll, value);
            }
        }

        public string CountryCode
        {
            get
            {
                return _countryCode;
            }
            set
            {
                SetProperty(ref _countryCode, value);
            }
        }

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

        public bool IsShowRead
        {
            get
            {
                return _isShowRead;
            }
            set
            {
                SetProperty(ref _isShowRead, value);
            }
        }

        public bool IsShowInput
        {
            get
            {
                return _isShowInput;
            }
            set
            {
                SetProperty(ref _isShowInput, value);
            }
        }

        /// <summary>
        /// These commands are subscribed in the constructor. OnClickedCommandAsync takes a ButtonId
        /// boxed as object.
        /// </summary>
        public AsyncReactiveCommand<object> OnClickedCommandAsync { get; }
            = new AsyncReactiveCommand<object>();

        public AsyncReactiveCommand OnCaptureClickedCommndAsync { get; }
            = new AsyncReactiveCommand();

        public ReactiveCommand<SuggestResult> OnSuggestedCommand { get; }
            = new ReactiveCommand<SuggestResult>();

        /// <summary>
        /// This trigger is incremented after each suggestion pass. ReactiveProperty skips
        /// notifications for an unchanged value, so incrementing always forces bound views to
        /// update. UpdateSuggestListTrigger2 does the same for delivery suggestions.
        /// </summary>
        public ReactiveProperty<int> UpdateSuggestListTrigger { get; }
            = new ReactiveProperty<int>();

        public ReactiveCommand<SuggestResult> OnSuggestedDeliveryCommand { get; }
            = new ReactiveCommand<SuggestResult>();

        public ReactiveProperty<int> UpdateSuggestListTrigger2 { get; }
            = new ReactiveProperty<int>();

        /// <summary>
        /// Starts true, so the page scrolls until IsTouch is first set.
        /// </summary>
        private bool _canScroll = true;

        public DisassemblyReportCreatePageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            // User settings and properties are loaded before CountryCode is read from them.
            // ValidateSaveReport later uses CountryCode for the order number rule.
            ApplicationManager.Instance.LoadUserSettings();
            ApplicationManager.Instance.LoadProperties();
            CountryCode = ApplicationManager.Instance.ApplicationUserSettings.CountryCode;

            // Each command's subscription forwards to its handler. Each command is then added to
            // CompositDisposable alongside the base class's other disposables.
            OnCaptureClickedCommndAsync
                .Subscribe(
                    async (_) => await OnCaptureCliicked());
            CompositDisposable.Add(OnCaptureClickedCommndAsync);
            OnClickedCommandAsync
                .Subscribe(
                    async (x) => await OnClicked(x));
            CompositDisposable.Add(OnClickedCommandAsync);
            OnSuggestedCommand
                .Subscribe(
                    (x) => OnSuggested(x));
            CompositDisposable.Add(OnSuggestedCommand);
            OnSuggestedDeliveryCommand
                .Subscribe(
                    (x) => OnSuggestedDelivery(x));
            CompositDisposable.Add(OnSuggestedDeliveryCommand);
        }

        protected override async void OnNavigatingToNew(NavigationParameters parameters)
        {
            base.OnNavigatingToNew(parameters);

            // The read UI and the manual input UI are mutually exclusive. Read mode is shown only
            // when InspectionCategory is exactly "CSR5", and the page title follows the same
            // choice.
            IsShowRead    = DisMgr.CReport.InspectionCategory == "CSR5";
            IsShowInput   = !IsShowRead;
            PageTitle     = IsShowRead ? AppResources.Choices_Disassembly_Report :
                                         AppResources.Choices_Disassembly_Report_Manual_Input;
        }

        protected override async Task OnNavigatedToNewAsync(global::Prism.Navigation.NavigationParameters parameters)
        {

        }

        protected override void OnNavigatedToNew(global::Prism.Navigation.NavigationParameters parameters)
        {
            // Bumping the invalidator gives it a new value, so views bound to it redraw.
            DisMgr.DisplayInvalidator.Value += 1;
        }

        protected async override Task OnNavigatedToBackAsync(global::Prism.Navigation.NavigationParameters parameters)
        {
            // A returning page may pass search results under FactoryNoSearchReportDataKey. These
            // are copied into the report before the parts are sorted and the report info is
            // reloaded into this view model.
            if (parameters.TryGetValue(FactoryNoSearchReportDataKey, out ResponseModelCommonReportSearch data))
            {
                SetFactoryNoReportData(data);
            }

            await DisMgr.SortParts();
            DisMgr.ReloadReportInfo(this);
            DisMgr.DisplayInvalidator.Value += 1;
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        public override bool OnBackButtonPressed()
        {
            // Returning false keeps the page open. The base class decides first, and unsaved edits
            // raise a confirmation instead of leaving.
            if (!base.OnBackButtonPressed())
            {
                return false;
            }

            if (DisMgr.IsReportEdited())
            {
                // The dialog is not awaited. A positive answer reaches
                // OnDialogClosedAsyncWithPositive, which then calls GoBackAsync.
                ShowDialogAsync(DialogConstants.ConfirmBackPage);
                return false;
            }
            return true;
        }

        protected async override Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            switch (dialogId)
            {
                // This dialog comes from OnSaveClicked when the user is no longer logged in.
                case DialogConstants.TemporarySaveReportAfterLogout:
                    await TemporarySaveReportAndGoLoginPage();
                    break;
                case DialogConstants.ConfirmBackPage:
                    await GoBackAsync();
                    break;
            }
        }

        private async Task TemporarySaveReportAndGoLoginPage()
        {
            ShowIndicator();
            var res = await DisMgr.SaveTemporary();
            HideIndicator();

            // Logout and navigation to the login page happen only after the temporary save
            // succeeds. On failure the user stays logged in on this page.
            if (!res)
            {
                await ShowDialogAsync(DialogConstants.ReportTemporarySaveError);
                return;
            }

            ApplicationManager.Instance.Logout();
            await NavigateAsync("/LoginPage");
        }

        public async void OnInputQRFactoryNoClicked()
        {
            var param = new NavigationParameters();
            // The QR page gets a "QRIndex" parameter that names the search to run.
            param.Add("QRIndex", "FactoryManegeNoSearchReport");

            await NavigateAsync(nameof(SearchReportQRCodePage), param);
        }

        public async void OnInputReceiveReportIdClicked()
        {
            if (IsDebugLog) Log.Print();

            var result = await GetDependencyService().Get<IEntryAlertService>().Show(
                AppResources.Title_Inspection_InputQR_ReceiveReportID,
                AppResources.Common_Ok,
                AppResources.Common_Cancel
            );

            // A Selected value of 0 returns without searching.
            if (result.Selected == 0)
                return;

            // The entered text goes in as the report ID and no factory number is set.
            // OnInputIDFactoryNoClicked does the reverse, and both request report type "RS3".
            await TrySearchReportId(result.Text, ReceiveReportSearchDataKey, null, "RS3");
        }

        public async void OnInputIDFactoryNoClicked()
        {
            if (IsDebugLog) Log.Print();

            var result = await GetDependencyService().Get<IEntryAlertService>().Show(
                AppResources.Common_DialogMsg_InputFactoryManageNo,
                AppResources.Common_Ok,
                AppResources.Common_Cancel
            );

            if (result.Selected == 0)
            {
                return;
            }

            await TrySearchReportId(null, FactoryNoSearchReportDataKey, result.Text, "RS3");
        }

        private void OnMainParts(object result)
        {
            if (IsDebugLog) Log.Print();

            // The parameter arrives as object from the command. Anything that is not a
            // ClickResult, including null, is ignored.
            var task = result as DisplaySelectPartsListView.ClickResult;
            if (task == null)
                return;

            CmnOnMainParts(task);
        }

        private async void CmnOnMainParts(DisplaySelectPartsListView.ClickResult result)
        {
            switch (result.ComType)
            {
                // Opening the parts editor is wrapped in the busy indicator. MainItemChange does
                // nothing here.
                case DisplaySelectPartsListView.CommandType.MainItemClick:
                    ShowIndicator();
                    await NavigateAsync(nameof(DisassemblyPartsEditPage));
                    HideIndicator();
                    break;
                case DisplaySelectPartsListView.CommandType.MainItemChange:
                    break;
            }
        }

        private async Task OnCaptureCliicked()
        {
            // Without camera permission the method returns and shows no dialog.
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted())
            {
                return;
            }

            // Both camera and gallery need a core product code, so the user is asked for the core
            // type first.
            if (string.IsNullOrEmpty(DisMgr.CReport.CoreProductCd))
            {
                await ShowDialogAsync(DialogConstants.ReportInspectionCoreType);
                return;
            }

            var val = await ShowActionSheetAsyncForResult(DialogConstants.CaptureGallerySelect, AppConstants.CameraOrGalleryList);
            NavigationParameters param = new NavigationParameters();

            switch (val)
            {
                case ParamCameraSelected:
                    await NavigateAsync(nameof(DisassemblyCapturePage), param);
                    break;
                case ParamGallerySelected:
                    // Only the gallery page gets the inspection category, under
                    // GalleryPageViewModel.InspectionCategoryKey.
                    param.Add(GalleryPageViewModel.InspectionCategoryKey, "CSR5");
                    await NavigateAsyncWithoutAnimation(nameof(GalleryPage), param);
                    break;
            }
        }

        private async Task OnClicked(object id)
        {
            // Parameters that are not ButtonId values are ignored.
            if (id is ButtonId)
            {
                switch ((ButtonId)id)
                {
                    case ButtonId.TemporarySave:
                        await OnTemporarySaveClicked();
                        break;
                    case ButtonId.Save:
                        await OnSaveClicked();
                        break;
                    case ButtonId.Delete:
                        await DeleteReportAndGoBack();
                        break;
                }
            }
        }

        private async Task OnTemporarySaveClicked()
        {
            if (IsDebugLog) Log.Print();

            // ValidateSaveReport returns a dialog id, with 0 meaning pass. Temporary save needs
            // only this validation and a confirmation; it has no online, login or parts status
            // checks.
            int error = ValidateSaveReport();
            if (error != 0)
            {
                await ShowDialogAsync(error);
                return;
            }

            var val = await ShowDialogAsyncForResult(DialogConstants.ReportTemporarySave);
            if (IDialogClosed.POSITIVE != val)
                return;

            await TemporarySaveReportAndGoBack();
        }

        private async Task TemporarySaveReportAndGoBack()
        {
            ShowIndicator();
            bool res = await DisMgr.SaveTemporary();
            HideIndicator();

            if (!res)
            {
                await ShowDialogAsync(DialogConstants.ReportTemporarySaveError);
                return;
            }

            // After a successful temporary save, both suggestion managers are reset and the report
            // list is reloaded. The page then goes back with the report's id.
            await SgtMgr.Reset();
            await SgtdMgr.Reset();
            await ReportListManager.Instance.Update();

            NavigationParameters param = new NavigationParameters();
            param.Add(ReportListPageViewModel.EditedReportIdKey, DisMgr.CReport.Id);
            param.Add(BackFromKey, nameof(CoreReportCreatePage));

            await GoBackAsync(param);
        }

        private async Task OnSaveClicked()
        {
            if (IsDebugLog) Log.Print();

            // Checks run in a fixed order, and the first failure shows its dialog and stops. The
            // order is: connection, ValidateSaveReport, the number rule, parts status, login,
            // existence of parts, then the save confirmation.
            if (!IsOnline())
            {
                await ShowDialogAsync(DialogConstants.UnableToLink);
                return;
            }

            int error = ValidateSaveReport();
            if (error != 0)
            {
                await ShowDialogAsync(error);
                return;
            }

            // canParseNumber is true when Number does not parse as an int. With CoreProductCd
            // "34", a Number of "12" passes, while "" or "12a" shows ReportSaveErrorSeatNumber.
            // For other codes, Number is not checked here.
            var jpnCheckReportNumber = DisMgr.CReport.CoreProductCd == "34";
            bool canParseNumber = !int.TryParse(DisMgr.CReport.Number, out int _);
            if (jpnCheckReportNumber && canParseNumber)
            {
                await ShowDialogAsync(DialogConstants.ReportSaveErrorSeatNumber);
                return;
            }

            // ValidateCheck returning true is treated as a parts status error.
            if (DisMgr.ValidateCheck())
            {
                await ShowDialogAsync(DialogConstants.ReportSaveErrorPartsStatus);
                return;
            }

            if (!ApplicationManager.Instance.IsLoggedIn)
            {
                // A logged-out user gets a dialog handled in OnDialogClosedAsyncWithPositive. Its
                // positive answer temporarily saves the report and goes to the login page.
                await ShowDialogAsync(DialogConstants.TemporarySaveReportAfterLogout);
                return;
            }

            if (!DisMgr.Status.ExistsParts)
            {
                await ShowDialogAsync(DialogConstants.ReportSaveErrorNoPart);
                return;
            }

            var val = await ShowDialogAsyncForResult(DialogConstants.ReportSave);
            if (IDialogClosed.POSITIVE != val)
                return;

            await SaveReportAndGoBack();
        }

        private async Task SaveReportAndGoBack()
        {
            ShowIndicator();
            // ErrorReportRegistrationOperation is passed as the error callback for the
            // registration request. The user's location setting supplies the last argument.
            bool res = await DisMgr.Save(this, ErrorReportRegistrationOperation, ApplicationManager.Instance.ApplicationUserSettings.CanSendLocationInfo);
            if (IsDebugLog) Log.Print();

            // On failure the busy indicator is hidden before the error dialog is shown.
            if (!res)
            {
                HideIndicator();
                await ShowDialogAsync(DialogConstants.ReportTemporarySaveError);
                return;
            }

            // On success the indicator stays up until the report list is refreshed.
            await ReportListManager.Instance.Update();

            HideIndicator();

            NavigationParameters param = new NavigationParameters();
            param.Add(ReportListPageViewModel.EditedReportIdKey, DisMgr.CReport.Id);
            param.Add(BackFromKey, nameof(CoreReportCreatePage));

            await GoBackAsync(param);
        }

        /// <summary>
        /// This is the error callback handed to DisMgr.Save. It stores the report with
        /// SaveTemporary before showing the server's error text.
        /// </summary>
        public async Task ErrorReportRegistrationOperation(int operationId, string errorCode, string errorMsg)
        {
            if (IsDebugLog) Log.Print();
            await DisMgr.SaveTemporary();
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
        }

        private async Task DeleteReportAndGoBack()
        {
            if (IsDebugLog) Log.Print();

            // Deletion needs only the confirmation. Afterwards the suggestion managers and the
            // report list are refreshed, as after a temporary save.
            var val = await ShowDialogAsyncForResult(DialogConstants.ReportDelete);
            if (IDialogClosed.POSITIVE != val)
                return;

            ShowIndicator();
            await DisMgr.Delete();
            await SgtMgr.Reset();
            await SgtdMgr.Reset();
            await ReportListManager.Instance.Update();
            HideIndicator();

            NavigationParameters param = new NavigationParameters();
            param.Add(ReportListPageViewModel.EditedReportIdKey, DisMgr.CReport.Id);
            param.Add(BackFromKey, nameof(CoreReportCreatePage));

            await GoBackAsync(param);
        }

        private async void OnSuggested(SuggestResult data)
        {
            if (IsDebugLog) Log.Print();
            // This handler is async void so the reactive command can call it; the work is done in
            // CmnSuggested.
            await CmnSuggested(data.Id, data.Key);
        }

        private async Task CmnSuggested(int id, string key)
        {
            if (IsDebugLog) Log.Print();

            // ext is a snapshot of the report's current machine and customer fields. The cases
            // below update the report and ext together, so the extraction calls see the new
            // choice.
            var ext = new SuggestManager.SuggestExtract
            {
                Pin = DisMgr.CReport.Pin,
                ModelCode = DisMgr.CReport.ModelCode,
                ModelName = DisMgr.CReport.ModelName,
                SerialNumber = DisMgr.CReport.SerialNumber,
                CustomerCode = DisMgr.CReport.CustomerCode,
                CustomerName = DisMgr.CReport.CustomerName
            };
            // The direct-button flag bit is cleared, so an id with or without it selects the same
            // case. The InputPinModel case still checks the original id for the flag.
            var tmpId = id & ~CreatePageViewModelBase.PinDirectButtonFlag;
            var isManualEntry = false;

            switch (tmpId)
            {
                case CreatePageViewModelBase.InputPin:
                    // A PIN choice returns here whether or not a machine is found. No extraction
                    // runs, and UpdateSuggestListTrigger is not incremented.
                    var data = await SgtMgr.GetMachineDataByPin(key);
                    if (data != null)
                    {
                        DisMgr.SetParameters(data);
                    }
                    return;
                case CreatePageViewModelBase.InputPinModel:
                    // key sits in the position where the InputModel case passes the serial number.
                    // On a hit, the parameters are applied and the method returns.
                    var data2 = await SgtMgr.GetMachineDataByModel(ext.ModelCode, key);
                    if (data2 != null)
                    {
                        DisMgr.SetParameters(data2);
                        return;
                    }
                    // With no match, isManualEntry becomes true only when the original id carried
                    // the direct-button flag. It is then passed to ExtractCustomer below.
                    isManualEntry = (id & CreatePageViewModelBase.PinDirectButtonFlag)
                        == CreatePageViewModelBase.PinDirectButtonFlag;
                    break;
                case CreatePageViewModelBase.InputModel:
                    // The code and name are taken from key with GetCode and GetName. If no machine
                    // matches them with the current serial number, they are written to the report
                    // and ext as entered.
                    var modelCode = GetCode(key);
                    var modelName = GetName(key);

                    var data3 = await SgtMgr.GetMachineDataByModel(modelCode, ext.SerialNumber);
                    if (data3 != null)
                    {
                        DisMgr.SetParameters(data3);
                        return;
                    }

                    DisMgr.CReport.ModelCode = modelCode;
                    ext.ModelCode = modelCode;

                    DisMgr.CReport.ModelName = modelName;
                    ext.ModelName = modelName;
                    break;
                case CreatePageViewModelBase.InputModelManually:
                    // Manual model entry writes the code and name without any machine lookup.
                    var modelCode2 = GetCode(key);
                    var modelName2 = GetName(key);

                    DisMgr.CReport.ModelCode = modelCode2;
                    ext.ModelCode = modelCode2;

                    DisMgr.CReport.ModelName = modelName2;
                    ext.ModelName = modelName2;
                    break;
                case CreatePageViewModelBase.InputCustomer:
                case CreatePageViewModelBase.InputCustomerManually:
                    // Both customer cases only store the code and name; they do not look up a
                    // machine.
                    var customerCode = GetCode(key);
                    var customerName = GetName(key);

                    DisMgr.CReport.CustomerCode = customerCode;
                    ext.CustomerCode = customerCode;

                    DisMgr.CReport.CustomerName = customerName;
                    ext.CustomerName = customerName;
                    break;
                default:
                    if (IsDebugLog) Log.Print();
                    break;
            }

            if (IsDebugLog) Log.Print();

            // Each extraction is skipped for the field the user just chose. For InputCustomer,
            // model and serial extraction run and customer extraction is skipped. For
            // InputPinModel, model and customer extraction run. For an unknown id, all three run
            // with the unchanged ext.
            if (tmpId != CreatePageViewModelBase.InputModel
                && tmpId != CreatePageViewModelBase.InputModelManually)
            {
                await SgtMgr.ExtractModel(ext);
            }
            if (tmpId != CreatePageViewModelBase.InputPinModel)
            {
                await SgtMgr.ExtractSerialNumber(ext);
            }
            if (tmpId != CreatePageViewModelBase.InputCustomer
                && tmpId != CreatePageViewModelBase.InputCustomerManually)
            {
                await SgtMgr.ExtractCustomer(ext, isManualEntry);
            }

            if (IsDebugLog) Log.Print();

            UpdateSuggestListTrigger.Value += 1;
        }

        private async void OnSuggestedDelivery(SuggestResult data)
        {
            if (IsDebugLog) Log.Print();
            await CmnSuggestedDelivery(data.Id, data.Key);
        }

        private async Task CmnSuggestedDelivery(int id, string key)
        {
            if (IsDebugLog) Log.Print();

            var ext = new SuggestDeliveryInfoManeger.SuggestDeliveryInfoExtract
            {
                OrderNo = DisMgr.CReport.OrderNo,
                PartsNo = DisMgr.CReport.PartsNo
            };
            var tmpId = id & ~CreatePageViewModelBase.PinDirectButtonFlag;

            // SetDeliveryParameters takes the parts number first and the order number second. The
            // key fills only the slot for the chosen field, and the other slot gets null.
            switch (tmpId)
            {
                case CreatePageViewModelBase.InputPartsNumber:
                    DisMgr.SetDeliveryParameters(key, null);
                    break;
                case CreatePageViewModelBase.InputOrderNumber:
                    DisMgr.SetDeliveryParameters(null, key);
                    break;
                default:
                    if (IsDebugLog) Log.Print();
                    break;
            }

            if (IsDebugLog) Log.Print();

            // Only the chosen field's list is extracted. For an unknown id neither extraction
            // runs, but the trigger is still incremented.
            if (tmpId == CreatePageViewModelBase.InputPartsNumber)
            {
                await SgtdMgr.ExtractPartsNumber(ext);
            }
            if (tmpId == CreatePageViewModelBase.InputOrderNumber)
            {
                await SgtdMgr.ExtractOrderNumber(ext);
            }

            if (IsDebugLog) Log.Print();

            UpdateSuggestListTrigger2.Value += 1;
        }

        private void SetFactoryNoReportData(ResponseModelCommonReportSearch data)
        {
            // A search result overwrites the report's order, machine, core, parts and original
            // report number fields.
            DisMgr.CReport.OrderNo = data.OrderNo;
            DisMgr.CReport.FactoryManageNo = data.FactoryManageNo;

            DisMgr.CReport.Pin = data.PinVin;
            DisMgr.CReport.ModelCode = data.Model;
            DisMgr.CReport.ModelName = data.ModelName;
            DisMgr.CReport.SerialNumber = data.SerialNumber;
            // A missing operating time becomes -1. ValidateSaveReport then rejects it with
            // ReportOperatingTimeError until the user sets a value.
            DisMgr.CReport.OperatingTime = (int)(data.OperatingTime != null ? data.OperatingTime : -1);

            DisMgr.CReport.ReceiveCoreProductCode = data.CoreCode;
            if (!string.IsNullOrEmpty(data.CoreCode))
            {
                // UpdateCoreData runs before the name lookup below. That lookup takes the first
                // entry in DisMgr.ReceiveCoreType whose CoreCode equals data.CoreCode, and yields
                // null when none matches. An empty core code gives an empty name.
                DisMgr.UpdateCoreData(data.CoreCode);
            }

            DisMgr.CReport.ReceiveCoreProductName = string.IsNullOrEmpty(data.CoreCode)
                ? string.Empty
                : DisMgr.ReceiveCoreType.Where(x => string.Equals(x.CoreCode, data.CoreCode))
                    .Select(x => x.CoreName)
                        .FirstOrDefault();

            // CoreType is reset to -1 on every fill.
            DisMgr.CReport.CoreType = -1;

            DisMgr.CReport.PartsNo = data.PartsNo;
            DisMgr.CReport.PartsSerialNumber = data.PartsSerialNo;
            // A null Number becomes an empty string. That string then fails the int check in
            // OnSaveClicked when CoreProductCd is "34".
            DisMgr.CReport.Number = data.Number == null ? string.Empty : data.Number.ToString();

            DisMgr.CReport.AcceptedPartsNo = data.AcceptedPartsNo;

            DisMgr.CReport.OriginalReportNo = data.ReportNo;

            // DisassemblyLocation changes only when ReturnRemanCenter is not empty. It then holds
            // the center's position in RemanType.
            if (!string.IsNullOrEmpty(data.ReturnRemanCenter))
            {
                DisMgr.CReport.DisassemblyLocation = RemanType.IndexOf(data.ReturnRemanCenter);
            }
        }

        /// <summary>
        /// バリデーションチェックを行う
        /// </summary>
        /// <returns>Error Code</returns>
        private int ValidateSaveReport()
        {
            // Returns the dialog id of the first failing check, or 0 when all checks pass.
            var report = DisMgr.CReport;

            // a and b together require either a PIN or both a model code and a serial number. PIN
            // "", model "X", serial "" makes a and b both true and returns the PIN/model/serial
            // error. A PIN alone passes.
            var a = string.IsNullOrEmpty(report.Pin);
            var b = string.IsNullOrEmpty(report.ModelCode) || string.IsNullOrEmpty(report.SerialNumber);
            var c = report.OperatingTime < 0;

            if (a && b)
            {
                return DialogConstants.ReportPinModelSerialError;
            }
            if (c)
            {
                return DialogConstants.ReportOperatingTimeError;
            }
            if (string.IsNullOrEmpty(report.CoreProductCd))
            {
                return DialogConstants.ReportInspectionCoreType;
            }
            if (0 >= DisMgr.CPartsList.Count())
            {
                return DialogConstants.ReportSaveErrorNoParts;
            }
            if (string.IsNullOrEmpty(report.PartsNo))
            {
                return DialogConstants.ReportPartsNumberNull;
            }
            // The order number is required only when CountryCode equals StaticData.Country.JPN.
            if (CountryCode.Equals(StaticData.Country.JPN) && string.IsNullOrEmpty(report.OrderNo))
            {
                return DialogConstants.ReportSaveErrorOrderNumber;
            }

            return 0;
        }

        private async Task TrySearchReportId(string reportId, string key, string factoryNo,
            string type = null)
        {
            // The indicator covers the whole request. On success, the handler attached to
            // OnDataLoadedAsync fills the report.
            ShowIndicator();
            var op = new CommonReportSearchOperation(
                new CommonReportSearchOperation.Args.Builder()
                    .SetReportId(reportId)
                    .SetReportType(type)
                    .SetFactoryManageNo(factoryNo)
                    .Build(),
                key
            );

            op.OnDataLoadedAsync += OnDataLoadedReportSearchOperationAsync;
            var mgr = RestManager.GetInstance();
            mgr.SetOperation(op);
            // The error handler is attached just before StartAsync and removed after it returns.
            // It therefore receives errors only for this search and is not added again on the next
            // one.
            mgr.OnErrored += ReportSearchErrorOperation;
            await mgr.StartAsync();
            mgr.OnErrored -= ReportSearchErrorOperation;
            HideIndicator();
        }

        public async Task ReportSearchErrorOperation(int operationId, string errorCode, string errorMsg)
        {
            // Messages containing "E26" are replaced with a fixed localized message. All other
            // messages are shown as received.
            if (errorMsg.Contains("E26"))
            {
                await ShowDialogAsync(AppResources.Common_DialogTitle_Error, AppResources.Common_DialogMsg_Error_AcceptedDisassembly);
                return;
            }
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
        }

        /// <summary>
        /// Both searches land here. key is not used, so receive-report and factory-number results
        /// fill the report the same way.
        /// </summary>
        private async Task OnDataLoadedReportSearchOperationAsync(ResponseModelCommonReportSearch value, string key)
        {
            SetFactoryNoReportData(value);
        }
    }
}
