/*
 * Searches for machines near the device's current position, nearest first, and shows them in a
 * bindable list. A search starts on navigation, on pull-to-refresh or from the footer's re-search
 * button. SearchByLocation checks connectivity and location state, then may run a coordinate
 * conversion on the shared RestManager before running the list search. The conversion handler
 * passes its output back through the chinaLatitude/chinaLongitude fields, so the conversion must
 * finish before those fields are read. Destroy sets MachineList to null so that a search answer
 * arriving later is dropped.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using Reactive.Bindings;
using System.Reactive.Linq;
using GarteLix.Network;
using GarteLix.Network.Model;

using Prism.Commands;
using Prism.Services;
using Prism.Navigation;
using SoltaRen.Interfaces;
using SoltaRen.Utils;
using SoltaRen.Models;
using System.Net.Http;
using SoltaRen.Network.Operations;
using SoltaRen.Network.Model;
using System.Linq;

namespace SoltaRen.ViewModels
{
    public class SearchByLocationPageViewModel : SearchPageViewModelBase
    {
        private static readonly bool IsDebugLog = Consts.BuildConfig.IsDebug;

        /// <summary>
        /// The sort key, offset and page size are sent with the only request this page makes: at
        /// most 50 entries from entry 1, by ascending distance. No following page is ever
        /// requested.
        /// </summary>
        private const string SortKey = "distance,asc";
        private const int Offset = 1;
        private const int MaxNumber = 50;

        /// <summary>
        /// Set from MachineList.Count after results are appended. An empty answer leaves it
        /// unchanged.
        /// </summary>
        int _machineCount;
        bool _isRefreshing;

        // 変換された中国緯度経度
        double chinaLatitude = 0.0;
        /// <summary>
        /// Written only by the conversion handler and read right after a NoContent conversion. If
        /// the answer holds no points, both fields keep their previous values, which are 0.0 before
        /// the first conversion.
        /// </summary>
        double chinaLongitude = 0.0;

        public ReactiveCollection<ResponseModelCommonMachineListSearch.Data> MachineList { get; set; } = new ReactiveCollection<ResponseModelCommonMachineListSearch.Data>();
        /// <summary>
        /// A new command is built on each read. Its action calls SearchByLocation without awaiting
        /// it, so the refresh spinner is stopped by IsRefreshing being reset inside the search.
        /// </summary>
        public System.Windows.Input.ICommand PullToRefreshCommandAsync { get { return new DelegateCommand(SubSearchByLocation); } }
        /// <summary>
        /// The footer passes its button type. OnClicked maps ReSearch to a fresh location search
        /// and OtherManufacturer to the base class's offline search.
        /// </summary>
        public AsyncReactiveCommand<Controls.Cell.LocationSearchFooter.ButtonType> OnReSearchClickedCommandAsync { get; } = new AsyncReactiveCommand<Controls.Cell.LocationSearchFooter.ButtonType>();
        public ReactiveCommand<ResponseModelCommonMachineListSearch.Data> OnMapClickedCommand { get; } = new ReactiveCommand<ResponseModelCommonMachineListSearch.Data>();

        public ApplicationManager AppMgr { get; } = ApplicationManager.Instance;

        public TabbedSearchPageViewModelBase.Parameters Params { get; } = TabbedSearchPageViewModelBase.Parameters.Instance;

        public int MachineCount
        {
            get { return _machineCount; }
            set
            {
                SetProperty(ref _machineCount, value);
            }
        }
        /// <summary>
        /// Every exit from SearchByLocation sets this back to false, including the offline,
        /// location-check and conversion-failure returns.
        /// </summary>
        public bool IsRefreshing
        {
            get { return _isRefreshing; }
            set
            {
                SetProperty(ref _isRefreshing, value);
            }
        }

        public SearchByLocationPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService)
        {
            // DisposableCollectionに登録せず、最初に購読だけ行う
            OnReSearchClickedCommandAsync.Subscribe(async x => await OnClicked(x));
            CompositDisposable.Add(OnReSearchClickedCommandAsync);

            // DisposableCollectionに登録せず、最初に購読だけ行う
            OnMapClickedCommand.Subscribe(x => OnMapClicked(x));

            // Event登録解除
            CompositDisposable.Add(OnMapClickedCommand);

            CompositDisposable.Add(MachineList);
        }

        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            SearchByLocation();
        }

        private void SubSearchByLocation()
        {
            SearchByLocation();
        }

        /// <summary>
        /// Button types other than the two handled here do nothing.
        /// </summary>
        private async Task OnClicked(Controls.Cell.LocationSearchFooter.ButtonType type)
        {
            switch (type)
            {
                case Controls.Cell.LocationSearchFooter.ButtonType.ReSearch:
                    await SearchByLocation();
                    break;
                case Controls.Cell.LocationSearchFooter.ButtonType.OtherManufacturer:
                    await SearchTargetMachineOffline(null);
                    break;
            }
        }

        /// <summary>
        /// The URI is built from the user settings and the tapped row, then handed to the platform
        /// browser service.
        /// </summary>
        private void OnMapClicked(ResponseModelCommonMachineListSearch.Data item)
        {
            var geo = Util.CreateMapUri(AppMgr.ApplicationUserSettings, item);

            // 地図アプリ起動
            var service = GetDependencyService().Get<IWebBrowserService>();
            service.Open(geo);
        }

        // 地図空間検索のレスポンス処理
        async Task OnDataLoadedAsync_CommonMachineListSearch(int hitCount, IList<ResponseModelCommonMachineListSearch.Data> elements)
        {
            // The page was destroyed while the request was in flight.
            if (MachineList == null)
            {
                return;
            }

            // SearchByLocation has already cleared the list, so an empty answer leaves the page
            // empty, shows the no-results message and keeps the old MachineCount.
            if (0 == elements.Count)
            {
                await ShowDialogAsync(Resx.AppResources.Common_Message_27);
                return;
            }

            foreach (var s in elements)
            {
                MachineList.Add(s);
            }

            // For example, after a clear and 12 returned elements, MachineCount becomes 12.
            MachineCount = MachineList.Count;
        }

        public override void Destroy()
        {
            base.Destroy();

            // 蓄積したデータをクリア
            MachineList.Clear();

            // A search answer that arrives after Destroy finds the list null and is dropped.
            MachineList = null;
        }

        /// <summary>
        /// Runs the steps in a fixed order: online check, location check, optional conversion, list
        /// search. Each failed check returns before the indicator is shown and before the list is
        /// cleared.
        /// </summary>
        private async Task SearchByLocation()
        {
            if (false == IsOnline())
            {
                IsRefreshing = false;
                await ShowDialogAsync(Resx.AppResources.Common_Message_02);
                return;
            }

            if (false == CheckLocationFunction())
            {
                IsRefreshing = false;
                return;
            }

            // Shown only after both checks pass, so the early returns above need not hide it.
            ShowIndicator();

            var latitude = ApplicationManager.Instance.ApplicationDeviceStatus.Latitude;
            var longitude = ApplicationManager.Instance.ApplicationDeviceStatus.Longitude;

            var mgr = RestManager.GetInstance();

            // 地図位置情報提供設定がOFFの場合、北京超図取得API格納
            if (false == AppMgr.ApplicationUserSettings.CanSendLocationInfo)
            {
                // When the user has disabled sending location, the device coordinates are
                // converted first and only the converted values are sent to the search.
                BeijingSuperMapConvertPointOperation beijingOps =
                    new BeijingSuperMapConvertPointOperation(new BeijingSuperMapConvertPointOperation.Args.Builder()
                                                                .SetLatitude(latitude)
                                                                .SetLongitude(longitude)
                                                                .SetFrom("gps")
                                                                .SetTo("gcj02ll")
                                                                .Build());
                // The conversion and the search run one after the other on the same RestManager
                // instance, so the conversion must complete before SetOperation is called for the
                // search.
                beijingOps.OnDataLoadedAsync += OnDataLoadingBeijingSuperMapConvertPointOperation;
                mgr.SetOperation(beijingOps);

                var ret_bso = await mgr.StartAsync();
                // The conversion counts as successful only on 204 NoContent. Any other status
                // hides the indicator and stops without searching.
                if (HttpStatusCode.NoContent != ret_bso)
                {
                    IsRefreshing = false;
                    HideIndicator();
                    return;
                }

                // These are the values the handler last stored. A NoContent answer whose result is
                // null or empty leaves the earlier values in place.
                latitude = chinaLatitude;
                longitude = chinaLongitude;

            }

            // The list is cleared only once the search is about to run, so a failed check or
            // conversion keeps the previous results on screen. The page may have been destroyed
            // during the conversion.
            MachineList?.Clear();

            CommonMachineListSearchOperation ops =
                new CommonMachineListSearchOperation(new CommonMachineListSearchOperation.Args.Builder()
                                                            .SetLatitude(latitude).SetLongitude(longitude)
                                                            .SetRadius(AppMgr.ApplicationSettings.LocationSearchRadiusAsValue)
                                                            .SetOffset(Offset).SetMaxNumber(MaxNumber)
                                                            .SetSortKey(SortKey)
                                                            .Build());
            ops.OnDataLoadedAsync += OnDataLoadedAsync_CommonMachineListSearch;
            mgr.SetOperation(ops);
            // The error handler is attached only for the search call and is removed as soon as it
            // returns, so it does not stay on the shared manager.
            mgr.OnErrored += ErrorOperation;

            var ret = await mgr.StartAsync();
            mgr.OnErrored -= ErrorOperation;

            IsRefreshing = false;

            HideIndicator();

            //ブラック・リストにヒットする通信
            if (HttpStatusCode.NetworkAuthenticationRequired == ret)
            {
                await ShowDialogAsync(Resx.AppResources.Common_Message_04);
            }
        }

        /// <summary>
        /// 北京超図ポイント変換API処理
        /// </summary>
        /// <param name="result"></param>
        /// <returns></returns>
        async Task OnDataLoadingBeijingSuperMapConvertPointOperation(ResponseModelBeijingSuperMapConvertPoint[] result)
        {
            if (null != result)
            {
                if (0 < result.Length)
                {
                    // Only the first point of the answer is used, and any later entries are
                    // ignored.
                    chinaLatitude = result[0].X;
                    chinaLongitude = result[0].Y;

                }

            }
        }

        /// <summary>
        /// 位置情報、機能の設定を判定
        /// </summary>
        /// <returns></returns>
        private bool CheckLocationFunction()
        {
            // Permissionが拒否されてる場合
            if (false == GetDependencyService().Get<IApplicationUtil>().IsLocationGranted())
            {
                // A denied permission returns false without a dialog, unlike the two checks below.
                return false;
            }

            // 位置情報機能が無効の場合
            if (false == ApplicationManager.Instance.ApplicationDeviceStatus.IsLocationListening)
            {
                // The dialog is not awaited, so false is returned at once and the caller ends the
                // search.
                ShowDialogAsyncOnUi(Resx.AppResources.Common_Message_09);
                return false;
            }

            // 位置情報が不正な場合
            if (false == ApplicationManager.Instance.ApplicationDeviceStatus.IsLocationAvailable)
            {
                ShowDialogAsyncOnUi(Resx.AppResources.Common_Message_03);
                return false;
            }

            return true;
        }
    }
}
