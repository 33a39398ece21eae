using System;
using System.Collections.Generic;
using System.Linq;
using System.Reactive.Linq;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Input;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Network.Model;
using SoltaRen.Resx;
using SoltaRen.Utils;
using Prism.Commands;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;

namespace SoltaRen.ViewModels
{
	public class CoreReportCreatePageViewModel : CreatePageViewModelBase
	{
		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		/// <summary>
		/// Key Of FromCaptureCategory
		/// </summary>
		public const string FromCaptureCategoryKey = "KeyFromCaptureCategory";

		/// <summary>
		/// Key of Selected Index
		/// </summary>
		public const string SelectedIndexKey = "KeySelectedIndex";

		/// <summary>
		/// workorderno key for report_create_page
		/// </summary>
		public const string WorkOrderNoKey = "KeyWorkOrderNo";

		/// <summary>
		/// modelname key for report_create_page
		/// </summary>
		public const string ModelNameKey = "KeyModelName";

		/// <summary>
		/// machine serial number key for report_create_page
		/// </summary>
		public const string SerialNumberKey = "KeySerialNumber";

		/// <summary>
		/// Pin key for report_create_page
		/// </summary>
		public const string PinKey = "KeyPin";

		/// <summary>
		/// Key of MachineSearchData
		/// </summary>
		public const string MachineSearchDataKey = "keyMachineSearchData";
		/// <summary>
		/// Buttons Id
		/// </summary>
		public enum ButtonId
		{
			SendMail,
			TemporarySave,
			Save,
			Delete,
		}

		/// <summary>
		/// SendMail button ID.
		/// </summary>
		public ButtonId IdSendMail {
			get;
		}

		/// <summary>
		/// TemporarySave button ID.
		/// </summary>
		public ButtonId IdTemporarySave { get; } = ButtonId.TemporarySave;

		/// <summary>
		/// Save button ID.
		/// </summary>
		public ButtonId IdSave { get; } = ButtonId.Save;

		/// <summary>
		/// Delete button ID.
		/// </summary>
		public ButtonId IdDelete { get; } = ButtonId.Delete;

		/// <summary>
		/// Whether or not to display the core base information
		/// </summary>
		private bool _isShow;

		/// <summary>
		/// Whether or not the view is being touched
		/// </summary>
		private bool _isTouch;

		/// <summary>
		/// Country code of the user
		/// </summary>
		private string _countryCode;

		/// <summary>
		/// Whether or not the view can scroll
		/// </summary>
		private bool _canScroll = true;

		/// <summary>
		/// Whether or not to display the core base information
		/// </summary>
		public bool IsShow {
			get {
				return _isShow;
			}
			set {
				SetProperty(ref _isShow, value);
			}
		}

		/// <summary>
		/// Whether or not the view is being touched
		/// </summary>
		public bool IsTouch {
			get {
				return _isTouch;
			}
			set {
				// While the view is touched, scrolling is disabled. It is re-enabled when the
				// touch ends.
				CanScroll = !value;
				SetProperty(ref _isTouch, value);
			}
		}

		/// <summary>
		/// Whether or not the view can scroll
		/// </summary>
		public bool CanScroll {
			get {
				return _canScroll;
			}
			set {
				SetProperty(ref _canScroll, value);
			}
		}

		/// <summary>
		/// Country code of the user
		/// </summary>
		public string CountryCode {
			get {
				return _countryCode;
			}
			set {
				SetProperty(ref _countryCode, value);
			}
		}

		/// <summary>
		/// OnClicked Command for Suggested button.
		/// </summary>
		public ReactiveCommand<SuggestResult> OnSuggestedCommand { get; } = new ReactiveCommand<SuggestResult>();

		/// <summary>
		/// OnClicked Command for Suggested button.
		/// </summary>
		public ReactiveCommand<SuggestResult> OnSuggestedDeliveryCommand { get; } = new ReactiveCommand<SuggestResult>();

		/// <summary>
		/// OnClicked Command for asynchronous execution of core report CreatePage Page.
		/// </summary>
		public AsyncReactiveCommand<object> OnClickedCommandAsync { get; } = new AsyncReactiveCommand<object>();

		/// <summary>
		/// OnClicked Command for Capture button.
		/// </summary>
		public AsyncReactiveCommand OnCaptureClickedCommndAsync { get; } = new AsyncReactiveCommand();

		/// <summary>
		/// A new DelegateCommand is created on every read of this property.
		/// </summary>
		public ICommand OnMainPartsCommand {
			get {
				return new DelegateCommand<object>(OnMainParts);
			}
		}

