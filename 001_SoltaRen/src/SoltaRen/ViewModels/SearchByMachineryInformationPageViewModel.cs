/*
 * Lets the user search machines by PIN, model, serial, customer name or customer number, pick
 * entries from suggestion lists and page through the results. The footer's OnClicked chooses
 * Search, which sends a REST list search through the shared RestManager, or OfflineSearch, a local
 * search run on a worker thread, depending on CanUseWebApi. Both append to MachineList and compare
 * its count with the stored hit count to set IsNextSearchable. Picking a suggestion runs
 * CmnSuggested, which may fetch a full machine record and fill every field. It then re-extracts
 * the other suggestion lists and bumps UpdateSuggestListTrigger so the view reloads. The Set*
 * helpers stop writing once CompositDisposable is disposed.
 */
using System;
using System.Collections.Generic;
using System.Threading.Tasks;
using System.Reactive.Linq;
using Subjects = System.Reactive.Subjects;
using Reactive.Bindings;

using GarteLix.Network;
using GarteLix.Network.Model;

using Prism.Commands;
using Prism.Services;
using Prism.Navigation;
using SoltaRen.Models;
using SoltaRen.Utils;
using SoltaRen.Network.Operations;
using System.Linq;
using SoltaRen.Resx;

namespace SoltaRen.ViewModels
{
    public class SearchByMachineryInformationPageViewModel : SearchPageViewModelBase
    {
        private static readonly bool IsDebugLog = (Consts.BuildConfig.IsDebug ? false : false);

        private const string SortKey = "distance,asc";
        /// <summary>
        /// Page size for both the online and the offline search: each Search or NextSearch asks for
        /// at most 100 more entries.
        /// </summary>
        private const int SearchStep = 100;

        /// <summary>
        /// Backing field for Title. The constructor sets it only when the tabbed search page is not
        /// used, so otherwise it stays null.
        /// </summary>
        private string _Title;

        /// <summary>
        /// Suggestion key ids exposed as ints for the view. CmnSuggested compares incoming ids
        /// against these same values after removing the ModelDenyMask bits.
        /// </summary>
        public int SuggestKeyPin { get; } = (int)SuggestManager.SuggestKey.Pin;
        public int SuggestKeyModelCode { get; } = (int)SuggestManager.SuggestKey.ModelCode;
        public int SuggestKeyModelName { get; } = (int)SuggestManager.SuggestKey.ModelName;
        public int SuggestKeySerialNumber { get; } = (int)SuggestManager.SuggestKey.Serial;
        public int SuggestKeyCustomerCode { get; } = (int)SuggestManager.SuggestKey.CustomerCode;
        public int SuggestKeyCustomerName { get; } = (int)SuggestManager.SuggestKey.CustomerName;

        /// <summary>
        /// Collects results across pages. Its Count sets the offset of the next request, so
        /// clearing it (Close) makes the next search start from the first entry again.
        /// </summary>
        public ReactiveCollection<ResponseModelCommonMachineListSearch.Data> MachineList { get; set; } = new ReactiveCollection<ResponseModelCommonMachineListSearch.Data>();

        public AsyncReactiveCommand OnClickedCommandAsync { get; } = new AsyncReactiveCommand();
        public ReactiveProperty<bool> IsDispSearchResult { get; } = new ReactiveProperty<bool>();
        public ReactiveProperty<string> Pin { get; } = new ReactiveProperty<string>();
        public ReactiveProperty<string> ModelCode { get; } = new ReactiveProperty<string>();
        public ReactiveProperty<string> ModelName { get; } = new ReactiveProperty<string>();
        public ReactiveProperty<string> Serial { get; } = new ReactiveProperty<string>();
        public ReactiveProperty<string> CustomerCode { get; } = new ReactiveProperty<string>();
        public ReactiveProperty<string> CustomerName { get; } = new ReactiveProperty<string>();
        public ReactiveProperty<string> CustomerAdNumber { get; } = new ReactiveProperty<string>();

