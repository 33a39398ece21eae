/*
 * Shared base for the Prism view models. It receives Prism's navigation callbacks and routes them
 * by navigation mode to New and Back hooks that subclasses override. It also wraps the dialog,
 * indicator and navigation services and handles the hardware back button. Dialog answers come back
 * from DialogCreator as integers, and 1 or -1 is routed to positive or negative hooks keyed by
 * dialog id. Anything registered in CompositDisposable is released in Destroy. The three injected
 * services are held for the view model's lifetime, and the indicator and network checks resolve
 * IApplicationUtil again on every call.
 */
using System.Diagnostics;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Utils;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SoltaRen.Base
{
    public class ViewModelBase : BindableBase, INavigationAware, IDestructible, IConfirmGoBack
    {
        /// <summary>
        /// Evaluated once for the type. All three build settings must be on for any Debug.WriteLine
        /// in this class to run.
        /// </summary>
        private static readonly bool IsDebugLog = 
            BuildConfig.IsDebug && BuildConfig.IsDebugLogOutputOn &&
            BuildConfig.DebugLogOutputObjects.HasFlag(TargetData.Base);

        /// <summary>
        /// Subscriptions added here are disposed together in Destroy. After that, Rx's
        /// CompositeDisposable disposes any item added to it straight away.
        /// </summary>
        protected CompositeDisposable CompositDisposable { get; } = new CompositeDisposable();

        /// <summary>
        /// Starts true. While it is false, OnBackButtonPressed returns false right after the
        /// indicator check.
        /// </summary>
        private bool _isAnyControlEnabled = true;

        protected const string BackFromKey = "KeyBackFrom";

        private readonly INavigationService _navigationService;
        private readonly IPageDialogService _pageDialogService;
        private readonly IDependencyService _dependencyService;

        /// <summary>
        /// Subclasses can only set it. It defaults to false, and only a view model that sets it
        /// true gets the exit dialog when back is pressed.
        /// </summary>
        protected bool IsTopPage { private get; set; }

        public bool IsAnyControlEnabled
        {
            get => _isAnyControlEnabled;
            // BindableBase.SetProperty raises PropertyChanged only when the new value differs from
            // the stored one.
            set => SetProperty(ref _isAnyControlEnabled, value);
        }

        protected ViewModelBase(INavigationService navigationService,
            IPageDialogService pageDialogService, IDependencyService dependencyService)
        {
            _navigationService = navigationService;
            _pageDialogService = pageDialogService;
            _dependencyService = dependencyService;
        }

        #region INavigationAware

        /// <summary>
        /// 画面から離れる時に実行する
        /// </summary>
        public virtual void OnNavigatedFrom(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatedFrom));
            }
        }

        /// <summary>
        /// 画面に遷移する直前に実行する
        /// </summary>
        public virtual void OnNavigatingTo(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatingTo));
            }

            // Any mode other than Back or New calls no hook.
            var mode = parameters.GetNavigationMode();
            switch (mode)
            {
                case NavigationMode.Back:
                    OnNavigatingToBack(parameters);
                    break;
                case NavigationMode.New:
                    OnNavigatingToNew(parameters);
                    break;
            }
        }

        /// <summary>
        /// 次の画面が新規の場合、サブクラスが処理の詳細実装を行う
        /// </summary>
        protected virtual void OnNavigatingToNew(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatingToNew));
            }
        }

        /// <summary>
        /// 次の画面が戻りの場合、サブクラスが処理の詳細実装を行う
        /// </summary>
        protected virtual void OnNavigatingToBack(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatingToBack));
            }
        }

        /// <summary>
        /// ViewModelの開始時に実行する
        /// </summary>
        public virtual void OnNavigatedTo(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatedTo));
            }

            var mode = parameters.GetNavigationMode();
            switch (mode)
            {
                // For both modes the synchronous hook runs first. The async hook is then started
                // but not awaited, so OnNavigatedTo returns once that hook first yields. The
                // hook's Task, including any exception it holds, is not observed here.
                case NavigationMode.Back:
                    OnNavigatedToBack(parameters);
                    OnNavigatedToBackAsync(parameters);
                    break;
                case NavigationMode.New:
                    OnNavigatedToNew(parameters);
                    OnNavigatedToNewAsync(parameters);
                    break;
            }
        }

        /// <summary>
        /// ページの開始時に実行する、次の画面が新規の場合、サブクラスが処理の詳細実装を行う
        /// 同期的に初期化を行いたい場合はこのメソッドを利用する
        /// </summary>
        protected virtual void OnNavigatedToNew(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatedToNew));
            }
        }

        /// <summary>
        /// ページの開始時に実行する、次の画面が新規の場合、サブクラスが処理の詳細実装を行う
        /// ユーザに初期化の待ち時間があることを知らせたい場合はこちらのメソッド
        /// </summary>
        protected virtual async Task OnNavigatedToNewAsync(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatedToNewAsync));
            }
        }

        /// <summary>
        /// ページの開始時に実行する、次の画面が戻りの場合、サブクラスが処理の詳細実装を行う
        /// 同期的に初期化を行いたい場合はこのメソッドを利用する
        /// </summary>
        protected virtual void OnNavigatedToBack(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatedToBack));
            }
        }

        /// <summary>
        /// ページの開始時に実行する、次の画面が戻りの場合、サブクラスが処理の詳細実装を行う
        ///ユーザに初期化の待ち時間があることを知らせたい場合はこちらのメソッド
        /// </summary>
        protected virtual async Task OnNavigatedToBackAsync(NavigationParameters parameters)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnNavigatedToBackAsync));
            }
        }

        /// <summary>
        /// 画面が消去される際に呼ばれるメソッド
        /// リソースの解放などの処理を記述できる
        /// </summary>
        public virtual void Destroy()
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(Destroy));
            }

            // Overrides must call base.Destroy or the disposables stay alive. A second Dispose on
            // a CompositeDisposable does nothing.
            CompositDisposable.Dispose();
        }

        #endregion

        #region  UIを操作する処理

        /// <summary>
        /// ダイアログなどを潰して進行中のキューを表示する。
        /// </summary>
        protected void ShowIndicator()
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(ShowIndicator));
            }

            // IApplicationUtil is resolved from the dependency service on each call rather than
            // kept in a field.
            var util = _dependencyService.Get<IApplicationUtil>();
            util.ShowIndicator();
        }

        /// <summary>
        /// 進行中のキューを非表示にする
        /// </summary>
        protected void HideIndicator()
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(HideIndicator));
            }

            var util = _dependencyService.Get<IApplicationUtil>();
            util.HideIndicator();
        }

        /// <summary>
        /// ダイアログを表示する
        /// ダイアログが閉じた時の呼ばれるコールバックメソッドが無いタイプのダイアログ表示メソッド
        /// </summary>
        protected async Task ShowDialogAsync(string title, string message)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(ShowDialogAsync));
            }

            // The title-and-message form calls none of the dialog-closed hooks; it only waits for
            // the dialog to close.
            await DialogCreator.ShowDialog(_pageDialogService, title, message);
        }

        /// <summary>
        /// メッセージだけのダイアログを表示する（確認タイトル）
        /// </summary>
        protected Task ShowDialogAsync(string message) => ShowDialogAsync(Resx.AppResources.Common_DialogTitle_Confirm, message);

        /// <summary>
        /// メッセージだけのダイアログを待たずに表示する
        /// </summary>
        protected async void ShowDialogAsyncOnUi(string message) => await ShowDialogAsync(message);

        /// <summary>
        /// ダイアログを表示する
        /// ダイアログが閉じた時の呼ばれるコールバック（OnDialogClosedAsyncWithPositive/WithNegative）で処理詳細を実装する
        /// </summary>
        protected async void ShowDialogAsyncOnUi(int dialogId)
        {
            // This is async void, so the caller goes on immediately. An exception after the await
            // surfaces on the synchronization context instead of reaching the caller.
            await ShowDialogAsync(dialogId);
        }

        /// <summary>
        /// ダイアログを表示する
        /// ダイアログが閉じた時の呼ばれるコールバック（OnDialogClosedAsyncWithPositive/WithNegative）で処理詳細を実装する
        /// </summary>
        protected async Task ShowDialogAsync(int dialogId)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(ShowDialogAsync));
            }

            // DialogCreator returns an integer, and only 1 and -1 are routed to hooks.
            var result = await DialogCreator.ShowDialog(_pageDialogService, dialogId);

            // For example, a result of 1 runs OnDialogClosedWithPositive and then awaits
            // OnDialogClosedAsyncWithPositive with the same dialog id. Any other value, such as 0,
            // returns without calling a hook.
            switch (result)
            {
                case 1:
                    OnDialogClosedWithPositive(dialogId);
                    await OnDialogClosedAsyncWithPositive(dialogId);
                    break;
                case -1:
                    OnDialogClosedWithNegative(dialogId);
                    await OnDialogClosedAsyncWithNegative(dialogId);
                    break;
            }
        }

        public async Task<int> ShowDialogAsyncForResult(int dialogId)
        {
            // Returns the raw result and calls none of the dialog-closed hooks, so the caller must
            // interpret it.
            return await DialogCreator.ShowDialog(_pageDialogService, dialogId);
        }

        public async Task<int> ShowActionSheetAsyncForResult(int dialogId)
        {
            // Passes null for items, and DialogCreator.ShowActionSheet decides how null is
            // handled.
            return await ShowActionSheetAsyncForResult(dialogId, null);
        }

        public async Task<int> ShowActionSheetAsyncForResult(int dialogId, string[] items)
        {
            // The selection value from DialogCreator goes back to the caller unchanged.
            return await DialogCreator.ShowActionSheet(_pageDialogService, dialogId, items);
        }

        #endregion

        #region 画面遷移処理

        /// <summary>
        /// 指定した画面に遷移する
        /// </summary>
        protected async Task NavigateAsync(string pageName)
        {
            await _navigationService.NavigateAsync(pageName);
        }

        /// <summary>
        /// 指定した画面に遷移する
        /// </summary>
        protected async Task NavigateAsync(string pageName, NavigationParameters parameters)
        {
            await _navigationService.NavigateAsync(pageName, parameters);
        }

        /// <summary>
        /// 指定した画面にモーダル指定で遷移する
        /// </summary>
        protected async Task NavigateAsync(string pageName, NavigationParameters parameters, bool useModalNavigation)
        {
            await _navigationService.NavigateAsync(pageName, parameters, useModalNavigation);
        }

        /// <summary>
        /// 指定した画面に遷移する
        /// </summary>
        protected async Task NavigateAsyncWithoutAnimation(string pageName)
        {
            // Prism's trailing arguments are parameters, modal flag and animation flag, here
            // meaning no parameters, non-modal and not animated.
            await _navigationService.NavigateAsync(pageName, null, false, false);
        }

        /// <summary>
        /// 指定した画面に遷移する
        /// </summary>
        protected async Task NavigateAsyncWithoutAnimation(string pageName, NavigationParameters parameters)
        {
            // Same as the overload above but with parameters. It is still non-modal and not
            // animated.
            await _navigationService.NavigateAsync(pageName, parameters, false, false);
        }

        public async Task NavigateAsyncToLoginPage()
        {
            // Logout runs before navigation, so the session is already cleared if navigation
            // throws. The leading slash makes this an absolute Prism navigation, which replaces
            // the whole stack with LoginPage.
            ApplicationManager.Instance.Logout();
            await _navigationService.NavigateAsync("/LoginPage");
        }

        /// <summary>
        /// 前のページに戻る
        /// </summary>
        protected async Task GoBackAsync()
        {
            await _navigationService.GoBackAsync();
        }

        /// <summary>
        /// 前のページに戻る
        /// </summary>
        protected async Task GoBackAsyncWithoutAnimation()
        {
            // The arguments are parameters, modal flag and animation flag: none, non-modal and not
            // animated.
            await _navigationService.GoBackAsync(null, false, false);
        }

        /// <summary>
        /// 指定のパラメータをもって前のページに戻る
        /// </summary>
        protected async Task GoBackAsync(NavigationParameters parameters)
        {
            await _navigationService.GoBackAsync(parameters);
        }

        #endregion

        /// <summary>
        /// Dependency Serviceを返す
        /// ViewModel以外から利用したい場合に利用する
        /// 可能な限り自前実装からの利用は避ける
        /// </summary>
        public IDependencyService GetDependencyService()
        {
            return _dependencyService;
        }

        /// <summary>
        /// ダイアログが終了した時点のハンドリング（ボタン押下最優先、画面遷移などの通常処理）を行う
        /// </summary>
        protected virtual async Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            // A positive answer on dialog id 1 exits the application. An override that skips the
            // base call loses this behaviour.
            switch (dialogId)
            {
                // アプリケーションの終了
                case 1:
                    await Exit();
                    break;
            }
        }

        /// <summary>
        /// ダイアログが終了した時点のハンドリング（ボタン押下最優先、画面遷移などの通常処理）を行う
        /// </summary>
        protected virtual void OnDialogClosedWithPositive(int dialogId)
        {
        }

        /// <summary>
        /// ダイアログが終了した時点のハンドリング（ボタン押下最優先、画面遷移などの通常処理）を行う
        /// </summary>
        protected virtual async Task OnDialogClosedAsyncWithNegative(int dialogId)
        {
        }

        /// <summary>
        /// ダイアログが終了した時点のハンドリング（ボタン押下最優先、画面遷移などの通常処理）を行う
        /// </summary>
        protected virtual void OnDialogClosedWithNegative(int dialogId)
        {
        }

        protected virtual void OnActionSelected(int dialogId, int selectedIndex)
        {
        }

        protected virtual async Task OnActionSelectedAsync(int dialogId, int selectedIndex)
        {
        }

        /// <summary>
        /// 戻るボタン押下の詳細処理を実装する
        /// </summary>
        public virtual bool OnBackButtonPressed()
        {
            // Indicator表示中は処理を行わない
            var util = _dependencyService.Get<IApplicationUtil>();
            // The checks run in this order: a visible indicator or disabled controls return false,
            // a page not marked as top returns true, and only a top page goes on to the exit
            // dialog.
            if (util.IsIndicatorShowing())
            {
                return false;
            }

            // コントロールが無効な状態も処理を行わない
            if (!IsAnyControlEnabled)
            {
                return false;
            }

            if (!IsTopPage)
            {
                return true;
            }

            // アプリケーション終了の確認
            ShowDialogAsync(DialogCreator.DialogIdExitApplication);
            // The exit dialog call above is not awaited, so false is returned while the dialog is
            // still open. The user's answer is handled later through the dialog-closed hooks.
            return false;
        }

        protected bool IsOnline()
        {
            var util = _dependencyService.Get<IApplicationUtil>();
            return util.IsOnline();
        }

        protected bool IsLoggedIn()
        {
            return ApplicationManager.Instance.IsLoggedIn;
        }

        protected bool CanUseWebApi()
        {
            // Being offline returns false before the login state is read. Both conditions must
            // hold, so online but logged out also gives false.
            if (!IsOnline())
            {
                return false;
            }

            return ApplicationManager.Instance.IsLoggedIn;
        }

        protected bool IsWifi()
        {
            var util = _dependencyService.Get<IApplicationUtil>();
            return util.IsWifi();
        }

        protected async Task Exit()
        {
            // 現在のプロパティの値を保存する
            await Xamarin.Forms.Application.Current.SavePropertiesAsync();
            
            // Runs only after SavePropertiesAsync has completed, so values in
            // Application.Current.Properties are persisted before Exit is called.
            var util = _dependencyService.Get<IApplicationUtil>();
            util.Exit();
        }
    }
}