		public ICommand OnMainPartsCommand2 {
			get {
				return new DelegateCommand<object>(OnMainParts2);
			}
		}

		public ICommand OnDisplayPartCommand {
			get {
				return new DelegateCommand<object>(OnDisplayParts);
			}
		}

		/// <summary>
		/// OnClicked Command for Parts information button.
		/// </summary>
		public AsyncReactiveCommand OnCaptureClickedCommndAsync2 { get; } = new AsyncReactiveCommand();

		/// <summary>
		/// OnClicked Command for Other Capture button.
		/// </summary>
		public AsyncReactiveCommand OnCaptureClickedCommndAsync3 { get; } = new AsyncReactiveCommand();

		/// <summary>
		/// Update Invalidator.
		/// </summary>
		public ReactiveProperty<int> Invalidator { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// Core report
		/// </summary>
		public CoreInspectionManager CoreMgr { get; } = CoreInspectionManager.Instance;

		/// <summary>
		/// Current parts
		/// </summary>
		public ReactiveProperty<Parts> CurrentParts { get; } = new ReactiveProperty<Parts>();

		/// <summary>
		/// The id of the image path
		/// </summary>
		public ReactiveProperty<String> CurrentPath { get; } = new ReactiveProperty<String>();

		/// <summary>
		/// The id of the rotation angle about an image
		/// </summary>
		public ReactiveProperty<int> CurrentRotateDegrees { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// The index of the wheel of the currently selected condition
		/// </summary>
		public ReactiveProperty<int> SelectedStatusIndex { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// TaskCance.
		/// </summary>
		private CancellationTokenSource TaskCancelSource = new CancellationTokenSource();

		/// <summary>
		/// The trigger for update of the suggest list.
		/// </summary>
		public ReactiveProperty<int> UpdateSuggestListTrigger { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// The trigger for update of the suggest list.
		/// </summary>
		public ReactiveProperty<int> UpdateSuggestListTrigger2 { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// The trigger for update of the display.
		/// </summary>
		public ReactiveProperty<int> DisplayInvalidator { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// The trigger for update of the display.
		/// </summary>
		public ReactiveProperty<int> DisplayInvalidator2 { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// The trigger for update of the display.
		/// </summary>
		public ReactiveProperty<int> DisplayInvalidator3 { get; } = new ReactiveProperty<int>();

		/// <summary>
		/// Constructor.
		/// </summary>
		public CoreReportCreatePageViewModel(INavigationService navigationService,
							 IPageDialogService pageDialogService,
							 IDependencyService dependencyService)
			:base(navigationService, pageDialogService, dependencyService)
		{
			// Load settings
			ApplicationManager.Instance.LoadUserSettings();
			ApplicationManager.Instance.LoadProperties();
			CountryCode = ApplicationManager.Instance.ApplicationUserSettings.CountryCode;

			// The reactive properties and commands are registered so base.Destroy disposes them
			// together.
			CompositDisposable.Add(DisplayInvalidator);
			CompositDisposable.Add(DisplayInvalidator2);
			CompositDisposable.Add(DisplayInvalidator3);

			SelectedStatusIndex.Subscribe(
				(x) => {
					if (CurrentParts.Value != null) {
						// The wheel index maps straight into PartCondition.Values, so it must stay
						// within that array's range. The change is ignored while no part is
						// selected.
						CurrentParts.Value.StatusCode = PartCondition.Values[x];
					}
				});

			// OnSuggestedCommand
			OnSuggestedCommand.Subscribe(
				(x) =>
				{
					// Call Common Processing
					OnSuggested(x);
				});
			CompositDisposable.Add(OnSuggestedCommand);

			// OnSuggestedDeliveryCommand
			OnSuggestedDeliveryCommand.Subscribe(
				(x) =>
				{
					// Call Common Processing
					OnSuggestedDelivery(x);
				});
			CompositDisposable.Add(OnSuggestedDeliveryCommand);

			CompositDisposable.Add(SelectedStatusIndex);
			CompositDisposable.Add(CurrentParts);
			CompositDisposable.Add(CurrentPath);
			CompositDisposable.Add(CurrentRotateDegrees);
			CompositDisposable.Add(Invalidator);

			// Each capture button opens the capture page with its own category: "entire", "parts"
			// or "other".
			OnCaptureClickedCommndAsync.Subscribe(async (_) => { await OnCaptureCliicked(); });
			CompositDisposable.Add(OnCaptureClickedCommndAsync);
			OnCaptureClickedCommndAsync2.Subscribe(async (_) => { await OnCaptureCliicked2(); });
			CompositDisposable.Add(OnCaptureClickedCommndAsync2);
			OnCaptureClickedCommndAsync3.Subscribe(async (_) => { await OnCaptureCliicked3(); });
			CompositDisposable.Add(OnCaptureClickedCommndAsync3);

			OnClickedCommandAsync.Subscribe(async (x) => { await OnClicked(x); });
			CompositDisposable.Add(OnClickedCommandAsync);
		}


		/// <summary>Call on When transitioning to a new page</summary>
		/// <param name="parameters">Value that is passed to a new page</param>
		protected override async void OnNavigatingToNew(NavigationParameters parameters)
		{
			// The inspection starts before OnNavigatedToNew, which writes the incoming parameters
			// into CReport.
			CoreMgr.StartInspection(this);
		}

		/// <summary>
		/// Call on the method when to transition to the page / screen.
		/// </summary>
		/// <param name="parameters">Value that is transitioned to the page / screen</param>
		protected override void OnNavigatedToNew(NavigationParameters parameters)
		{
            // Each value is applied only if the caller passed it. Missing keys leave the report's
            // existing values.
            if (parameters.TryGetValue<string>(WorkOrderNoKey, out string workCd)) {
                CoreMgr.CReport.WorkOrderNo = workCd;
            }
            if (parameters.TryGetValue<string>(ModelNameKey, out string modelName)) {
                CoreMgr.CReport.ModelName = modelName;
            }
            if (parameters.TryGetValue<string>(SerialNumberKey, out string serialNo)) {
                CoreMgr.CReport.SerialNumber = serialNo;
            }
            if (parameters.TryGetValue<string>(PinKey, out string pin)) {
                CoreMgr.CReport.Pin = pin;
            }

            string inspectionmodel = CoreMgr.CReport.InspectionCategory;
            // "CSR1" hides the core base information and "CSR2" shows it. Any other category
            // leaves IsShow unchanged.
            switch (inspectionmodel) {
                case "CSR1":
                    IsShow = false;
                    break;
                case "CSR2":
                    IsShow = true;
                    break;
            }
            // Bumping the counters forces the bound views to redraw after the report fields
            // change.
            DisplayInvalidator.Value++;
            DisplayInvalidator2.Value++;
            DisplayInvalidator3.Value++;
        }


		/// <summary>
		/// Call a method every time you transit again in this screen page / screen
		/// </summary>
		/// <param name="parameters">Value that is transitioned to the page / screen</param>
		protected override async Task OnNavigatedToBackAsync(NavigationParameters parameters)
		{
			CancellationToken token = TaskCancelSource.Token;

            // A machine chosen on the search page is applied before the report is reloaded.
            if (parameters.TryGetValue(MachineSearchDataKey, out SearchPageViewModelBase.MachineSearchResult msr)) {
                CoreMgr.SetParameters(msr);
            }
            // Before and after the image
			if (parameters.TryGetValue<int>(SelectedIndexKey, out int num) &&
				parameters.TryGetValue<string>(FromCaptureCategoryKey, out string category))
			{
				CoreMgr.SetCurrentTo(num, category);
			}

			// The report is reloaded before the display triggers fire, so views redraw with the
			// reloaded data.
			await CoreMgr.ReloadReportInfo(this);

            DisplayInvalidator.Value++;
            DisplayInvalidator2.Value++;
            DisplayInvalidator3.Value++;
        }

        /// <summary>
        /// Call the method if the display screen of the page / screen is not visible and the memory is freed.
        /// </summary>
        public override void Destroy()
		{
			if( TaskCancelSource != null ) {
				if( IsDebugLog ) {
					Console.WriteLine( " ********Cancel Source*********" );
				}

				// Cancelling ends any work still holding this token before the page is torn down.
				TaskCancelSource.Cancel();
			}

			// from superclass.
			base.Destroy();

			// Processing of OnDestroy.
			CoreMgr.Reset();
		}

		/// <summary>
		/// Called when Capture button is clicked.
		/// </summary>
		private async Task OnCaptureCliicked()
		{
			// Without camera permission the click does nothing.
			bool isCameraGranted = GetDependencyService().Get<IApplicationUtil>().IsCameraGranted();
			if (!isCameraGranted)
			{
				return;
			}

			NavigationParameters p = new NavigationParameters();
			p.Add("CaptureCategory", "entire");
			await NavigateAsync("CoreCapturePage", p);
		}

		/// <summary>
		/// Called when Parts Capture button is clicked.
		/// </summary>
		private async Task OnCaptureCliicked2()
		{
			bool isCameraGranted = GetDependencyService().Get<IApplicationUtil>().IsCameraGranted();
			if (!isCameraGranted)
			{
				return;
			}

			NavigationParameters p = new NavigationParameters();
			p.Add("CaptureCategory", "parts");
			await NavigateAsync("CoreCapturePage", p);
		}

		/// <summary>
		/// Called when Others Capture button is clicked.
		/// </summary>
		private async Task OnCaptureCliicked3()
		{
			bool isCameraGranted = GetDependencyService().Get<IApplicationUtil>().IsCameraGranted();
			if (!isCameraGranted)
			{
				return;
			}

			// At most 10 non-deleted "other" photos are allowed. Deleted entries stay in the list
			// but are not counted.
			var displayCnt = CoreMgr.CPartsList3.Where(x => !x.IsDeleted).Count();
			if (10 <= displayCnt)
			{
				await ShowDialogAsync(DialogId.Warning_16391);
				return;
			}

			NavigationParameters p = new NavigationParameters();
			p.Add("CaptureCategory", "other");
			await NavigateAsync("CoreCapturePage", p);
		}

		/// <summary>
		/// Called when OnClicked is called.
		/// </summary>
		/// <param name="id">Button id</param>
		private async Task OnClicked(object id)
		{
			// Ids that are not a ButtonId are ignored.
			if (id is ButtonId)
			{
				switch ((ButtonId)id)
				{
					case ButtonId.SendMail:
						OnSendMailClicked();
						break;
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

		/// <summary>
		/// Called when SendMail button is clicked.
		/// </summary>
		private void OnSendMailClicked()
		{
			if (IsDebugLog) {
				Console.WriteLine("********OnSendMailClicked********");
			}

			// The mail carries the report id in the subject and the detail-page URL as the body.
			string reportId = CoreMgr.CReport.ReportId;
			string subject = string.Format("GarteLix Remanufacturing Report ID={0}", reportId);
			string message = Util.GetReportDetailPageUrl(reportId);
			string mainId = string.Empty;

			IMailService mail = GetDependencyService().Get<IMailService>();
			mail.SendReportAddress(subject, message, ref mainId);

			if (IsDebugLog) {
				Console.WriteLine("********OnSendMailClicked********");
			}
		}

		/// <summary>
		/// Called when TemporarySave button is clicked.
		/// </summary>
		private async Task OnTemporarySaveClicked()
		{
			if (IsDebugLog) {
				Console.WriteLine("********OnTemporarySaveClicked********");
			}

			int validateId = ValidateSaveReport();
			if (DialogId.None != validateId) {
				await ShowDialogAsync(validateId);
				return;
			}


			// Only the positive button of the confirmation saves the draft.
			int did = await ShowDialogAsyncForResult(DialogId.Confirm_16388);
			if (AlertDialogPage.ButtonPositive == did) {
				await TemporarySaveReportAndGoBack();
			}
		}

		/// <summary>
		/// Called when Save button is clicked.
		/// </summary>
		private async Task OnSaveClicked()
		{
			if (IsDebugLog) {
				Console.WriteLine("********OnSaveClicked********");
			}

			// Network Check
			if (!IsOnline())
			{
				await ShowDialogAsync(DialogId.Err_4353);
				return;
			}

			int validateId = ValidateSaveReport();
			if (DialogId.None != validateId) {
				await ShowDialogAsync(validateId);
				return;
			}

			// Product code "34" additionally requires Number to parse as an int. An empty or
			// non-numeric value blocks saving.
			bool check1 = (CoreMgr.CReport.CoreProductCd == "34");
			bool check2 = !int.TryParse(CoreMgr.CReport.Number, out int number);
			if (check1 && check2)
			{
				await ShowDialogAsync(DialogId.Required_16657);
				return;
			}

			// The login check comes after validation. Request_4104 leads to
			// OnDialogClosedAsyncWithPositive, which saves a draft and then logs out.
			bool isLoggedIn = ApplicationManager.Instance.IsLoggedIn;
			if (!isLoggedIn) {
				await ShowDialogAsync(DialogId.Request_4104);
				return;
			}

			// Sending also needs at least one part, as reported by the inspection status, beyond
			// the non-empty CPartsList checked above.
			if (!CoreMgr.Status.ExistsParts)
			{
				await ShowDialogAsync(DialogId.Request_16642);
				return;
			}

			int did = await ShowDialogAsyncForResult(DialogId.Confirm_16386);
			if (AlertDialogPage.ButtonPositive == did) {
				await SaveReportAndGoBack();
			}
		}

		/// <summary>
		/// Verify required item
		/// </summary>
		private int ValidateSaveReport()
		{
			Report cur = CoreMgr.CReport;
			bool check = String.IsNullOrEmpty(cur.Pin);
			bool check2 = String.IsNullOrEmpty(cur.ModelCode) || String.IsNullOrEmpty(cur.SerialNumber);
			bool check3 = (cur.OperatingTime < 0);
			// Either a PIN, or both a model code and a serial number, must be present. Only when
			// both are missing does this fail.
			if (check && check2) {
				return DialogId.Request_16641;
			}
			// A negative ReturnType or RemanCenter means no value was chosen.
			if (cur.ReturnType < 0 || cur.RemanCenter < 0) {
				return DialogId.Request_16643;
			}
			if (CoreMgr.CPartsList.Count == 0) {
				return DialogId.Request_16645;
			}
            if (String.IsNullOrEmpty(CoreMgr.CReport.CoreProductCd)) {
                return DialogId.Request_16646;
            }
            if (String.IsNullOrEmpty(CoreMgr.CReport.PartsNo)) {
				return DialogId.Request_16658;
			}
			// An order number is required only when the user's country code is "JPN".
			if (CountryCode.Equals("JPN") && String.IsNullOrEmpty(CoreMgr.CReport.OrderNo))
			{
				return DialogId.Request_16647;
			}
			// Return types 2 and 3 also require a FirNo.
			bool check4 = (CoreMgr.CReport.ReturnType == 2 || CoreMgr.CReport.ReturnType == 3);
			bool check5 = String.IsNullOrEmpty(CoreMgr.CReport.FirNo);
			if (check4 && check5) {
				return DialogId.Request_16648;
			}
			// The operating-time check is computed first but reported last, so the earlier
			// messages take priority.
			if (check3) {
				return DialogId.Required_16644;
			}

			return DialogId.None;
		}

		/// <summary>
		/// Delete the report and return to the previous page.
		/// </summary>
		private async Task DeleteReportAndGoBack()
		{
			if (IsDebugLog) {
				Console.WriteLine("********DeleteReportAndGoBack********");
			}

			int did = await ShowDialogAsyncForResult(DialogId.Confirm_16385);
			if (AlertDialogPage.ButtonPositive != did) {
				return;
			}

			// Perform deletion
			ShowIndicator();
			// Deletion runs first, then the suggestion managers are reset, then the report list is
			// reloaded so it no longer shows the report.
			await CoreMgr.Delete();	// Delete core information
			await SgtMgr.Reset();
			await SgtdMgr.Reset();
			await ReportListManager.Instance.Update();
			HideIndicator();

			// Navigate
			NavigationParameters p = new NavigationParameters();
			// The report id is read after deletion, so CReport must still hold it. The previous
			// page uses it to find the edited entry.
			p.Add("KeyEditedReportId", CoreMgr.CReport.Id);
			p.Add(BackFromKey, "CoreReportCreatePage");
			await GoBackAsync(p);
		}


		/// <summary>
		/// Save report data temporarily, and go back to the previous page on the page.
		/// </summary>
		private async Task TemporarySaveReportAndGoBack()
		{
			ShowIndicator();
			bool c = await CoreMgr.SaveTemporary();
			HideIndicator();
			if (!c) {
				await ShowDialogAsync(DialogId.Err_16389);
				return;
			}

			await SgtMgr.Reset();
			await SgtdMgr.Reset();
			await ReportListManager.Instance.Update();

			// Navigate
			NavigationParameters p = new NavigationParameters();
			p.Add("KeyEditedReportId", CoreMgr.CReport.Id);
			p.Add(BackFromKey, "CoreReportCreatePage");
			await GoBackAsync(p);
		}

		/// <summary>
		/// Save the report data, and go back to the previous page on the page.
		/// </summary>
		private async Task SaveReportAndGoBack()
		{
			ShowIndicator();
			// This page is passed to Save as the error callback. On false, the error dialog is
			// shown and navigation stays here.
			bool c = await CoreMgr.Save(this, ErrorReportRegistrationOperation, ApplicationManager.Instance.ApplicationUserSettings.CanSendLocationInfo);
			if (!c) {
				HideIndicator();
				await ShowDialogAsync(DialogId.Err_16389);
				return;
			}

			await ReportListManager.Instance.Update();
			HideIndicator();

			NavigationParameters p = new NavigationParameters();
			p.Add("KeyEditedReportId", CoreMgr.CReport.Id);
			p.Add(BackFromKey, "CoreReportCreatePage");
			await GoBackAsync(p);
		}

        /// <summary>
        /// This handles server errors while a report is being registered. An E27 message containing
        /// "ReportNo=" is handled as a mail-recipient failure.
        /// </summary>
        public async Task ErrorReportRegistrationOperation(int operationId, String errorCode, String errorMsg) {
            // When the mail exceeds the number of recipients
            if (errorMsg.Contains("E27") && errorMsg.Contains("ReportNo=")) {
                // Get part of the error message and save it
                string WNo = await CoreMgr.OnReportRegisteredMailError(errorMsg);
                // When a number can be taken from the message, only the mail-failure dialog is
                // shown. The handler stays subscribed, no draft is saved, and the indicator is
                // left as is.
                if (!string.IsNullOrEmpty(WNo)) {
                    // Action to move on to the next will be performed when using this to determine at the calling side
                    await ShowDialogAsync(AppResources.Common_DialogTitle_Error, string.Format(AppResources.ReportRegistered_DialogMsg_Error_FailedSendEmail,WNo));
                    return;
                }
            }

            // The handler is unsubscribed before anything else so later REST errors no longer
            // reach this page. The report is then kept as a local draft.
            RestManager.GetInstance().OnErrored -= ErrorReportRegistrationOperation;

			await CoreMgr.SaveTemporary();

			HideIndicator();

            // Error dialog
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
        }

        /// <summary>
        /// Invokes when PartsList item was clicked.
        /// </summary>
        /// <param name="result">ClickResult</param>
        private void OnMainParts(object result)
		{
			DisplayPartsView.ClickResult r = result as DisplayPartsView.ClickResult;
			if (r == null)
			{
				return;
			}
			CmnOnMainParts(r, "entire");
		}

		/// <summary>
		/// Invokes when PartsList item was clicked.
		/// </summary>
		/// <param name="result">ClickResult</param>
		private void OnMainParts2(object result)
		{
			DisplayPartsView.ClickResult r = result as DisplayPartsView.ClickResult;
			if (r == null)
			{
				return;
			}
			CmnOnMainParts(r, "parts");
		}

		/// <summary>
		/// Invokes when suggested data was selected.
		/// </summary>
		/// <param name="result">ClickResult</param>
		private async void CmnOnMainParts(DisplayPartsView.ClickResult result, String key)
		{
			DisplayPartsView.CommandType type = result.ComType;
			switch (type)
			{
				// Opening a part passes its index and the capture category, so the edit page knows
				// which list the index refers to.
				case DisplayPartsView.CommandType.MainItemClick:
					ShowIndicator();
					int ind = result.Index;
					NavigationParameters p = new NavigationParameters();
					p.Add("KeyPartsIndex", ind);
					p.Add("CaptureIndex", key);
					await NavigateAsync("CorePartsEditPage", p);
					HideIndicator();
					break;
				case DisplayPartsView.CommandType.MainItemChange:
					break;
			}
		}

		/// <summary>
		/// Called when Display list item was clicked.
		/// </summary>
		/// <param name="result">ClickResult</param>
		private void OnDisplayParts(object result)
		{
			DisplayPartsListView.ClickResult r = result as DisplayPartsListView.ClickResult;
			if (r == null)
			{
				return;
			}
			CmnOnPartsList(r, "other");
		}

		/// <summary>
		/// Invokes when PartsList item was clicked.
		/// </summary>
		/// <param name="result">ClickResult</param>
		private async void CmnOnPartsList(Controls.DisplayPartsListView.ClickResult result, String key)
		{
			Controls.DisplayPartsListView.CommandType type = result.ComType;
			switch (type)
			{
				// In the list view, MainItemChange is the event that opens the part editor.
				case DisplayPartsListView.CommandType.MainItemChange:
					{
						ShowIndicator();
						int ind = result.Index;
						NavigationParameters p = new NavigationParameters();
						p.Add("KeyPartsIndex", ind);
						p.Add("CaptureIndex", key);
						await NavigateAsync("CorePartsEditPage", p);
						HideIndicator();
					}
					break;
			}
		}

		/// <summary>
		/// Called when back button is pressed.
		/// </summary>
		public override bool OnBackButtonPressed()
		{
			if (!base.OnBackButtonPressed()) {
				return false;
			}

			Report c = CoreMgr.CReport;

            // Unsaved edits or a newly created report block going back. Confirm_16392 asks first,
            // and a positive answer is handled in OnDialogClosedAsyncWithPositive.
            if (CoreMgr.IsUpdated()) {
                ShowDialogAsyncOnUi(DialogId.Confirm_16392);
                return false;
            }
            if (CoreMgr.IsCreated()) {
                ShowDialogAsyncOnUi(DialogId.Confirm_16392);
                return false;
            }

			// Only when nothing is pending are the suggestion managers reset here and the back
			// navigation allowed.
			SgtMgr.ResetOnUi();
			SgtdMgr.ResetOnUi();
			return true;
		}

		/// <summary>Called when the dialog is closed.</summary>
		/// <param name="dialogId">Result of the dialog</param>
		protected override async Task OnDialogClosedAsyncWithPositive(int dialogId)
		{
			int id = dialogId;
            switch (id) {
                // Login expired during sending. The draft is saved first so the entered data
                // survives the logout.
                case DialogId.Request_4104:
                    await TemporarySaveReportAndGoLoginPage();
				break;
				// The user agreed to discard changes. The suggestion caches are cleared before
				// leaving.
				case DialogId.Confirm_16392:
                    {
                        ShowIndicator();
                        await SgtMgr.Reset();
                        await SgtdMgr.Reset();
                        HideIndicator();
                        await GoBackAsync();
                    }
                    break;
            }
		}

		/// <summary>
		/// Save report data temporarily, and go to login page.
		/// </summary>
		private async Task TemporarySaveReportAndGoLoginPage()
		{
			ShowIndicator();
			bool c = await CoreMgr.SaveTemporary();
			HideIndicator();
			if (!c) {
				await ShowDialogAsync(DialogId.Err_16389);
				return;
			}

			// Logout happens only after a successful draft save. The absolute path replaces the
			// navigation stack with the login page.
			ApplicationManager.Instance.Logout();
			await NavigateAsync("/LoginPage");
		}

		/// <summary>
		/// Invokes when suggested data was selected.
		/// </summary>
		/// <param name="data">SuggestResult</param>
		private async void OnSuggestedDelivery(SuggestResult data)
		{
			if (IsDebugLog)
			{
				Console.WriteLine("********OnSuggestedDelivery********");
			}

			await CmnSuggestedDelivery(data.Id, data.Key);
		}
		private async Task CmnSuggestedDelivery(int id, String key)
		{
			if (IsDebugLog) {
				Console.WriteLine("********CmnSuggestedDelivery(Start)********");
			}

			var ext = new SuggestDeliveryInfoManeger.SuggestDeliveryInfoExtract {
				OrderNo = CoreMgr.CReport.OrderNo,
				PartsNo = CoreMgr.CReport.PartsNo
			};

			// The 0x0200 bit is a flag that rides on the suggestion id, so it is cleared before
			// the switch. For example, 0x0180 becomes 0x0180 and 0x0280 becomes 0x0080.
			var tmpId = id & ~0x0200;

			switch (tmpId) {
				// 0x80 sets the first delivery parameter and 0x100 the second. The other argument
				// is null, so only the chosen field changes.
				case 0x80:
				CoreMgr.SetDeliveryParameters(key, null);
				break;
				case 0x100:
				CoreMgr.SetDeliveryParameters(null, key);
				break;
			}

			if (IsDebugLog) {
				Console.WriteLine("CmnSuggestedDelivery tmpId: {0}, CoreMgr.CReport.OrderNo: {1} CoreMgr.CReport.PartsNo: {2}.",
									tmpId, CoreMgr.CReport.OrderNo, CoreMgr.CReport.PartsNo);
			}

			// After a field is chosen, only the other list is re-extracted. 0x80 refreshes part
			// numbers and 0x100 refreshes order numbers.
			if (tmpId == 0x80) {
				await SgtdMgr.ExtractPartsNumber(ext);
			}
			if (tmpId == 0x100) {
				await SgtdMgr.ExtractOrderNumber(ext);
			}

			if (IsDebugLog) {
				Console.WriteLine("********CmnSuggestedDelivery(End)********");
			}

			// Notification for updating the suggest list
			UpdateSuggestListTrigger2.Value++;
		}

		/// <summary>
		/// Invokes when suggested data was selected.
		/// </summary>
		/// <param name="data">SuggestResult</param>
		private async void OnSuggested(SuggestResult data)
		{
			if (IsDebugLog)
			{
				Console.WriteLine("********OnSuggested********");
			}

			await CmnSuggested(data.Id, data.Key);
		}
		private async Task CmnSuggested(int id, String key)
		{
			if (IsDebugLog) {
				Console.WriteLine("********CmnSuggested(Start)********");
			}

			var ext = new SuggestManager.SuggestExtract {
				Pin = CoreMgr.CReport.Pin,
				ModelCode = CoreMgr.CReport.ModelCode,
				ModelName = CoreMgr.CReport.ModelName,
				SerialNumber = CoreMgr.CReport.SerialNumber,
				CustomerCode = CoreMgr.CReport.CustomerCode,
				CustomerName = CoreMgr.CReport.CustomerName
			};

			// The 0x0200 bit is cleared so the switch sees the plain field id. For example, 0x0208
			// becomes 0x08. The bit is still read from the raw id below.
			var tmpId = id & ~0x0200;
			var isManualEntry = false;

			switch (tmpId) {
				case 0x01:
				{
					// Get
					var m = await SgtMgr.GetMachineDataByPin(key);
					if (m != null) {
						CoreMgr.SetParameters(m);
					}
				}
				// A PIN selection fills the report from the machine data and returns at once. It
				// skips the re-extraction and never bumps UpdateSuggestListTrigger.
				return;
				case 0x08:
				{
					var m = await SgtMgr.GetMachineDataByModel(ext.ModelCode, key);
                    if (m != null) {
                        CoreMgr.SetParameters(m);
                        return;
                    }
					// The manual-entry flag is only set when no machine matches the model and
					// serial. It only affects the customer extraction.
					isManualEntry = ((id & 0x200) == 0x200);
				}
				break;
				case 0x02:
				{
					string modelCode = GetCode(key);
					string modelName = GetName(key);
					// Get
					var m = await SgtMgr.GetMachineDataByModel(modelCode, ext.SerialNumber);
					if (m != null) {
						CoreMgr.SetParameters(m);
						return;
					}
					// With no match, the model code and name are copied into both the report and
					// the extract, so the lists below are filtered by the new model.
					CoreMgr.CReport.ModelCode = modelCode;
					ext.ModelCode = modelCode;
					CoreMgr.CReport.ModelName = modelName;
					ext.ModelName = modelName;
				}
				break;
				case 0x04:
				{
					String code = GetCode(key);
					String name = GetName(key);
					CoreMgr.CReport.ModelCode = code;
					ext.ModelCode = code;
					CoreMgr.CReport.ModelName = name;
					ext.ModelName = name;
				}
				break;
				case 0x10:
				case 0x20:
				{
					String code = GetCode(key);
					String name = GetName(key);
					CoreMgr.CReport.CustomerCode = code;
					ext.CustomerCode = code;
					CoreMgr.CReport.CustomerName = name;
					ext.CustomerName = name;
				}
				break;
			}

			if (IsDebugLog) {
				Console.WriteLine("CmnSuggested tmpId: {0}, CoreMgr.CReport.CustomerCode: {1} CoreMgr.CReport.CustomerName: {2}.", tmpId, CoreMgr.CReport.CustomerCode, CoreMgr.CReport.CustomerName);
				Console.WriteLine("CmnSuggested tmpId: {0}, CoreMgr.CReport.ModelCode: {1} CoreMgr.CReport.ModelName: {2}.", tmpId, CoreMgr.CReport.ModelCode, CoreMgr.CReport.ModelName);
			}

			// Each list is re-extracted except the one the user just picked from. Model is skipped
			// for 0x02 and 0x04, serial for 0x08, and customer for 0x10 and 0x20.
			if (tmpId != 0x02 && tmpId != 0x04) {
				await SgtMgr.ExtractModel(ext);
			}
			if (tmpId != 0x08) {
				await SgtMgr.ExtractSerialNumber(ext);
			}
			if (tmpId != 0x10 && tmpId != 0x20) {
				await SgtMgr.ExtractCustomer(ext, isManualEntry);
			}

			if (IsDebugLog) {
				Console.WriteLine("********CmnSuggested(End)********");
			}

			// Notification for updating the suggest list
			UpdateSuggestListTrigger.Value++;
		}

		private async Task OnDataLoadedDeliveryInfoAsync(IList<ResponseModelDeliveryInfoSearch.Data> elements)
		{
			if (IsDebugLog)
			{
				Console.WriteLine("OnDataLoaded In DeliveryInfo");
			}

			await SuggestDeliveryInfoManeger.UpdateSuggestDeliveryInfoDataAll(elements);
			// suggest
			await SuggestDeliveryInfoManeger.GetInstance().Initialize();
		}

		/// <summary>
		/// Shows a dialog for an error while communicating with the server.
		/// </summary>
		/// <param name="operationId">operaition id</param>
		/// <param name="errorCode">error code</param>
		/// <param name="errorMsg">Error message</param>
		public async Task ErrorOperation(int operationId, String errorCode, String errorMsg)
		{
			// "Unauthorized" is treated as a session timeout and gets its own dialog. Every other
			// code shows the raw server message.
			if (errorCode == "Unauthorized") {
				// Session timeout
				await ShowDialogAsync(DialogId.Session_Timedout_4105);
			} else {
				// Error dialog
				await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
			}
		}

	}
}