        public ReactiveCommand<SuggestResult> OnSuggestedCommand { get; } = new ReactiveCommand<SuggestResult>();

        public SuggestManager SgtMgr { get; } = SuggestManager.GetInstance();

        public ApplicationManager AppMgr { get; } = ApplicationManager.Instance;

        /// <summary>
        /// 更新通知トリガ管理
        /// 
        /// SuggestListViewクラスの変更通知をトリガーするためだけに利用する。
        /// （データ更新通知操作）
        /// </summary>
        public ReactiveProperty<int> UpdateSuggestListTrigger { get; } = new ReactiveProperty<int>();

        // Search機能管理
        // 2020/04/02 hitcount対応
        int MachineListSearchHitCount { get; set; }

        public string Title
        {
            get => _Title;
            set
            {
                SetProperty(ref _Title, value);
            }
        }

        /// <summary>
        /// True while more results may exist. It starts true, is set false on an empty page or once
        /// MachineList.Count equals the hit count, and is reset to true by Close.
        /// </summary>
        public ReactiveProperty<bool> IsNextSearchable { get; } = new ReactiveProperty<bool>();

        public TabbedSearchPageViewModelBase.Parameters Params { get; } = TabbedSearchPageViewModelBase.Parameters.Instance;

        /// <summary>
        /// Every text input starts as an empty string, so validation and suggestion extraction see
        /// empty rather than null. Each reactive member is registered with CompositDisposable,
        /// whose IsDisposed state the setters below check.
        /// </summary>
        public SearchByMachineryInformationPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService)
        {
            IsDispSearchResult.Value = false;

            #region サジェストリスト更新通知変数初期化処理

            UpdateSuggestListTrigger.Value = 0;
            CompositDisposable.Add(UpdateSuggestListTrigger);
            #endregion

            // DisposableCollectionに登録せず、最初に購読だけ行う
            OnClickedCommandAsync.Subscribe(async (x) => await OnClicked(x));

            // Event登録解除
            CompositDisposable.Add(OnClickedCommandAsync);

            // DisposableCollectionに登録せず、最初に購読だけ行う
            OnSuggestedCommand.Subscribe(x => OnSuggested(x));

            // Event登録解除
            CompositDisposable.Add(OnSuggestedCommand);

            Pin.Value = String.Empty;
            ModelCode.Value = String.Empty;
            ModelName.Value = String.Empty;
            Serial.Value = String.Empty;
            CustomerCode.Value = String.Empty;
            CustomerName.Value = String.Empty;
            CustomerAdNumber.Value = String.Empty;

            CompositDisposable.Add(Pin);
            CompositDisposable.Add(ModelCode);
            CompositDisposable.Add(ModelName);
            CompositDisposable.Add(Serial);
            CompositDisposable.Add(CustomerCode);
            CompositDisposable.Add(CustomerName);
            CompositDisposable.Add(CustomerAdNumber);

            IsNextSearchable.Value = true;

            CompositDisposable.Add(IsNextSearchable);

            if (false == ApplicationManager.Instance.ApplicationUserSettings.CanShowTabbedSearchPage)
            {
                _Title = AppResources.TabbedSearchPage_Title;
            }
        }

