/*
 * Backs the menu page: it shows the signed-in user's name and company and routes menu button taps,
 * identified by ButtonId, to navigation, the help-manual download or logout. Every navigation from
 * the menu passes one static parameter set that closes the menu and marks the menu as the origin.
 * The help manual is fetched through the shared RestManager, decoded and saved to the user
 * directory, and OpenHelpManual later opens it by the same file name.
 */
using System.Threading.Tasks;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using SoltaRen.Utils;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;

namespace SoltaRen.ViewModels
{
    public class RootPageViewModel : Base.ViewModelBase
    {
        /// <summary>
        /// Values passed as command parameters; they are exposed through the Id properties below so
        /// the view can bind them to its buttons.
        /// </summary>
        public enum ButtonId
        {
            DataList = 0,
            Setting,
            Terms,
            News,
            ManualDownload,
            Logout,
            IntroductionMovie,
        }

        private static readonly bool IsDebugLog = false;

        private const string IsPresentedKey = "KeyIsPresented";
        private const string FromMenuPageKey = "KeyFromMenuPage";

        /// <summary>
        /// Static, so every instance shares one set, built by the first constructor call with
        /// IsPresented false and FromMenuPage true.
        /// </summary>
        private static NavigationParameters _navigationParameters;

        public ButtonId IdDataList { get; } = ButtonId.DataList;
        public ButtonId IdSetting { get; } = ButtonId.Setting;
        public ButtonId IdTerms { get; } = ButtonId.Terms;
        public ButtonId IdNews { get; } = ButtonId.News;
        public ButtonId IdManualDownload { get; } = ButtonId.ManualDownload;
        public ButtonId IdLogout { get; } = ButtonId.Logout;
        public ButtonId IdMovie { get; } = ButtonId.IntroductionMovie;

        public AsyncReactiveCommand<object> OnClickedCommandAsync { get; } = new AsyncReactiveCommand<object>();

        private bool _isPresented;
        public bool IsPresented
        {
            get { return _isPresented; }
            set { SetProperty(ref _isPresented, value); }
        }

        private string _loginUserName;
        public string LoginUserName
        {
            get { return _loginUserName; }
            set { SetProperty(ref _loginUserName, value); }
        }

        private string _loginUserCompanyName;
        public string LoginUserCompanyName
        {
            get { return _loginUserCompanyName; }
            set { SetProperty(ref _loginUserCompanyName, value); }
        }

        private bool _introductionMovieEnabled;
        public bool IntroductionMovieEnabled
        {
            get { return _introductionMovieEnabled; }
            set { SetProperty(ref _introductionMovieEnabled, value); }
        }

        private bool _manualDownloadEnabled;
        public bool ManualDownloadEnabled
        {
            get { return _manualDownloadEnabled; }
            set { SetProperty(ref _manualDownloadEnabled, value); }
        }

        public RootPageViewModel(
            INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            // Built once; later instances reuse the existing set.
            if (_navigationParameters == null)
            {
                _navigationParameters = new NavigationParameters();
                _navigationParameters.Add(IsPresentedKey, false);
                _navigationParameters.Add(FromMenuPageKey, true);
            }

            var appMgr = ApplicationManager.Instance;
            // Name and company are read once at construction; later changes to the user settings
            // are not reflected by this instance.
            LoginUserName = appMgr.ApplicationUserSettings.UserName;
            LoginUserCompanyName = appMgr.ApplicationUserSettings.CompanyName;

            OnClickedCommandAsync.Subscribe(async x => await OnClicked(x));
            CompositDisposable.Add(OnClickedCommandAsync);
        }

