/*
 * Runs the receive report registration screen: it holds display flags and bindable commands, and
 * the constructor wires each command to a private handler and registers it in CompositDisposable.
 * All report data lives in the shared ReceiveInspectionManager instance (RcvMgr). Forward
 * navigation starts an inspection on it, return navigation feeds the values handed back by other
 * pages into it, and Destroy resets it. Save, temporary save and delete each confirm with the
 * user, persist through RcvMgr, reset it, refresh ReportListManager and then go back. Suggestion
 * picks use bit flags to decide which lookups run, then bump trigger counters so the view rebuilds
 * its suggestion lists.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Globalization;
using System.Windows.Input;

using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;

using PCLStorage;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Xamarin.Forms;

using GarteLix.Network;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using SoltaRen.Utils;

namespace SoltaRen.ViewModels
{
    /// <summary>Receive report registration screen.</summary>
    public class ReceiveReportCreatePageViewModel : CreatePageViewModelBase
    {
        /// <summary>Button type.</summary>
        public enum ButtonId
        {
            /// <summary>QR button.</summary>
            QR,
            /// <summary>ID button.</summary>
            ID,
            /// <summary>Abnormality button (display product).</summary>
            Abnormal,
            /// <summary>Button without abnormality (display product).</summary>
            NoAbnormal
        };

        #region Dialog and suggestion ids
        /// <summary>
        /// ValidateSaveReport returns this value when every check passes; Save treats any
        /// CheckRegistrable result greater than it as a dialog id to show.
        /// </summary>
        private const int DialogIdNone = 0;
        /// <summary>
        /// Compared with the value returned by ShowDialogAsyncForResult; any other result counts as
        /// a refusal, so the confirmed action is skipped.
        /// </summary>
        private const int DialogResultYes = 1;
        /// <summary>
        /// OnReadIDClicked compares the entry dialog's Selected value with this and drops the typed
        /// text when they match.
        /// </summary>
        private const int EntryDialogNo = 0;
        /// <summary>
        /// These ids go to ShowDialogAsync or ShowDialogAsyncForResult. Only
        /// DialogIdLoginRecoveryData and DialogIdBackConfirm get follow-up handling in
        /// OnDialogClosedAsyncWithPositive.
        /// </summary>
        private const int DialogIdLoginRecoveryData = 4104;
        private const int DialogIdLoginAuthError = 4105;
        private const int DialogIdDeleteConfirm = 16385;
        private const int DialogIdRegisterConfirm = 16386;
        private const int DialogIdTemporarySaveConfirm = 16388;
        private const int DialogIdDbErrorSave = 16389;
        private const int DialogIdBackConfirm = 16392;
        /// <summary>
        /// The ids from here to DialogIdEmptyFactory are the results of the save validation in
        /// ValidateSaveReport and Save. Each one names the first check that failed.
        /// </summary>
        private const int DialogIdEmptyMachineInfo = 16641;
        private const int DialogIdInvalidOperatingTime = 16644;
        private const int DialogIdEmptyPartsList = 16645;
        private const int DialogIdNotSelectMainParts = 16646;
        private const int DialogIdEmptyOrderNo = 16647;
        private const int DialogIdInvalidReportNo = 16657;
        private const int DialogIdEmptyPartsNo = 16658;
        private const int DialogIdEmptyFactory = 16659;
        /// <summary>
        /// Shown by the image flipper's Delete action; the photo is removed only when the answer
        /// equals DialogResultYes.
        /// </summary>
        private const int DialogIdDeletePhotoConfirm = 32769;

        /// <summary>
        /// Single-bit flags carried in SuggestResult.Id. SuggestIsManualEntry can be OR-ed onto a
        /// field flag and is stripped with "&amp; ~SuggestIsManualEntry" before the switch.
        /// Example: 0x0208 becomes 0x0008 (SuggestModelCode) with manual entry set.
        /// </summary>
        private const int SuggestPin = 0x0001;
        private const int SuggestSerialNumber = 0x0002;
        private const int SuggestModelName = 0x0004;
        private const int SuggestModelCode = 0x0008;
        private const int SuggestCustomerCode = 0x0010;
        private const int SuggestCustomerName = 0x0020;
        /// <summary>
        /// CmnSuggestedDelivery switches on these two delivery flags after stripping
        /// SuggestIsManualEntry. CmnSuggested never sees them.
        /// </summary>
        private const int SuggestDeliveryModeIdentified = 0x0080;
        private const int SuggestOrderModeIdentified = 0x0100;
        private const int SuggestIsManualEntry = 0x0200;
        #endregion

        /// <summary>QR button.</summary>
        public ButtonId IdQR { get; } = ButtonId.QR;
        /// <summary>ID button.</summary>
        public ButtonId IdID { get; } = ButtonId.ID;
        /// <summary>Abnormality button (display product).</summary>
        public ButtonId IdAbnormal { get; } = ButtonId.Abnormal;
        /// <summary>Button without abnormality (display product).</summary>
        public ButtonId IdNoAbnormal { get; } = ButtonId.NoAbnormal;

        /// <summary>
        /// An expression-bodied getter, so every read builds a new DelegateCommand. Clicks go to
        /// OnMainParts, which passes the "entire" category; OnMainPartsCommand2 passes "parts".
        /// </summary>
        public ICommand OnMainPartsCommand => new DelegateCommand<object>(OnMainParts);
        public ICommand OnMainPartsCommand2 => new DelegateCommand<object>(OnMainParts2);

        /// <summary>
        /// Starts as true. SetProperty raises a change notification only when the new value
        /// differs.
        /// </summary>
        private bool _checked = true;
        public bool Checked
        {
            get { return _checked; }
            set { SetProperty(ref _checked, value); }
        }

        /// <summary>Inspection report registration information.</summary>
        public ReceiveInspectionManager RcvMgr { get; } = ReceiveInspectionManager.Instance;
        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        #region Display/non-display related

        /// <summary>Enlarged image display flag.</summary>
        private bool _isPhotoListVisible;

        /// <summary>Core code of the magnified image.</summary>
        private string _popupImageCoreCode;

        /// <summary>Check group code of the magnified image.</summary>
        private string _popupImageCheckGroupCode;

        /// <summary>Image being displayed.</summary>
        private CommonInspectionPhoto _currentPhoto;

        /// <summary>A flag to display the receipt.</summary>
        private bool _isShowReceive;

        /// <summary>Manual delivery display flag.</summary>
        private bool _isShowManualReceive;

        /// <summary>Enlarged image display flag.</summary>
        public bool IsPhotoListVisible
        {
            // OnBackButtonPressed checks this first: while the enlarged photo list is open, Back
            // only closes it.
            get { return _isPhotoListVisible; }
            set { SetProperty(ref _isPhotoListVisible, value); }
        }
        /// <summary>Core code of the magnified image.</summary>
        public string PopupImageCoreCode
        {
            get { return _popupImageCoreCode; }
            set { SetProperty(ref _popupImageCoreCode, value); }
        }
        /// <summary>Check group code of magnified image.</summary>
        public string PopupImageCheckGroupCode
        {
            get { return _popupImageCheckGroupCode; }
            set { SetProperty(ref _popupImageCheckGroupCode, value); }
        }
        /// <summary>Image being displayed.</summary>
        public CommonInspectionPhoto CurrentPhoto
        {
            get { return _currentPhoto; }
            set
            {
                // The Edit action in CmdImageFlipper reads the path, check group name and rotation
                // from this photo, not from the flipper's result.
                SetProperty(ref _currentPhoto, value);
            }
        }

        /// <summary>A flag for displaying the receipt.</summary>
        public bool IsShowReceive
        {
            // OnNavigatedToNew sets these two flags as a pair from the report's inspection
            // category.
            get { return _isShowReceive; }
            set { SetProperty(ref _isShowReceive, value); }
        }

        /// <summary>A flag for displaying the manual delivery.</summary>
        public bool IsShowManualReceive
        {
            get { return _isShowManualReceive; }
            set { SetProperty(ref _isShowManualReceive, value); }
        }

        /// <summary>Inspection report number.</summary>
        private string _reportNo = string.Empty;

        /// <summary>Inspection report number.</summary>
        public string ReportNo
        {
            // TrySearchReportId stores the typed ID here before searching.
            // OnDataLoadedReportSearchOperationAsync then passes it to RcvMgr as the original
            // report number when it is not empty.
            get { return _reportNo; }
            set { SetProperty(ref _reportNo, value); }
        }

        /// <summary>Country code.</summary>
        private string _countryCode;

        /// <summary>Country code.</summary>
        public string CountryCode
        {
            // Loaded from user settings in the constructor. ValidateSaveReport calls
            // CountryCode.Equals, so the value has to be non-null by the time a save runs.
            get { return _countryCode; }
            set { SetProperty(ref _countryCode, value); }
        }

        /// <summary>Inspection report registration information 'is displayed' flag.</summary>
        public ReactiveProperty<bool> IsShowReportInfo { get; set; } = new ReactiveProperty<bool>();
        #endregion
        #region Interface related
        /// <summary>Button command.</summary>
        public AsyncReactiveCommand<object> OnClickedButtonCommandAsync { get; } = new AsyncReactiveCommand<object>();

        /// <summary>Click command.</summary>
        public AsyncReactiveCommand<object> ClickCommandAsync { get; } = new AsyncReactiveCommand<object>();

        /// <summary>Save command.</summary>
        public AsyncReactiveCommand SaveCommandAsync { get; } = new AsyncReactiveCommand();

        /// <summary>Temporary save command.</summary>
        public AsyncReactiveCommand TemporarySaveCommandAsync { get; } = new AsyncReactiveCommand();

        /// <summary>Delete command.</summary>
        public AsyncReactiveCommand DeleteCommandAsync { get; } = new AsyncReactiveCommand();

        /// <summary>Photo list.</summary>
        public ReactiveCollection<CommonInspectionPhoto> Photos { get; } = new ReactiveCollection<CommonInspectionPhoto>();

        /// <summary>Image flipper command.</summary>
        public AsyncReactiveCommand<object> ImageFlipperCommandAsync { get; } = new AsyncReactiveCommand<object>();

        /// <summary>Capture command for the entire photo.</summary>
        public AsyncReactiveCommand OnCaptureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        /// <summary>Capture command for the parts photo.</summary>
        public AsyncReactiveCommand OnCaptureClickedCommndAsync2 { get; } = new AsyncReactiveCommand();

        /// <summary>QR code scan command.</summary>
        public AsyncReactiveCommand OnQRCaptureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        /// <summary>Suggested Value Selection Command.</summary>
        public ReactiveCommand<SuggestResult> OnSuggestedCommand { get; } = new ReactiveCommand<SuggestResult>();

        /// <summary>Proposal Delivery Selection Command.</summary>
        public ReactiveCommand<SuggestResult> OnSuggestedDeliveryCommand { get; } = new ReactiveCommand<SuggestResult>();

        /// <summary>Proposal list update trigger.</summary>
        public ReactiveProperty<int> UpdateSuggestListTrigger { get; } = new ReactiveProperty<int>();

        /// <summary>Proposal list delivery update trigger.</summary>
        public ReactiveProperty<int> UpdateSuggestListTrigger2 { get; } = new ReactiveProperty<int>();

        /// <summary>Display invalidation trigger (ScrollView).</summary>
        public ReactiveProperty<int> DisplayInvalidator { get; } = new ReactiveProperty<int>();

        /// <summary>Display invalidation trigger (StackLayout).</summary>
        public ReactiveProperty<int> DisplayInvalidator2 { get; } = new ReactiveProperty<int>();

        /// <summary>QR code scan message key.</summary>
        public const string FromCaptureCategoryKey = "KeyFromCaptureCategory";

        /// <summary>Key of the selected index.</summary>
        public const string SelectedIndexKey = "KeySelectedIndex";

        /// <summary>Key of the report search data.</summary>
        public const string ReportSearchDataKey = "keyReportSearchData";

        /// <summary>Key of the message that is identified as a parts inventory management number.</summary>
        public const string FactoryNoSearchDataKey = "keyFactoryNoSearchData";

        /// <summary>
        /// Navigation parameter key read by OnNavigatedToBackAsync, which passes its value to
        /// RcvMgr.SetOriginalReportNo.
        /// </summary>
        public const string OriginalReportNoKey = "keyOriginalReportNo";

        ///<summary>Report information QR code reading screen screen key</summary>
        public const string QRReportKey = "ReportID";
        #endregion

        /// <summary>Constructor.</summary>
        /// <param name="navigationService">Navigation service.</param>
        /// <param name="pageDialogService">Navigation display service.</param>
        /// <param name="dependencyService">DI container resolver.</param>
        public ReceiveReportCreatePageViewModel(INavigationService navigationService
            , IPageDialogService pageDialogService
            , IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            // User information and application setting information are read from storage.
            ApplicationManager.Instance.LoadUserSettings();
            // Settings have to be loaded before the next line reads CountryCode from
            // ApplicationUserSettings.
            ApplicationManager.Instance.LoadProperties();
            CountryCode = ApplicationManager.Instance.ApplicationUserSettings.CountryCode;

            //Release everything under this at destroy
            // Display invalidation trigger (ScrollView)
            CompositDisposable.Add(DisplayInvalidator);
            // Display invalidation trigger (StackLayout)
            CompositDisposable.Add(DisplayInvalidator2);

            // Save command.
            SaveCommandAsync.Subscribe(async _ => await Save());
            // Each command is added to CompositDisposable right after it is subscribed, so its
            // subscription ends when the view model is destroyed.
            CompositDisposable.Add(SaveCommandAsync);

            // Temporary save command.
            TemporarySaveCommandAsync.Subscribe(async _ => await SaveTemporary());
            CompositDisposable.Add(TemporarySaveCommandAsync);

            // Delete command.
            DeleteCommandAsync.Subscribe(async _ => await Delete());
            CompositDisposable.Add(DeleteCommandAsync);

            // Firing of the button command.
            OnClickedButtonCommandAsync.Subscribe(async x => await OnClicked(x));
            CompositDisposable.Add(OnClickedButtonCommandAsync);

            // Firing of the listview command.
            ClickCommandAsync.Subscribe(async x => await CmdClicked(x));
            CompositDisposable.Add(ClickCommandAsync);

            // Firing of the image flipper command.
            ImageFlipperCommandAsync.Subscribe(async x => await CmdImageFlipper(x));
            CompositDisposable.Add(ImageFlipperCommandAsync);

            // Firing of the [Entire] capture command.
            OnCaptureClickedCommndAsync.Subscribe(async _ => await OnCaptureCliicked());
            CompositDisposable.Add(OnCaptureClickedCommndAsync);

            // [Parts] Firing of the capture command.
            OnCaptureClickedCommndAsync2.Subscribe(async _ => await OnCaptureCliicked2());
            CompositDisposable.Add(OnCaptureClickedCommndAsync2);
            
            // QR code scan command firing.
            OnQRCaptureClickedCommndAsync.Subscribe(async _ => await OnQRCaptureCliicked());
            CompositDisposable.Add(OnQRCaptureClickedCommndAsync);

            // Firing of recommended value selection command.
            OnSuggestedCommand.Subscribe(x => OnSuggested(x));
            // OnSuggested is async void, so the suggestion lookup keeps running after this
            // synchronous subscription callback returns.
            CompositDisposable.Add(OnSuggestedCommand);

            // Recommended Deliverables Selection Command Firing.
            OnSuggestedDeliveryCommand.Subscribe(x => OnSuggestedDelivery(x));
            CompositDisposable.Add(OnSuggestedDeliveryCommand);
        }

        /// <summary>Called when navigation "To" is started.</summary>
        /// <param name="parameters">Navigation parameters.</param>
        protected override async void OnNavigatingToNew(NavigationParameters parameters)
        {
            // The base handler runs first. Then RcvMgr is bound to this view model for the new
            // inspection; Destroy undoes this with ResetInspection.
            base.OnNavigatingToNew(parameters);

            RcvMgr.StartInspection(this);
        }

        protected override async Task OnNavigatedToNewAsync(NavigationParameters parameters)
        {
            // With no navigation parameters the screen closes right away; otherwise RcvMgr
            // refreshes its status for the open report.
            if (parameters == null)
            {
                await GoBackAsync();
            }
            else
            {
                RcvMgr.UpdateStatus();
            }
        }

        protected override void OnNavigatedToNew(NavigationParameters parameters)
        {
            // "CSR3" shows the receipt section and "CSR4" the manual delivery section. Any other
            // category leaves both flags at their current values, which are false on a fresh view
            // model.
            string categrory = RcvMgr.Report.InspectionCategory;
            switch (categrory) 
            {
                case "CSR3":
                    IsShowReceive = true;
                    IsShowManualReceive = false;
                    break;
                case "CSR4":
                    IsShowReceive = false;
                    IsShowManualReceive = true;
                    break;
                default:
                    break;
            }
            // Only the change of these counters matters: incrementing them makes the view re-lay
            // out the ScrollView and the StackLayout after the flags change.
            DisplayInvalidator.Value++;
            DisplayInvalidator2.Value++;
        }

        protected override async Task OnNavigatedToBackAsync(NavigationParameters parameters)
        {
            // Each returned key is applied on its own, in this order: report data, factory number,
            // selected item, original report number. ReloadReportInfo then runs once for whatever
            // arrived.
            if ( parameters.TryGetValue(ReportSearchDataKey, out ResponseModelCommonReportSearch result) ) 
            {
                //Read report data
                RcvMgr.SetReportParmeters(result);
                IsShowReportInfo.Value = true;
            }

            if ( parameters.TryGetValue(FactoryNoSearchDataKey, out String data) ) 
            {
                // Parts inventory management number.
                RcvMgr.SetFactoryNoParameters(data);
            }

            // The selected index is applied only when the capture category also came back, since
            // SetCurrentTo needs both values.
            bool indexResult = parameters.TryGetValue(SelectedIndexKey, out int index);
            bool fromResult = parameters.TryGetValue(FromCaptureCategoryKey, out string recv);
            if ( indexResult && fromResult ) 
            {
                RcvMgr.SetCurrentTo(index, recv);
            }

            if ( parameters.TryGetValue(OriginalReportNoKey, out string originalReportNo) )
            {
                RcvMgr.SetOriginalReportNo(originalReportNo);
            }

            // Reload report information.
            await RcvMgr.ReloadReportInfo(this);

            // Display invalidation trigger (ScrollView).
            DisplayInvalidator.Value++;
            // Display invalidation trigger (StackLayout)
            DisplayInvalidator2.Value++;
        }

        public override void Destroy()
        {
            // ResetInspection pairs with the StartInspection call in OnNavigatingToNew so the
            // singleton manager does not keep this screen's inspection.
            base.Destroy();
            RcvMgr.ResetInspection();
        }

        /// <summary>back button event.</summary>
        /// <returns>true: Go back.</returns>
        public override bool OnBackButtonPressed()
        {
            // Returning false keeps the page. The checks run in order: base veto, closing the
            // photo list, confirming unsaved edits. Only when all pass is RcvMgr reset and Back
            // allowed.
            if (!base.OnBackButtonPressed())
            {
                return false;
            }

            if (IsPhotoListVisible)
            {
                IsPhotoListVisible = false;
                return false;
            }

            if (RcvMgr.IsReportEdited())
            {
                // The dialog is not awaited and Back is cancelled here. If the user confirms,
                // OnDialogClosedAsyncWithPositive navigates back with GoBackAsync.
                ShowDialogAsync(DialogIdBackConfirm);
                return false;
            }

            RcvMgr.Reset();
            return true;
        }

        /// <summary>Dialog event when the Yes button is tapped</summary>
        protected override async Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            // Only these two dialog ids act on a positive answer; a Yes on any other dialog does
            // nothing here.
            switch (dialogId)
            {
                case DialogIdLoginRecoveryData:
                    // Save registration/editing information temporarily and return to the login screen.
                    await TemporarySaveReportAndGoLoginPage();
                    break;
                case DialogIdBackConfirm:
                    await GoBackAsync();
                    break;
            }
        }

        /// <summary>Save registration/editing information temporarily and return to the login screen.</summary>
        private async Task TemporarySaveReportAndGoLoginPage()
        {
            ShowIndicator();

            // Temporarily save data in storage (database).
            if (!await RcvMgr.SaveTemporary())
            {
                // On a database error the method stops after the dialog, without resetting RcvMgr
                // or logging out, so the entered data stays in memory.
                await ShowDialogAsync(DialogIdDbErrorSave);
                return;
            }

            // The manager is reset before the report list is refreshed, so the list reflects the
            // draft that was just stored and the next screen starts empty.
            RcvMgr.Reset();
            await ReportListManager.Instance.Update();

            HideIndicator();
            // Logout comes before navigation. The leading slash makes "/LoginPage" an absolute
            // Prism navigation, which replaces the navigation stack.
            ApplicationManager.Instance.Logout();
            await NavigateAsync("/LoginPage");
        }

        /// <summary>Button click event.</summary>
        /// <param name="id">Button type.</param>
        private async Task OnClicked(object id)
        {
            // Any argument that is not a ButtonId is ignored.
            if (id is ButtonId)
            {
                switch ((ButtonId)id)
                {
                    case ButtonId.QR:
                        await OnReadQRClicked();
                        break;
                    case ButtonId.ID:
                        await OnReadIDClicked();
                        break;
                    case ButtonId.Abnormal:
                        await OnAbnormalClicked();
                        break;
                    case ButtonId.NoAbnormal:
                        await OnNoAbnormalClicked();
                        break;
                }
            }
        }

        /// <summary>Abnormality (display product) button click event.</summary>
        private async Task OnAbnormalClicked()
        {
            // true records "abnormal" for the display product; OnNoAbnormalClicked passes false.
            RcvMgr.SetButton(true);
        }

        /// <summary>No abnormalities (display product) button click event.</summary>
        private async Task OnNoAbnormalClicked()
        {
            RcvMgr.SetButton(false);
        }

        /// <summary>QR code reading button click event.</summary>
        private async Task OnReadQRClicked()
        {
            // The "QRIndex" value tells the scan page which kind of code it reads;
            // OnQRCaptureCliicked opens the same page with "FactoryManegeNo" instead.
            NavigationParameters parameter = new NavigationParameters();
            parameter.Add(
                "QRIndex",
                QRReportKey
                );
            await NavigateAsync("SearchReportQRCodePage", parameter);
        }

        /// <summary>Manual ID input click event.</summary>
        private async Task OnReadIDClicked()
        {
            var result = await GetDependencyService()
                .Get<IEntryAlertService>()
                .Show(AppResources.Common_EnterReportID, AppResources.Common_Ok, AppResources.Common_Cancel, "");
            // The typed ID is used only when the dialog was not dismissed; an empty confirmed
            // entry still goes to the search.
            if (result.Selected == EntryDialogNo)
                return;

            // The returned task is not awaited, so this handler finishes before the search and its
            // indicator complete.
            TrySearchReportId(result.Text);
        }

        /// <summary>QR code scan button click event.</summary>
        private async Task OnQRCaptureCliicked()
        {
            NavigationParameters parameter = new NavigationParameters();
            parameter.Add("QRIndex", "FactoryManegeNo");
            await NavigateAsync("SearchReportQRCodePage", parameter);
        }

        /// <summary>Retrieve report information from report number.</summary>
        /// <param name="reportId">Report number.</param>
        private async Task TrySearchReportId(string reportId)
        {
            ShowIndicator();

            // The ID is stored before the request so the data-loaded handler can read it as the
            // original report number.
            ReportNo = reportId;

            var op = new CommonReportSearchOperation(
                new CommonReportSearchOperation.Args.Builder()
                    .SetReportId(reportId)
                    .Build(),
                QRReportKey);

            // On success the operation raises OnDataLoadedAsync, which fills RcvMgr from the
            // response.
            op.OnDataLoadedAsync += OnDataLoadedReportSearchOperationAsync;

            var mgr = RestManager.GetInstance();
            mgr.SetOperation(op);
            // The error handler is attached only for this StartAsync call and detached afterwards,
            // so later operations on the shared RestManager instance do not reach it.
            mgr.OnErrored += ReportSearchErrorOperation;
            await mgr.StartAsync();
            mgr.OnErrored -= ReportSearchErrorOperation;

            HideIndicator();
        }

        public async Task ReportSearchErrorOperation(int operationId, string errorCode, string errorMsg)
        {
            // A message containing "E26" is replaced with the localized "already received" text;
            // any other error message is shown as the server sent it.
            if(errorMsg.Contains("E26"))
            {
                // Because the report has already been received, it cannot be received due to an error.
                await ShowDialogAsync(AppResources.Common_DialogTitle_Error, AppResources.Common_DialogMsg_Error_AcceptedReceive);
            }
            else
            {
                await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
            }
        }


        /// <summary>Retrieve report information data acquisition event.</summary>
        /// <param name="value">Acquired data.</param>
        private async Task OnDataLoadedReportSearchOperationAsync(ResponseModelCommonReportSearch value, string key)
        {
            // The report fields are applied before the original number is recorded, and the info
            // panel is shown only after both steps.
            RcvMgr.SetReportParmeters(value);
            if(!string.IsNullOrEmpty(ReportNo))
            {
                RcvMgr.SetOriginalReportNo(ReportNo);
            }
            IsShowReportInfo.Value = true;
        }

        /// <summary>ListView click command.</summary>
        /// <param name="obj">Mode and tapped item.</param>
        public async Task CmdClicked(object obj)
        {
            // Commands that do not carry an ExpandableListView.Result are ignored.
            if (!(obj is ExpandableListView.Result result))
            {
                return;
            }
            var mode = result.Mode;
            var item = result.Item;
            switch (mode)
            {
                case ExpandableListView.Mode.Photo:
                    await AddPhoto(item);
                    break;
                // Opens the photo editor for the tapped item, identified by its core code and
                // check group code.
                case ExpandableListView.Mode.PopupPicture:
                    var parameter = new NavigationParameters
                    {
                        { "CoreProductCd", item.CoreCode },
                        { "CheckProductCd", item.CheckGroupCode }
                    };
                    await NavigateAsync("ReceivePhotosEditPage", parameter);
                    break;
                default:
                    break;
            }
        }

        /// <summary>Taking a picture of a camera and adding the acquired image data to the report information.</summary>
        /// <param name="item">Item being operated on (to get the check group code associated with the image data).</param>
        private async Task AddPhoto(CommonInspectionHeader item)
        {
            // Without camera permission nothing changes and no controls are disabled.
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted())
            {
                return;
            }

            // Controls stay disabled for the whole capture-and-save sequence and are re-enabled on
            // both the failure and the success path.
            IsAnyControlEnabled = false;

            // The file name comes from the current time formatted with the invariant culture, so
            // it does not depend on the device locale.
            string fileName = DateTime.Now.ToString(AppConstants.StrFormatPartsFileName, CultureInfo.InvariantCulture);

            // On Android the indicator is shown before the camera opens; on every platform it is
            // shown again once capture returns.
            if (Device.RuntimePlatform == Device.Android)
            {
                ShowIndicator();
            }

            string path;
            // captured may be null; a using block accepts null, and ExecSave then returns null.
            using (var captured = await ExecCapture(fileName))
            {
                ShowIndicator();
                path = await ExecSave(fileName, captured);
            }
            // A null or empty path means there was no camera or no image was returned: the
            // controls are restored and nothing is added.
            if (string.IsNullOrEmpty(path))
            {
                IsAnyControlEnabled = true;
                HideIndicator();
                return;
            }
            // The thumbnail path is built from the saved path through a format string, and the
            // thumbnail is written before the photo is registered, so both paths exist when
            // AddPhoto stores them.
            var thumbpath = string.Format(AppConstants.StrFormatPartsThumbnail, path);
            await GetDependencyService().Get<IImageHelper>().CreateThumbnail(path, thumbpath);
            // The photo is tied to the item's core code and check group, with their names, through
            // RcvMgr.
            RcvMgr.AddPhoto(item.CoreCode, item.CoreName, item.CheckGroupCode, item.CheckGroupName, path, thumbpath);

            IsAnyControlEnabled = true;
            HideIndicator();
        }

        /// <summary>Camera shooting execution.</summary>
        /// <param name="fileName">File name of the image to be saved.</param>
        /// <returns>Captured data.</returns>
        private async Task<MediaFile> ExecCapture(string fileName)
        {
            // With no camera, or no photo support, this returns null, which ExecSave turns into a
            // null path.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported)
            {
                return null;
            }

            // The full-size photo is also saved to the device album under the given name.
            return await CrossMedia.Current.TakePhotoAsync(
                new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Full,
                    SaveToAlbum = true,
                    Name = fileName,
                    Directory = "GarteLix"
                }
            );
        }

        /// <summary>save the image.</summary>
        /// <param name="fileName">File name of the image to be saved.</param>
        /// <param name="captured">Captured data.</param>
        /// <returns>File path.</returns>
        private async Task<string> ExecSave(string fileName, MediaFile captured)
        {
            if (captured == null)
            {
                return null;
            }

            var ds = GetDependencyService();
            IFolder root = null;

            // iOS resolves the app storage path from IApplicationUtil; other platforms use
            // PCLStorage's local storage root.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var dir = ds.Get<IApplicationUtil>().GetStoragePath("");
                root = await FileSystem.Current.GetFolderFromPathAsync(dir);
            }
            else
            {
                root = FileSystem.Current.LocalStorage;
            }

            // The parts photo subfolder is created on first use and opened afterwards.
            IFolder folder = await root.CreateFolderAsync(AppConstants.PartsPhotoDirectoryName
                    , CreationCollisionOption.OpenIfExists);

            // FailIfExists means an existing file with this name makes creation fail instead of
            // being overwritten; the time-based name keeps names apart.
            var target = await folder.CreateFileAsync(fileName, CreationCollisionOption.FailIfExists);
            using (var original = captured.GetStream())
            {
                using (var stream = await target.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
                {
                    // The captured stream is copied into the app's own file, so the stored path
                    // does not depend on the plugin's copy.
                    await original.CopyToAsync(stream);
                }
            }

            // The resize runs on the copied file, so the returned path points to the resized
            // image.
            await ds.Get<IImageHelper>().ResizeImage(target.Path);

            return target.Path;
        }

        /// <summary>Image flipper processing.</summary>
        /// <param name="obj">Mode and tapped item.</param>
        private async Task CmdImageFlipper(object obj)
        {
            // Any command argument that is not an InspectionImageFlipper.Result is ignored.
            var res = obj as InspectionImageFlipper.Result;
            if (res == null)
            {
                return;
            }
            switch (res.Clicked)
            {
                case InspectionImageFlipper.Click.Rotate:
                    res.Photo.RotateImageLeft();
                    // The flag is flipped instead of set, so every rotation changes the value and
                    // raises a notification for the rotated photo.
                    RcvMgr.NotifyDataSetChanged.Value = !RcvMgr.NotifyDataSetChanged.Value;
                    break;
                case InspectionImageFlipper.Click.Edit:
                    var parameter = new NavigationParameters
                    {
                        { "KeyImagePath", CurrentPhoto.Path },
                        { "KeyTitle", CurrentPhoto.CheckGroupName },
                        { "KeyDegree", CurrentPhoto.RotateDegrees }
                    };
                    await NavigateAsync("PictureEditPage", parameter);
                    break;
                case InspectionImageFlipper.Click.Delete:
                    // The photo is removed only when the confirmation returns DialogResultYes.
                    if (await ShowDialogAsyncForResult(DialogIdDeletePhotoConfirm) == DialogResultYes)
                    {
                        RcvMgr.DeletePhoto(res.Photo);
                    }
                    break;
                default:
                    break;
            }
        }

        /// <summary>Temporary save.</summary>
        private async Task SaveTemporary()
        {
            // A temporary save runs the same field validation as a full save, but skips the
            // report-number, network and login checks that Save adds.
            var result = ValidateSaveReport();
            if (result != DialogIdNone)
            {
                await ShowDialogAsync(result);
                return;
            }

            var ret = await ShowDialogAsyncForResult(DialogIdTemporarySaveConfirm);
            if (DialogResultYes == ret)
            {
                await TemporarySaveReportAndGoBack();
            }
        }

        /// <summary>Save.</summary>
        private async Task Save()
        {
            // Checks run in order: field validation, report number format, registrability, user
            // confirmation. The first one that fails shows its dialog and stops the save.
            var result = ValidateSaveReport();
            if (result != DialogIdNone)
            {
                await ShowDialogAsync(result);
                return;
            }

            // For core code "34" the report number has to parse as an int. "0123" passes; "12A"
            // shows DialogIdInvalidReportNo.
            if ( RcvMgr.Report.CoreCode == "34" &&  !int.TryParse(RcvMgr.Report.Number, out var _))
            {
                await ShowDialogAsync(DialogIdInvalidReportNo);
                return;
            }

            bool canEnableNetwork = IsOnline();
            bool isLoggedIn = ApplicationManager.Instance.IsLoggedIn;
            // The manager decides from the online and login state whether registration can go
            // ahead; a positive result is a dialog id to show.
            int validateRes = RcvMgr.CheckRegistrable(canEnableNetwork, isLoggedIn);
            if (validateRes > DialogIdNone)
            {
                await ShowDialogAsync(validateRes);
                return;
            }

            int dialogResult = await ShowDialogAsyncForResult(DialogIdRegisterConfirm);
            if (DialogResultYes != dialogResult)
            {
                return;
            }

            ShowIndicator();
            // Server errors go to ErrorReportRegistrationOperation, which stores a draft. The
            // method then continues with reset and back navigation either way.
            await RcvMgr.Save(this, ErrorReportRegistrationOperation, ApplicationManager.Instance.ApplicationUserSettings.CanSendLocationInfo);

            // Set an argument to call "Page returned" in BackAware.
            NavigationParameters parameter = new NavigationParameters
            {
                { BackFromKey, "ReceiveReportCreatePage" }
            };

            // The manager is reset before the list refresh, so the refreshed list and the next
            // screen do not see this report as open.
            RcvMgr.Reset();
            await ReportListManager.Instance.Update();
            HideIndicator();
            await GoBackAsync(parameter);
        }

        /// <summary>deleted.</summary>
        private async Task Delete()
        {
            // Nothing is deleted unless the confirmation returns DialogResultYes.
            if (DialogResultYes != await ShowDialogAsyncForResult(DialogIdDeleteConfirm))
            {
                return;
            }
            ShowIndicator();

            await RcvMgr.Delete();

            RcvMgr.Reset();
            await ReportListManager.Instance.Update();
            HideIndicator();
            await GoBackAsync();
        }

        /// <summary>Check if you can save the report.</summary>
        /// <returns>Dialog ID to display. (DialogIdNone : OK)</returns>
        private int ValidateSaveReport()
        {
            // Checks run in a fixed order and the first failure wins. Machine info counts as
            // present when Pin is set, or when both ModelCode and SerialNumber are set. Example:
            // empty Pin, ModelCode "A" and empty SerialNumber return DialogIdEmptyMachineInfo.
            var report = RcvMgr.Report;
            var isNotPin = string.IsNullOrEmpty(report.Pin);
            var isNotModelCode = string.IsNullOrEmpty(report.ModelCode) || string.IsNullOrEmpty(report.SerialNumber);
            // Computed up front but checked last, so any missing field is reported before a
            // negative operating time.
            var isOpIllegal = report.OperatingTime < 0;
            
            if (isNotPin && isNotModelCode)
            {
                return DialogIdEmptyMachineInfo;
            }
            if (RcvMgr.CPartsList.Count == 0)
            {
                return DialogIdEmptyPartsList;
            }
            if (string.IsNullOrEmpty(RcvMgr.Report.CoreCode))
            {
                return DialogIdNotSelectMainParts;
            }
            if (string.IsNullOrEmpty(RcvMgr.Report.PartsNo))
            {
                return DialogIdEmptyPartsNo;
            }
            // The order number is required only for the "JPN" country code.
            if (CountryCode.Equals("JPN") && string.IsNullOrEmpty(RcvMgr.Report.OrderNo))
            {
                return DialogIdEmptyOrderNo;
            }
            // The factory management number is required only when the report marks it as required.
            if (string.IsNullOrEmpty(RcvMgr.Report.FactoryManageNo) && RcvMgr.Report.IsRequiredFactoryManageNo)
            {
                return DialogIdEmptyFactory;
            }
            if (isOpIllegal)
            {
                return DialogIdInvalidOperatingTime;
            }
            return DialogIdNone;
        }

        /// <summary>Temporarily save inspection report registration information and return to the previous screen.</summary>
        private async Task TemporarySaveReportAndGoBack()
        {
            ShowIndicator();

            // On a database error the method returns after the dialog and keeps the data in RcvMgr
            // for another try.
            if (!await RcvMgr.SaveTemporary())
            {
                await ShowDialogAsync(DialogIdDbErrorSave);
                return;
            }

            RcvMgr.Reset();
            await ReportListManager.Instance.Update();
            HideIndicator();
            await GoBackAsync();
        }

        /// <summary>Entire photo capture button click event.</summary>
        private async Task OnCaptureCliicked()
        {
            // Entire and parts capture differ only in the "CaptureCategory" value sent to
            // ReceiveCapturePage, and both need camera permission.
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted())
            {
                return;
            }

            NavigationParameters parameter = new NavigationParameters();
            parameter.Add("CaptureCategory", "entire");
            await NavigateAsync("ReceiveCapturePage", parameter);
        }

        /// <summary>Parts photo capture button click event.</summary>
        private async Task OnCaptureCliicked2()
        {
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted())
            {
                return;
            }

            NavigationParameters parameter = new NavigationParameters();
            parameter.Add("CaptureCategory", "parts");
            await NavigateAsync("ReceiveCapturePage", parameter);
        }

        /// <summary>Parameter setting and screen transition at the time of calling main parts screen from report registration / editing screen.</summary>
        /// <param name="result">Command content.</param>
        private void OnMainParts(object result)
        {
            // Commands that do not carry a DisplayPartsView.ClickResult are ignored.
            if (!(result is DisplayPartsView.ClickResult r))
                return;
            CmnOnMainParts(r, "entire");
        }

        /// <summary>Parameter setting and screen transition at the time of calling main parts screen from report registration / editing screen.</summary>
        /// <param name="result">Command content.</param>
        private void OnMainParts2(object result)
        {
            if (!(result is DisplayPartsView.ClickResult r))
                return;
            CmnOnMainParts(r, "parts");
        }

        /// <summary>Parameter setting and screen transition at the time of calling main parts screen from report registration / editing screen.</summary>
        /// <param name="result">Command content.</param>
        /// <param name="key">Key to tell to the callee.</param>
        private async void CmnOnMainParts(DisplayPartsView.ClickResult result, string key)
        {
            // Only MainItemClick opens the parts editor; MainItemChange and other command types do
            // nothing.
            switch (result.ComType)
            {
                case DisplayPartsView.CommandType.MainItemClick:
                    // The indicator stays shown until NavigateAsync returns.
                    ShowIndicator();
                    NavigationParameters parameter = new NavigationParameters();
                    parameter.Add("CaptureCategory", key);
                    await NavigateAsync("ReceivePartsEditPage", parameter);
                    HideIndicator();
                    break;
                case DisplayPartsView.CommandType.MainItemChange:
                    break;
                default:
                    break;
            }
        }

        /// <summary>Report registration process error handling.</summary>
        /// <param name="operationId">Operation ID.</param>
        /// <param name="errorCode">Error code.</param>
        /// <param name="errorMsg">Error message.</param>
        public async Task ErrorReportRegistrationOperation(int operationId, string errorCode, string errorMsg)
        {
            // The draft is stored before the error is shown, so the entered data survives a failed
            // registration. The result of SaveTemporary is not checked.
            await RcvMgr.SaveTemporary();
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
        }

        /// <summary>Menu selection command.</summary>
        /// <param name="data">Search results.</param>
        private async void OnSuggestedDelivery(SuggestResult data)
        {
            // Async void: the delivery lookup runs after the command callback has returned.
            await CmnSuggestedDelivery(data.Id, data.Key);
        }

        /// <summary>Proposal List Selection processing.</summary>
        /// <param name="id">ID.</param>
        /// <param name="key">Key.</param>
        /// <returns>Response.</returns>
        private async Task CmnSuggestedDelivery(int id, string key)
        {
            // Snapshot of the current order and parts numbers that the extraction calls work from.
            var ext = new SuggestDeliveryInfoManeger.SuggestDeliveryInfoExtract
            {
                OrderNo = RcvMgr.Report.OrderNo,
                PartsNo = RcvMgr.Report.PartsNo,
            };

            // The manual-entry bit is dropped, so 0x0280 is handled as delivery mode and 0x0300 as
            // order mode.
            int tmpId = id & ~SuggestIsManualEntry;
            switch (tmpId)
            {
                // A delivery pick sets the delivery code and clears the order code; an order pick
                // does the reverse.
                case SuggestDeliveryModeIdentified://0x0080
                    //Parameter setting for inquiry
                    RcvMgr.SetDeliveryParameters(key, null);
                    break;
                case SuggestOrderModeIdentified://0x0100
                    //Parameter setting for inquiry
                    RcvMgr.SetDeliveryParameters(null, key);
                    break;
            }

            // A delivery pick refreshes the parts number suggestions; an order pick refreshes the
            // order number suggestions. Any other id changes nothing, but the trigger below still
            // rebuilds the list.
            if (tmpId == SuggestDeliveryModeIdentified)//0x0080
            {
                //delivery destination code
                await SgtdMgr.ExtractPartsNumber(ext);
            }
            if (tmpId == SuggestOrderModeIdentified)//0x0100
            {
                //order code
                await SgtdMgr.ExtractOrderNumber(ext);
            }

            //Update the list portion of the proposal list
            UpdateSuggestListTrigger2.Value++;
        }

        /// <summary>Menu selection command.</summary>
        /// <param name="data">Search results.</param>
        private async void OnSuggested(SuggestResult data)
        {
            // Async void, like OnSuggestedDelivery: the lookup finishes after the command callback
            // has returned.
            await CmnSuggested(data.Id, data.Key);
        }

        /// <summary>Proposal List Selection processing.</summary>
        /// <param name="id">ID.</param>
        /// <param name="key">Key.</param>
        /// <returns>Response.</returns>
        private async Task CmnSuggested(int id, string key)
        {
            // The extract starts from the report's current values; branches below overwrite the
            // fields they change so later extraction calls see the new values.
            var ext = new SuggestManager.SuggestExtract
            {
                Pin = RcvMgr.Report.Pin,
                ModelCode = RcvMgr.Report.ModelCode,
                ModelName = RcvMgr.Report.ModelName,
                SerialNumber = RcvMgr.Report.SerialNumber,
                CustomerCode = RcvMgr.Report.CustomerCode,
                CustomerName = RcvMgr.Report.CustomerName,
            };

            // Example: id 0x0208 gives tmpId 0x0008, the model-code branch, with isManualEntry
            // later set to true; id 0x0008 leaves it false.
            int tmpId = id & ~SuggestIsManualEntry;
            bool isManualEntry = false;
            switch (tmpId)
            {
                // A PIN pick fills the report from machine data when found. It then returns at
                // once, so no extraction runs and the list trigger is not bumped.
                case SuggestPin://0x0001
                    var data = await SgtMgr.GetMachineDataByPin(key);
                    if (data != null)
                    {
                        RcvMgr.SetParameters(data);
                    }
                    return;
                case SuggestModelCode://0x0008
                    // The current model code and the selected key are used for the machine lookup.
                    // A hit fills the report and returns; a miss continues to extraction.
                    var res = await SgtMgr.GetMachineDataByModel(ext.ModelCode, key);
                    if (res != null)
                    {
                        RcvMgr.SetParameters(res);
                        return;
                    }
                    // Only the model-code branch sets manual entry, and it is passed only to
                    // ExtractCustomer.
                    isManualEntry = (id & SuggestIsManualEntry) == SuggestIsManualEntry;//0x0200
                    break;
                case SuggestSerialNumber://0x0002
                    // Code and name are both derived from the selected key. A machine lookup with
                    // the report's serial number runs first; a miss writes the model into the
                    // report and the extract.
                    string modelCode = GetCode(key);
                    string modelName = GetName(key);
                    var res1 = await SgtMgr.GetMachineDataByModel(modelCode, ext.SerialNumber);
                    if (res1 != null)
                    {
                        RcvMgr.SetParameters(res1);
                        return;
                    }
                    RcvMgr.Report.ModelCode = modelCode; ext.ModelCode = modelCode;
                    RcvMgr.Report.ModelName = modelName; ext.ModelName = modelName;
                    break;
                case SuggestModelName://0x0004
                    string modelCode1 = GetCode(key);
                    string modelName1 = GetName(key);
                    // The model name pick writes code and name to both the report and the extract,
                    // with no machine lookup.
                    RcvMgr.Report.ModelCode = modelCode1; ext.ModelCode = modelCode1;
                    RcvMgr.Report.ModelName = modelName1; ext.ModelName = modelName1;
                    break;
                case SuggestCustomerCode://0x0010
                case SuggestCustomerName://0x0020
                    // Both customer flags share this branch: code and name come from the key and
                    // go into the report and the extract.
                    string customerCode = GetCode(key);
                    string customerName = GetName(key);
                    RcvMgr.Report.CustomerCode = customerCode; ext.CustomerCode = customerCode;
                    RcvMgr.Report.CustomerName = customerName; ext.CustomerName = customerName;
                    break;
            }

            // Each pick refreshes the other suggestion lists but not the one just used. ModelName
            // and SerialNumber skip the model list, ModelCode skips the serial list, customer
            // picks skip the customer list. An unmatched id runs all three.
            if (tmpId != SuggestSerialNumber && tmpId != SuggestModelName)//0x0002 0x0004
            {
                //model
                await SgtMgr.ExtractModel(ext);
            }
            if (tmpId != SuggestModelCode)//0x0008
            {
                //Create Serial    
                await SgtMgr.ExtractSerialNumber(ext);
            }
            if (tmpId != SuggestCustomerCode && tmpId != SuggestCustomerName)//0x0010 0x0020
            {
                //customer
                await SgtMgr.ExtractCustomer(ext, isManualEntry);
            }

            //Update the list portion of the proposal list
            UpdateSuggestListTrigger.Value++;
        }

        /// <summary>Proposal list delivery data acquisition event.</summary>
        /// <param name="elements">Data.</param>
        private async Task
            OnDataLoadedDeliveryInfoAsync(IList<ResponseModelDeliveryInfoSearch.Data> elements)
        {
            // All delivery records are stored first; Initialize then runs on the manager's
            // instance.
            await SuggestDeliveryInfoManeger.UpdateSuggestDeliveryInfoDataAll(elements);

            await SuggestDeliveryInfoManeger.GetInstance().Initialize();
        }

        /// <summary>Error handling of returned responses from the API.</summary>
        /// <param name="operationId">Operation ID.</param>
        /// <param name="errorCode">Error code.</param>
        /// <param name="errorMsg">Error message.</param>
        public async Task ErrorOperation(int operationId, string errorCode, string errorMsg)
        {
            // An "Unauthorized" error code shows the login authentication dialog; any other error
            // shows the server message.
            if (errorCode == "Unauthorized")
            {
                await ShowDialogAsync(DialogIdLoginAuthError);
            }
            else
            {
                await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
            }
        }
    }
}
