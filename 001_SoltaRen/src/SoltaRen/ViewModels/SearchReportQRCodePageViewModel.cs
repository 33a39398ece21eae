using System;
using System.Threading.Tasks;
using GarteLix.Network;//Using Network Module
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using SoltaRen.Utils;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;

namespace SoltaRen.ViewModels
{
    public class SearchReportQRCodePageViewModel : SearchPageViewModelBase
    {
        public const string QRIndexKey = "QRIndex";
        public const string QRReportKey = "ReportID";
        public const string QRCoreReportKey = "CoreReportID";
        public const string QRReceiveReportKey = "ReceiveReportID";
        public const string QRFMKey = "FactoryManegeNo";
        public const string QRFMSearchReportKey = "FactoryManegeNoSearchReport";
        public const string QRRemovePartsKey = "RemovePartsNo";
        public const string QRInstallPartsKey = "InstallPartsNo";

        /// <summary>
        /// スキャン前の報告書NO.
        /// </summary>
        private string _originalReportNo;
        public string OriginalReportNo {
            get => _originalReportNo;
            set => SetProperty(ref _originalReportNo, value);
        }

        /// <summary>
        /// スキャン結果 工場管理NO検索用.
        /// </summary>
        private string _scanResult;
        public string ScanResult
        {
            get => _scanResult;
            set => SetProperty(ref _scanResult, value);
        }

        /// <summary>
        /// 検索条件.
        /// </summary>
        public ReactiveProperty<string> QR { get; } = new ReactiveProperty<string>();

        /// <summary>
        /// 解析中か否か.
        /// </summary>
        public ReactiveProperty<bool> IsAnalyzing { get; } = new ReactiveProperty<bool>();

        /// <summary>
        /// スキャン中か否か.
        /// </summary>
        public ReactiveProperty<bool> IsScanning { get; } = new ReactiveProperty<bool>();

        /// <summary>
        /// 可視か否か.
        /// </summary>
        public ReactiveProperty<bool> IsVisible { get; } = new ReactiveProperty<bool>();

        /// <summary>
        /// スキャン結果返却コマンド.
        /// </summary>
        public AsyncReactiveCommand<Result> OnScanResultCommand { get; } = new AsyncReactiveCommand<Result>();

        /// <summary>
        /// オプション.
        /// </summary>
        // ReSharper disable once AsyncVoidLambda
        // ReSharper disable once InconsistentNaming
        public ReactiveProperty<MobileBarcodeScanningOptions> Options { get; } = new ReactiveProperty<MobileBarcodeScanningOptions>(
            new MobileBarcodeScanningOptions
            {
                DelayBetweenAnalyzingFrames = 12, // 解析頻度 6以下だと端末が異常発熱.
            });

        private static readonly bool IsDebugLog =
#if DEBUG
            ApplicationManager.Instance.ApplicationSettings.IsDebugLog;
#else
			false;
#endif


        public SearchReportQRCodePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService) {
            OnScanResultCommand.Subscribe(async arg => { await OnScanResult(arg); });
            CompositDisposable.Add(OnScanResultCommand);
            CompositDisposable.Add(IsAnalyzing);
            CompositDisposable.Add(IsScanning);
            CompositDisposable.Add(Options);

            Options.Value.DelayBetweenAnalyzingFrames = 12; // 解析頻度 6以下だと端末が異常発熱.
            IsAnalyzing.Value = true;
            IsScanning.Value = true;
            IsVisible.Value = true;
        }

        public override async void OnNavigatedTo(NavigationParameters parameters) {
            base.OnNavigatedTo(parameters);
            if (!parameters.ContainsKey(QRIndexKey)) {
                await GoBackAsync();//不正な遷移
                return;
            }

            QR.Value = parameters.GetValue<string>(QRIndexKey);
        }

        /// <summary>
        /// 破棄.
        /// </summary>
        public override void Destroy()
        {
            IsAnalyzing.Value = false;
            IsScanning.Value = false;
            ScanResult = null;
            base.Destroy();
        }