        /// <summary>
        /// Resets the suggestion manager each time the page is reached. The method is async void,
        /// so navigation does not wait for the reset.
        /// </summary>
        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            await SgtMgr.Reset();
        }

        /// <summary>
        /// 機械情報(11桁)検索処理
        /// </summary>
        /// <returns></returns>
        private async Task Search()
        {
            var pin = Pin.Value;
            // The model code takes priority, and the model name is sent only when no code is
            // entered. For example, with the code empty and the name "X", mc is "X".
            var mc = (false == string.IsNullOrEmpty(ModelCode.Value)) ? ModelCode.Value : ModelName.Value;
            var serial = Serial.Value;
            var customer = CustomerName.Value;
            var customerAdNumber = CustomerAdNumber.Value;

            if (false == ValidateSearchCondition(pin, mc, serial, customer, customerAdNumber))   // 検索項目が1つもセットされていない可能性あり -> 何もしない
            {
                await ShowDialogAsync(Resx.AppResources.Common_Message_36);
                return;
            }

            ShowIndicator();

            // (20200402 HitCount対応)
            // 次の検索結果を要求するオフセット値算出
            int offsetCount = MachineList.Count + 1;

            // The offset here is one-based: an empty list asks from entry 1, and a list already
            // holding 100 entries asks from entry 101.
            CommonMachineListSearchOperation operation =
                    new CommonMachineListSearchOperation(new CommonMachineListSearchOperation.Args.Builder()
                                                            .SetPin(pin)
                                                            .SetModel(mc)
                                                            .SetSerial(serial)
                                                            .SetCustomerName(customer)
                                                            .SetOffset(offsetCount)
                                                            .SetMaxNumber(SearchStep)
                                                            .SetSortKey(SortKey)
                                                            .SetCustomerAdNumber(customerAdNumber)
                                                            .Build());
            // The handler stores the hit count before appending, so the comparison that follows
            // uses the total reported by this answer.
            operation.OnDataLoadedAsync += OnDataLoadedAsync_CommonMachineListSearch;

            RestManager mgr = RestManager.GetInstance();
            mgr.SetOperation(operation);
            // The error handler is attached only for this call and removed as soon as StartAsync
            // returns.
            mgr.OnErrored += ErrorOperation;

            var ret = await mgr.StartAsync();
            mgr.OnErrored -= ErrorOperation;
            HideIndicator();

            //ブラック・リストにヒットする通信
            if (HttpStatusCode.NetworkAuthenticationRequired == ret)
            {
                await ShowDialogAsync(Resx.AppResources.Common_Message_04);
            }
        }

        /// <summary>
        /// 検索結果反映処理
        /// </summary>
        /// <param name="elements"></param>
        /// <returns></returns>
        async Task OnDataLoadedAsync_CommonMachineListSearch(int hitCount, IList<ResponseModelCommonMachineListSearch.Data> elements)
        {
            // ヒットカウントを保存
            MachineListSearchHitCount = hitCount;

            // An empty page turns off further searching but leaves IsDispSearchResult and the
            // existing list as they are, so earlier pages stay visible.
            if (0 == elements.Count)
            {
                // 検索結果が0件の場合は、検索完了ダイアログを表示する
                await ShowDialogAsync(Resx.AppResources.Common_Message_27);
                IsNextSearchable.Value = false;
                return;
            }

            IsDispSearchResult.Value = true;
            // (20200402 HitCount対応)
            // Listに検索結果を追加
            foreach (var s in elements)
            {
                MachineList.Add(s);
            }

            // (20200402 HitCount対応)
            // さらに検索を実行できるか判定
            // ListのCount値とHitCountが異なる場合に検索要求可能とする(Yes:trueにする)
            var canNextSearch = (MachineListSearchHitCount == MachineList.Count) ? false : true;
            // Example: with a hit count of 250 and 200 entries listed, the result is true. After
            // the next page brings the list to 250, it becomes false.
            IsNextSearchable.Value = canNextSearch;
        }

        /// <summary>
        /// オフライン検索処理
        /// </summary>
        /// <returns></returns>
        private async Task OfflineSearch()
        {
            // Thread起動前に、メンバ変数からローカル変数に格納する
            var tmpPin = Pin.Value;
            var tmpModel = ModelCode.Value;
            var tmpModelName = ModelName.Value;
            // tmpMc is used only for validation. The offline search receives the model code and
            // model name separately.
            var tmpMc = (false == string.IsNullOrEmpty(tmpModel)) ? tmpModel : tmpModelName;
            var tmpSerial = Serial.Value;
            var tmpCustomerCode = CustomerCode.Value;
            var tmpCustomer = CustomerName.Value;

            if (false == ValidateSearchCondition(tmpPin, tmpMc, tmpSerial, tmpCustomer, "0000"))   // 検索項目が1つもセットされていない可能性あり -> 何もしない
            {
                await ShowDialogAsync(Resx.AppResources.Common_Message_36);
                return;
            }

            ShowIndicator();

            // Thread起動前に、クエリ設定などしなければならない事を行う
            List<Models.Suggest> lstOffline = null;
            int intHitCount;

            // The offline helper is passed MachineList.Count itself, not Count + 1 as in Search.
            // It returns at most SearchStep entries and reports the total number of hits through
            // its out parameter.
            await Task.Run(() =>
            {
                //　Offset条件取得
                int offsetCount = MachineList.Count;

                // オフラインで抽出条件に見合った機械情報リストを抽出。抽出された件数、検索オフセット、取得する最大件数値を格納する。
                lstOffline = Util.OfflineMachineSearch(new SuggestManager.SuggestExtract()
                {
                    Pin = tmpPin,
                    ModelCode = tmpModel,
                    ModelName = tmpModelName,
                    SerialNumber = tmpSerial,
                    CustomerCode = tmpCustomerCode,
                    CustomerName = tmpCustomer
                }, offsetCount, SearchStep, out intHitCount);

                // ヒットカウントを格納する
                MachineListSearchHitCount = intHitCount;

                // 検索結果が0件の場合は、検索完了ダイアログを表示する
                if (false == lstOffline.Any())
                {
                    // 次の検索を要求しない
                    IsNextSearchable.Value = false;

                    // The dialog is posted to the main thread because this lambda runs on a worker
                    // thread. Returning here leaves the list unchanged.
                    Xamarin.Forms.Device.BeginInvokeOnMainThread(async () =>
                    {
                        await ShowDialogAsync(Resx.AppResources.Common_Message_27);
                    });
                    return;
                }

                IsDispSearchResult.Value = true;
                // 取得した件数が０の場合、以下の処理は行われ無い。
                foreach (var s in lstOffline)
                {
                    // 他機種コード、他機種名、他機種顧客コード、他機種顧客名(50ケタ・ポイント)対応 -> 対応完了
                    var data = new ResponseModelCommonMachineListSearch.Data
                    {
                        Pin = s.Pin,
                        ModelCode = s.ModelCode,
                        ModelName = s.ModelName,
                        SerialNumber = s.SerialNumber,
                        CustomerCode = s.CustomerCode,
                        CustomerName = s.CustomerName
                    };

                    // Items are added from the worker thread while the list is bound to the view,
                    // so AddOnScheduler is used instead of Add.
                    MachineList.AddOnScheduler(data);
                }
            });

            // さらに検索を実行できるか判定
            // ListのCount値とHitCountが異なる場合に検索要求可能とする(Yes:trueにする)
            var canNextSearch = (MachineListSearchHitCount == MachineList.Count) ? false : true;
            // This runs after the task for empty results too, so IsNextSearchable ends as this
            // comparison rather than the false set inside the task.
            IsNextSearchable.Value = canNextSearch;

            HideIndicator();
        }

        /// <summary>
        /// ユーザ入力有無チェック
        /// </summary>
        /// <returns></returns>
        private bool ValidateSearchCondition(string pin, string model, string serial, string customerName, string customerAdNumber)
        {
            // 手動で入力された値よりサジェストリストの対象値を判別する
            var pinEmpty = string.IsNullOrEmpty(pin);
            var modelEmpty = string.IsNullOrEmpty(model);
            var serialEmpty = string.IsNullOrEmpty(serial);
            var customerEmpty = string.IsNullOrEmpty(customerName);

            // (20200327 変更)
            var customerAdNumberEmpty = string.IsNullOrEmpty(customerAdNumber);

            // True when at least one field is non-empty. A value of only spaces counts as filled,
            // because IsNullOrEmpty does not trim.
            return ((false == pinEmpty)
                    || (false == modelEmpty)
                    || (false == serialEmpty)
                    || (false == customerEmpty)
                    || (false == customerAdNumberEmpty));
        }

        public override void Destroy()
        {
            base.Destroy();

            // 蓄積したデータをクリア
            MachineList.Clear();

            MachineList = null;
        }

        /// <summary>
        /// サジェストリスト選択時、検索項目にのみ反映を行う
        /// </summary>
        /// <param name="data"></param>
        private async void OnSuggested(SuggestResult data)
        {
            // The suggestion's id and selected text go straight to CmnSuggested. The async void
            // handler keeps the command subscription from waiting.
            await CmnSuggested(data.Id, data.Key);
        }

        /// <summary>
        /// サジェスト処理
        /// サジェスト候補項目が選択されたとき、他の入力項目の補完候補を挿入する
        /// </summary>
        /// <param name="id"></param>
        /// <param name="key"></param>
        /// <returns></returns>
        private async Task CmnSuggested(int id, string key)
        {
            // サジェスト絞り込み条件　機種コード/機種名は同じフィールドに保存
            var ext = new SuggestManager.SuggestExtract();

            ext.Pin = Pin.Value;
            ext.ModelCode = ModelCode.Value;
            ext.ModelName = ModelName.Value;
            ext.SerialNumber = Serial.Value;
            ext.CustomerCode = CustomerCode.Value;
            ext.CustomerName = CustomerName.Value;

            // The ModelDenyMask bits are removed so the switch sees the base key. The Serial case
            // still checks the unmasked id to tell whether those bits were set.
            var tmpId = id & (~(int)SuggestManager.SuggestKey.ModelDenyMask);

            var isManualEntry = false;

            switch (tmpId)
            {
                // A PIN choice fetches the full machine record and fills all six fields. It then
                // returns without re-extracting any suggestion list or bumping the trigger.
                case (int)SuggestManager.SuggestKey.Pin:
                    // Pin(11桁)を選択後、機械情報検索しキャッシュを新規に検索する -> RestAPI通信
                    var pinData = await SgtMgr.GetMachineDataByPin(key);
                    if (null != pinData)
                    {
                        SetMachineParameters(pinData);
                    }
                    return;
                case (int)SuggestManager.SuggestKey.Serial:
                    // A serial choice is looked up together with the model code already entered. A
                    // match fills every field and returns early.
                    var serialData = await SgtMgr.GetMachineDataByModel(ext.ModelCode, key);
                    if (null != serialData)
                    {
                        SetMachineParameters(serialData);
                        return;
                    }

                    // isManualEntry is true only when every ModelDenyMask bit is set in the
                    // original id. It is passed on to ExtractCustomer below.
                    isManualEntry = ((id & (int)SuggestManager.SuggestKey.ModelDenyMask) == (int)SuggestManager.SuggestKey.ModelDenyMask);
                    break;
                case (int)SuggestManager.SuggestKey.ModelCode:
                    // 型式(機種)コード選択後、Pin(機械情報)でサジェスト検索しキャッシュを検索する
                    // よって、管理元情報として格納する。
                    var modelCode = GetCode(key);
                    var modelName = GetName(key);

                    // The chosen model is combined with the serial already entered. On a match,
                    // all fields are filled and the method returns. Otherwise only code and name
                    // are set, and the other lists are refreshed.
                    var machineData_ModelCode = await SgtMgr.GetMachineDataByModel(modelCode, ext.SerialNumber);
                    if (null != machineData_ModelCode)
                    {
                        SetMachineParameters(machineData_ModelCode);
                        return;
                    }

                    SetModelCode(modelCode);
                    ext.ModelCode = modelCode;

                    SetModelName(modelName);
                    ext.ModelName = modelName;

                    break;
                case (int)SuggestManager.SuggestKey.ModelName:
                    // 型式(機種)名選択後、Pin(機械情報)でサジェスト検索しキャッシュを検索する
                    // よって、管理元情報として格納する。
                    var modelCode2 = GetCode(key);
                    var modelName2 = GetName(key);

                    // Unlike the model code case, no machine lookup happens here; both code and
                    // name come from the "code:name" key.
                    SetModelCode(modelCode2);
                    ext.ModelCode = modelCode2;

                    SetModelName(modelName2);
                    ext.ModelName = modelName2;

                    break;
                // Customer code and customer name choices are handled the same way: both fields
                // are set from the two halves of the key.
                case (int)SuggestManager.SuggestKey.CustomerCode:
                    // 顧客コード選択後
                    var customerCode2 = GetCode(key);
                    var customerName2 = GetName(key);

                    SetCustomerCode(customerCode2);
                    ext.CustomerCode = customerCode2;

                    SetCustomerName(customerName2);
                    ext.CustomerName = customerName2;

                    break;
                case (int)SuggestManager.SuggestKey.CustomerName:
                    // 顧客名選択後
                    var customerCode3 = GetCode(key);
                    var customerName3 = GetName(key);

                    SetCustomerCode(customerCode3);
                    ext.CustomerCode = customerCode3;

                    SetCustomerName(customerName3);
                    ext.CustomerName = customerName3;

                    break;
            }

            // A list is re-extracted only when the chosen field is not its own. For example, a
            // customer choice refreshes the model and serial lists but leaves the customer list as
            // it is.
            if (((int)SuggestManager.SuggestKey.ModelCode != tmpId) && ((int)SuggestManager.SuggestKey.ModelName != tmpId))
            {
                await SgtMgr.ExtractModel(ext);
            }
            
            if ((int)SuggestManager.SuggestKey.Serial != tmpId)
            {
                await SgtMgr.ExtractSerialNumber(ext);
            }

            if (((int)SuggestManager.SuggestKey.CustomerCode != tmpId) && ((int)SuggestManager.SuggestKey.CustomerName != tmpId))
            {
                // 2020/04/08 SuggestManagerの改修により、isManualEntryパラメータを追加
                await SgtMgr.ExtractCustomer(ext, isManualEntry);
            }

            // 上記、処理で検索・抽出したサジェスト候補のリスト表示する通知を行う
            // 一時クラス返却時に破棄処理が行われ無いようにする
            if (false == CompositDisposable.IsDisposed)
            {
                // Only the change of value matters to the listener; the number itself is not used
                // in this file.
                UpdateSuggestListTrigger.Value++;
            }
        }

        /// <summary>
        /// Machineクラスから、検索項目情報へセットする
        /// </summary>
        /// <param name="machine"></param>
        private void SetMachineParameters(ResponseModelCommonHeldMachineSearch.Data machine)
        {
            // Every field is overwritten with the record's values, including empty ones. Each
            // setter skips the write once the page is disposed.
            SetPin(machine.Pin);
            SetModelCode(machine.ModelCode);
            SetModelName(machine.ModelName);
            SetSerial(machine.SerialNumber);
            SetCustomerCode(machine.CustomerCode);
            SetCustomerName(machine.CustomerName);
        }

        /// <summary>
        /// コード値取得処理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string GetCode(string str)
        {
            // Returns the part before the first colon: "A1:Foo" gives "A1", ":Foo" gives empty,
            // and "A1" with no colon gives the whole string.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            if (string.Equals(str, ":"))
            {
                return string.Empty;
            }

            if (str.First() == ':')
            {
                return string.Empty;
            }

            string[] strAry = str.Split(':');

            return strAry[0];
        }


        /// <summary>
        /// 名称値取得処理
        /// </summary>
        /// <param name="str"></param>
        /// <returns></returns>
        private static string GetName(string str)
        {
            // Returns the part after the first colon: "A1:Foo" gives "Foo" and "A1:" gives empty.
            // With more colons, as in "A:B:C", only "B" is returned.
            if (string.IsNullOrEmpty(str))
            {
                return string.Empty;
            }

            if (string.Equals(str, ":"))
            {
                return string.Empty;
            }

            if (str.Last() == ':')
            {
                return string.Empty;
            }

            var strAry = str.Split(':');

            return strAry[1];
        }

        /// <summary>
        /// Pin値セット
        /// </summary>
        /// <param name="setValue"></param>
        private void SetPin(string setValue)
        {
            // 破棄済みの場合はスルー
            if (CompositDisposable.IsDisposed)
            {
                // The setters are called after awaited suggestion lookups, so this check keeps an
                // answer that arrives after disposal from writing to disposed properties.
                return;
            }
            Pin.Value = setValue;
        }

        /// <summary>
        /// 型式(機種)コード値セット
        /// </summary>
        /// <param name="setValue"></param>
        private void SetModelCode(string setValue)
        {
            // 破棄済みの場合はスルー
            if (CompositDisposable.IsDisposed)
            {
                return;
            }
            ModelCode.Value = setValue;
        }

        /// <summary>
        /// 型式(機種)名値セット
        /// </summary>
        /// <param name="setValue"></param>
        private void SetModelName(string setValue)
        {
            // 破棄済みの場合はスルー
            if (CompositDisposable.IsDisposed)
            {
                return;
            }
            ModelName.Value = setValue;
        }

        /// <summary>
        /// 機械No.値セット
        /// </summary>
        /// <param name="setValue"></param>
        private void SetSerial(string setValue)
        {
            // 破棄済みの場合はスルー
            if (CompositDisposable.IsDisposed)
            {
                return;
            }
            Serial.Value = setValue;
        }

        /// <summary>
        /// 顧客コード値セット
        /// </summary>
        /// <param name="setValue"></param>
        private void SetCustomerCode(string setValue)
        {
            // 破棄済みの場合はスルー
            if (CompositDisposable.IsDisposed)
            {
                return;
            }
            CustomerCode.Value = setValue;
        }

        /// <summary>
        /// 顧客名値セット
        /// </summary>
        /// <param name="setValue"></param>
        private void SetCustomerName(string setValue)
        {
            // 破棄済みの場合はスルー
            if (CompositDisposable.IsDisposed)
            {
                return;
            }
            CustomerName.Value = setValue;
        }

        private async Task OnClicked(object obj)
        {
            // The command parameter arrives as an object and is cast to the footer's click value.
            // A null parameter is ignored.
            if (null == obj)
            {
                return;
            }

            switch ((Controls.Cell.MachineSearchFooter.ClickValue)obj)
            {
                // Search and NextSearch run the same code. Where a request starts depends only on
                // MachineList.Count, so a Search with results already listed continues from the
                // end of the list.
                case Controls.Cell.MachineSearchFooter.ClickValue.Search:
                    if (true == CanUseWebApi())
                    {
                        await Search();
                    }
                    else
                    {
                        await OfflineSearch();
                    }
                    break;
                case Controls.Cell.MachineSearchFooter.ClickValue.NextSearch:
                    if (true == CanUseWebApi())
                    {
                        await Search();
                    }
                    else
                    {
                        await OfflineSearch();
                    }
                    break;
                case Controls.Cell.MachineSearchFooter.ClickValue.Close:
                    // Close hides the results, re-enables further searching and empties the list,
                    // so the next search starts from the first entry.
                    IsDispSearchResult.Value = false;
                    IsNextSearchable.Value = true;
                    MachineList.Clear();
                    break;
                case Controls.Cell.MachineSearchFooter.ClickValue.OtherManufacturer:
                    await SearchTargetMachineOffline(null);
                    break;
            }
        }
    }
}
