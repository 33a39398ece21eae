/*
 * Shared base for machine-search pages: it finds a machine either through the server or from list
 * data already on hand, then passes it on to report creation. An online search runs a
 * CommonMachineSearchOperation on the RestManager singleton, and that operation's data callback
 * fills SearchResult. An offline search builds SearchResult directly from a list row. Both paths
 * end in NavigateToCreateReportPage, which wraps SearchResult for the next page, so SearchResult
 * must be set before navigation runs.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using Prism.Navigation;
using Prism.Services;

using Reactive.Bindings;

namespace SoltaRen.ViewModels
{
    public class SearchPageViewModelBase : Base.ViewModelBase
    {
        /// <summary>
        /// 画面遷移.
        /// </summary>
        public AsyncReactiveCommand<ResponseModelCommonMachineListSearch.Data> OnItemSelectedCommandAsync { get; } =
            new AsyncReactiveCommand<ResponseModelCommonMachineListSearch.Data>();

        /// <summary>
        /// Machine found by the latest search. It is cleared at the start of each online search and
        /// filled only by the data callback. The offline path always sets it. A non-null value is
        /// what triggers navigation, and subclasses check it after awaiting a search.
        /// </summary>
        protected ResponseModelCommonMachineSearch.Data SearchResult;

        protected ResponseModelCommonReportSearch SearchResultReport;


        private static readonly bool IsDebugLog = BuildConfig.IsDebug;


        protected SearchPageViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService,
            IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService) {
            OnItemSelectedCommandAsync.Subscribe(OnItemSelected);
            CompositDisposable.Add(OnItemSelectedCommandAsync);
        }

        /// <summary>
        /// 行が選択された時のイベントハンドラ.
        /// </summary>
        /// <param name="item">ListViewItemのデータ</param>
        /// <returns></returns>
        private async Task OnItemSelected(ResponseModelCommonMachineListSearch.Data item) {
            ShowIndicator();

            var model = item.ModelCode;
            var serial = item.SerialNumber;
            var pin = item.Pin;
            // Uses the server lookup when the Web API is usable. Otherwise the row's own fields
            // become the result without a server call.
            if (CanUseWebApi())
            {
                await SearchTargetMachine(model, serial, pin, null);
            }
            else
            {
                await SearchTargetMachineOffline(item);            
            }
        }

        /// <summary>
        /// All four criteria are optional and go to the builder as given, so a caller passes only
        /// what it has; for example, sticker: "123" leaves model, serial and PIN null.
        /// </summary>
        protected async Task SearchTargetMachine(
            string modelCode = null, 
            string serialNumber = null, 
            string pin = null,
            string sticker = null) {
            if (IsDebugLog) {
                Debug.WriteLine("*** DEBUG LOG *** " + GetType().Name + " SearchTargetMachine() called");
            }

            ShowIndicator();

            var mgr = RestManager.GetInstance();
            //ローカル出ない場所では、Serverへ
            var op = new CommonMachineSearchOperation(
						new CommonMachineSearchOperation.Args.Builder()
                            .SetModel(modelCode)
                            .SetSerial(serialNumber)
                            .SetPin(pin)
                            .SetSticker(sticker)
                            .Build());
            // SearchResult is set by this callback during StartAsync, so the checks below read the
            // first element of the response, or null when the response is null.
            SearchResult = null;
            // The callback runs during StartAsync, so SearchResult is final by the time the await
            // below returns.
            op.OnDataLoadedAsync += OnDataLoadedCommonMachineSearch;
            mgr.SetOperation(op);
            // The error handler is attached only for this call and removed right after, because
            // the manager is a shared singleton and other pages attach their own handlers.
            mgr.OnErrored += ErrorOperation;
            var rtn = await mgr.StartAsync();
            mgr.OnErrored -= ErrorOperation;
            HideIndicator();

            // An invalid refresh token gets its own dialog instead of navigation. A cancelled
            // request ends silently and leaves SearchResult for the caller to inspect.
            if (rtn == RestManager.ErrorCodeInvalidRefreshToken) {
                await ShowDialogAsync(PageDialogMessageType.RANT0004Error);
                return;
            }
            if (RestManager.GetInstance().Canceled) {
                return;
            }
            // Navigates only when the server returned a machine. With no hit the method returns
            // quietly, and callers decide what to show.
            if (SearchResult != null) {
                if (modelCode==null)modelCode = SearchResult.ModelCode;
                if (serialNumber == null)serialNumber = SearchResult.SerialNumber;

                await NavigateToCreateReportPage();
                return;
            }
        }

        /// <summary>
        /// Keeps only the first machine of the response. An empty list gives null through
        /// FirstOrDefault, and a null list leaves SearchResult as it was reset before the call.
        /// </summary>
        private async Task OnDataLoadedCommonMachineSearch(IList<ResponseModelCommonMachineSearch.Data> elements) {
            if (IsDebugLog) {
                Debug.WriteLine("*** DEBUG LOG *** " + GetType().Name + " OnDataLoadedCommonMachineSearch() called");
            }

            if (elements != null) {
                SearchResult = elements.FirstOrDefault();
            }
        }

        public async Task ErrorOperation(int operationId, string errorCode, string errorMsg) {
            // Hides the indicator and shows the server's message under the common error title. No
            // navigation follows an error.
            HideIndicator();
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);
        }

        protected async Task SearchTargetMachineOffline(ResponseModelCommonMachineListSearch.Data item) {
            if (IsDebugLog) {
                Debug.WriteLine("*** DEBUG LOG *** " + GetType().Name + " SearchTargetMachineOffline() called");
            }
            // Always builds a result, even for a null item, in which case every field keeps its
            // default. Navigation below therefore always runs.
            SearchResult = new ResponseModelCommonMachineSearch.Data();
            if (item != null) {
                SearchResult.Pin = item.Pin;
                SearchResult.ModelCode = item.ModelCode;
                SearchResult.ModelName = item.ModelName;
                SearchResult.SerialNumber = item.SerialNumber;
                SearchResult.CustomerCode = item.CustomerCode;
                SearchResult.CustomerName = item.CustomerName;
            }

            await NavigateToCreateReportPage();
            HideIndicator();
        }

        private async Task NavigateToCreateReportPage() {
            if (IsDebugLog) {
                Debug.WriteLine("*** DEBUG LOG *** " + GetType().Name + " NavigateToCreateReportPage()");
            }

            if (SearchResult != null) {
                var machineSearchResult = new MachineSearchResult(SearchResult);
                // BackFromKey marks the source as TabbedSearchPage, and the machine travels under
                // keyMachineSearchData.
                var param = new NavigationParameters
                {
                    {BackFromKey, "TabbedSearchPage"},
                    {"keyMachineSearchData", machineSearchResult}
                };
                // If the tabbed search page is enabled, the report page opens through the tabbed
                // search flow. Otherwise the result is returned to the previous page.
                if (ApplicationManager.Instance.ApplicationUserSettings.CanShowTabbedSearchPage) {
                    await TabbedSearchPageViewModelBase.Navigate("SearchByLocationPage", "CoreReportCreatePage", param);
                } else {
                    await GoBackAsync(param);
                }
            }

        }

        public class MachineSearchResult: ResponseModelCommonMachineSearch.Data {

            public bool HasRetroactive { get; set; }//retroactiveの有無。
            public int AlarmCount { get; set; }//アラーム件数
            public string RetroactiveInformation { get; set; }//retroactive情報。
            public string AlarmInformation { get; set; }//アラーム情報

            /// <summary>
            /// Copies the base fields and turns each null string into an empty one, so receivers
            /// need no null checks. CustomerRank is copied as is, and the four extra properties
            /// keep their defaults (false, 0, null, null).
            /// </summary>
            public MachineSearchResult(ResponseModelCommonMachineSearch.Data data) {
                base.Pin = data.Pin ?? string.Empty;
                base.ModelCode = data.ModelCode ?? string.Empty;
                base.ModelName = data.ModelName ?? string.Empty;
                base.SerialNumber = data.SerialNumber ?? string.Empty;
                base.OperatingTime = data.OperatingTime ?? string.Empty;
                base.CustomerCode = data.CustomerCode ?? string.Empty;
                base.CustomerName = data.CustomerName ?? string.Empty;
                base.CustomerAdNumber = data.CustomerAdNumber ?? string.Empty;
                base.CustomerRank = data.CustomerRank;
            }


            /// <summary>
            /// Lists the base fields followed by the four extra ones.
            /// </summary>
            public override string ToString() {
                return string.Format(
                    "[MachineSearchResult Pin={0}, ModelCode={1}, ModelName={2}, SerialNumber={3}, OperatingTime={4}, CustomerCode={5}, CustomerName={6}, CustomerAdNumber={7}, CustomerRank={8}, HasRetroactive={9}, AlarmCount={10}, RetroactiveInformation={11}, AlarmInformation={12}]",
                    Pin,
                    ModelCode,
                    ModelName,
                    SerialNumber,
                    OperatingTime,
                    CustomerCode,
                    CustomerName,
                    CustomerAdNumber,
                    CustomerRank,
                    HasRetroactive,
                    AlarmCount,
                    RetroactiveInformation,
                    AlarmInformation);
            }
        }
    }
}