        #region PRIVATE_METHODS
        private async Task OnScanResult(Result result) {
            IsAnalyzing.Value = false;
            var text = result.Text;
            switch (QR.Value) {
                case QRRemovePartsKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await GetRemovePartsNo(text);
                    });
                    break;
                case QRInstallPartsKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await GetInstallPartsNo(text);
                    });
                    break;
                case QRFMKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await GetFactoryNo(text);
                    });
                    break;
                case QRFMSearchReportKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await TrySearchReportId(null, QR.Value, text, "RS3");
                    });
                    break;
                case QRReportKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await TrySearchReportId(text, QR.Value, null, "RS1");
                    });
                    break;
                case QRCoreReportKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await TrySearchReportId(text, QR.Value, null, "RS1");
                    });
                    break;
                case QRReceiveReportKey:
                    Device.BeginInvokeOnMainThread(async () => {
                        await TrySearchReportId(text, QR.Value, null, "RS3");
                    });
                    break;
            }
            ScanResult = text;
        }

        private async Task TrySearchReportId(string reportId, string key, string factoryNo, string type = null) {
            ShowIndicator();
            OriginalReportNo = reportId;
            var op = new CommonReportSearchOperation(
                new CommonReportSearchOperation.Args.Builder()
                    .SetReportId(reportId)
                    .SetReportType(type)
                    .SetFactoryManageNo(factoryNo)
                    .Build(), key);

            op.OnDataLoadedAsync += OnDataLoadedReportSearchOperationAsync;
            var mgr = RestManager.GetInstance();
            mgr.SetOperation(op);
            mgr.OnErrored += ReportSearchErrorOperation;
            await mgr.StartAsync();
            mgr.OnErrored -= ReportSearchErrorOperation;

            HideIndicator();
        }

        /// <summary>
        /// エラー.
        /// </summary>
        /// <param name="operationId">操作ID.</param>
        /// <param name="errorCode">エラーコード.</param>
        /// <param name="errorMsg">エラーメッセージ.</param>
        public async Task ReportSearchErrorOperation(int operationId, string errorCode, string errorMsg)
        {
            await ShowDialogAsync(AppResources.Common_DialogTitle_Error, errorMsg);

            if (QR.Value == QRFMSearchReportKey)
            {
                var result = new ResponseModelCommonReportSearch
                {
                    FactoryManageNo = ScanResult
                };
                
                var param = new NavigationParameters
                {
                    {BackFromKey, "SearchReportQRCodePage"},
                    {"keyFactoryNoSearchReportData", result}
                };
                
                await GoBackAsync(param);
            }
        }

        /// <summary>
        /// 共通報告書検索機能のデータ取得受信処理.
        /// </summary>
        /// <param name="value">Data。</param>
        /// <param name="key">操作キー情報。</param>
        private async Task OnDataLoadedReportSearchOperationAsync(ResponseModelCommonReportSearch value, string key) {
            var result = new ResponseModelCommonReportSearch
            {
                PinVin = value.PinVin,
                Model = value.Model,
                ModelName = value.ModelName,
                SerialNumber = value.SerialNumber,
                OperatingTime = value.OperatingTime,
                FactoryManageNo = value.FactoryManageNo,
                CoreCode = value.CoreCode,
                PartsNo = value.PartsNo,
                PartsSerialNo = value.PartsSerialNo,
                OrderNo = value.OrderNo,
                Number = value.Number,
                AcceptedPartsNo = value.AcceptedPartsNo,
            };

            OriginalReportNo = value.ReportNo;

            var param = new NavigationParameters();
            switch (QR.Value) {
                case QRCoreReportKey: {
                    var p = new NavigationParameters
                    {
                        {BackFromKey, "SearchReportQRCodePage"},
                        {"keyCoreReportSearchData", result},
                        {"keyOriginalReportNo", OriginalReportNo}
                    };
                    param = p;
                    break;
                }

                case QRReceiveReportKey: {
                    result.ReportNo = OriginalReportNo;
                    var p = new NavigationParameters
                    {
                        {BackFromKey, "SearchReportQRCodePage"},
                        {"keyReceiveReportSearchData", result},
                        {"keyOriginalReportNo", OriginalReportNo}
                    };
                    param = p;
                    break;
                }

                case QRReportKey: {
                    var p = new NavigationParameters
                    {
                        {BackFromKey, "SearchReportQRCodePage"},
                        {"keyReportSearchData", result},
                        {"keyOriginalReportNo", OriginalReportNo}
                    };
                    param = p;
                    break;
                }
                case QRFMSearchReportKey: {
                    result.ReportNo = OriginalReportNo;
                    var p = new NavigationParameters
                    {
                        {BackFromKey, "SearchReportQRCodePage"},
                        {"keyFactoryNoSearchReportData", result},
                        {"keyOriginalReportNo", OriginalReportNo}
                    };
                    param = p;

                    break;
                }

            }
            await GoBackAsync(param);
        }


        /// <summary>
        /// 工場管理NO検索.
        /// </summary>
        /// <param name="factoryNo">工場管理NO.</param>
        private async Task GetFactoryNo(string factoryNo) {
            ShowIndicator();

            var param = new NavigationParameters
            {
                {BackFromKey, "SearchReportQRCodePage"},
                {"keyFactoryNoSearchData", factoryNo}
            };

            await GoBackAsync(param);
            HideIndicator();
        }
        #endregion


        private async Task GetRemovePartsNo(string data) {
            ShowIndicator();

            var param = new NavigationParameters
            {
                {BackFromKey, "SearchReportQRCodePage"},
                {"keyRemovePartsData", data}
            };

            await GoBackAsync(param);
            HideIndicator();
        }

        private async Task GetInstallPartsNo(string data) {
            ShowIndicator();

            var param = new NavigationParameters
            {
                {BackFromKey, "SearchReportQRCodePage"},
                {"keyInstallPartsData", data}
            };

            await GoBackAsync(param);
            HideIndicator();
        }
    }
}