        private async Task OnClicked(object param)
        {
            // Parameters that are not a ButtonId are ignored, as are ButtonId values without a
            // case, such as News and IntroductionMovie.
            if (param is ButtonId apw)
            {
                switch (apw)
                {
                    case ButtonId.DataList:
                        // Each menu destination starts its own NavigationPage and receives the
                        // shared parameters.
                        await NavigateAsync("NavigationPage/ReportListPage", _navigationParameters);
                        break;
                    case ButtonId.Setting:
                        await NavigateAsync("NavigationPage/SettingPage", _navigationParameters);
                        break;
                    case ButtonId.Terms:
                        await NavigateAsync("NavigationPage/TermsOfServicePage", _navigationParameters);
                        break;
                    case ButtonId.ManualDownload:
                        // OK downloads the manual first; any other answer opens the copy already
                        // on the device, which shows an error dialog when no file exists.
                        var result1 = await ShowDialogAsyncForResult(DialogManager.DialogIdCmnManualDownloadConfim);
                        if (PageDialogService.OK_RESULT == result1)
                        {
                            await CmnManualDownload();
                        }
                        else
                        {
                            await OpenHelpManual();
                        }

                        break;
                    case ButtonId.Logout:
                        // Logout proceeds only on OK.
                        var result2 = await ShowDialogAsyncForResult(DialogManager.LogoutConfirmationDialogId);
                        if (PageDialogService.OK_RESULT == result2)
                        {
                            await Logout();
                        }

                        break;
                    default:
                        break;
                }
            }
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // The manual download entry is disabled for customer users and enabled for everyone
            // else; it is re-evaluated on every navigation to this page.
            ManualDownloadEnabled = ApplicationManager.Instance.ApplicationUserSettings.IsCustomer ? false : true;
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            if (parameters.ContainsKey(IsPresentedKey))
            {
                // Writes the backing field directly, so no property-changed notification is raised
                // for this value.
                _isPresented = parameters.GetValue<bool>(IsPresentedKey);
            }
        }

        private async Task CmnManualDownload()
        {
            ShowIndicator();
            // The manual is requested in the device's current language.
            var currentLg = ApplicationManager.Instance.ApplicationDeviceStatus.CurrentLanguage;

            var args = new CommonHelpManualDownloadOperation.Args.Builder()
                .SetLangId(currentLg)
                .Build();

            var operation = new CommonHelpManualDownloadOperation(args);
            operation.OnDataLoadedAsync += OnDataLoaded;

            var mgr = GarteLix.Network.RestManager.GetInstance();
            mgr.SetOperation(operation);
            mgr.OnErrored += ErrorOperation;
            var ret = await mgr.StartAsync();
            mgr.OnErrored -= ErrorOperation;
            HideIndicator();

            // A connection failure gets its own dialog; otherwise, unless the shared manager
            // reports cancellation, the user is offered to open the downloaded manual.
            if (ret == SoltaRen.Network.ResultDefine.ConnectionFailed)
            {
                await ShowDialogAsync(DialogManager.DialogIdErrorConnectionFailed);
            }
            else if (!GarteLix.Network.RestManager.GetInstance().Canceled)
            {
                var resultManualDownload = await ShowDialogAsyncForResult(DialogManager.DialogIdCmnManualDownload);
                if (PageDialogService.OK_RESULT == resultManualDownload)
                {
                    await OpenHelpManual();
                }
            }
        }

        private async Task OpenHelpManual()
        {
            var dependencyService = GetDependencyService();
            // Opens the PDF that OnDataLoaded saved under the same file name; the two error codes
            // map to the not-found and cannot-open dialogs, and other results show nothing.
            var ret = dependencyService.Get<IApplicationUtil>().OpenPdf(null, GarteLix.Common.FileNames.ShotHelpManual);
            if (ret == ConstValues.ReturnErrorFileNotFound)
            {
                await ShowDialogAsync(DialogManager.DialogIdManualNotFound);
            }
            else if (ret == ConstValues.ReturnErrorNothingApplicationFound)
            {
                await ShowDialogAsync(DialogManager.DialogIdCantOpenManual);
            }
        }

        private async Task Logout()
        {
            // The session is cleared before the absolute navigation replaces the stack with the
            // login page.
            ApplicationManager.Instance.Logout();
            await NavigateAsync("/LoginPage");
        }

        private async Task OnDataLoaded(GarteLix.Network.Model.ResponseModelCommonHelpManualDownload result)
        {
            // The response carries the manual as Base64; it is decoded and written under
            // ConstValues.UserDir with the file name that OpenHelpManual reads.
            var byteSource = SoltaRen.Utils.Util.ConvertBase64ToByteArray(result.ManualBinary);
            var dependencyService = GetDependencyService();

            dependencyService.Get<IApplicationUtil>().SaveFile(byteSource, ConstValues.UserDir, GarteLix.Common.FileNames.ShotHelpManual);
        }

        public async Task ErrorOperation(int operationId, string errorCode, string errorMessage)
        {
            // Unauthorized errors get a dedicated dialog; all other errors show the server message
            // under the localized error title.
            if (errorCode == GarteLix.Network.Model.ResponseErrorModel.ErrorCodeUnauthorized)
            {
                await ShowDialogAsync(DialogManager.DialogIdNotAuthority);
            }
            else
            {
                await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMessage);
            }
        }
    }
}
