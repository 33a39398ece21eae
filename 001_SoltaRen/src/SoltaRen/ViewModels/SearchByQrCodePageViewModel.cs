using System;
using System.Diagnostics;
using System.Reactive.Linq;
using System.Threading.Tasks;
using GarteLix.Network;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using Prism.AppModel;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using SoltaRen.Utils;
using Xamarin.Forms;
using ZXing;
using ZXing.Mobile;
using GarteLix.Network.Model;

namespace SoltaRen.ViewModels
{
    public class SearchByQrCodePageViewModel : SearchPageViewModelBase
    {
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
                DisableAutofocus = false
            });

        /// <summary>
        /// 可視変更、コマンド（非同期）.
        /// </summary>
        public AsyncReactiveCommand<bool> OnVisibilityChangedCommandAsync { get; } = new AsyncReactiveCommand<bool>();

        /// <summary>
        /// 初回表示か或いは否か.
        /// </summary>
        private bool IsInitialShowing = true;

        private static readonly bool IsDebugLog =
#if DEBUG
            ApplicationManager.Instance.ApplicationSettings.IsDebugLog;
#else
			false;
#endif

        public SearchByQrCodePageViewModel(
				INavigationService navigationService, 
				IPageDialogService pageDialogService, 
				IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService) {
            OnVisibilityChangedCommandAsync
                .Subscribe(async x => { await OnPageVisibilityChanged(x); });
            CompositDisposable.Add(OnVisibilityChangedCommandAsync);

            OnScanResultCommand
                .Subscribe(async arg => { await OnScanResult(arg); });
            CompositDisposable.Add(OnScanResultCommand);

            CompositDisposable.Add(IsAnalyzing);
            CompositDisposable.Add(IsScanning);
            CompositDisposable.Add(Options);
        }

        public override void Destroy()
        {
            IsAnalyzing.Value = false;
            IsScanning.Value = false;
            base.Destroy();
        }


        private async Task OnScanResult(Result result) {
            IsAnalyzing.Value = false;
            //https://...?id=11234567&...
            var url = result.Text;
            if (InputRestrictionText.SlashCheck(url)) {
                var dictionary = Util.ParseQueryString(url);
                if (dictionary==null) {
                    Device.BeginInvokeOnMainThread(async () => {
                        await ShowDialogAsync(PageDialogMessageType.ScanQrNotAcceptableInfo);
                    });
                    IsAnalyzing.Value = true;
                    return;
                }

                if (!dictionary.TryGetValue("ID", out var stickerId)){
                    Device.BeginInvokeOnMainThread(async () => {
                        await ShowDialogAsync(PageDialogMessageType.ScanQrNotAcceptableInfo);
                    });
                    IsAnalyzing.Value = true;
                    return;
                }
                Device.BeginInvokeOnMainThread(async () => {
                    await TrySearchByStickerId(stickerId);
                });
                return;
            }


            //QR読取の場合は、ロケーション号機検索画面に制御を戻す
            Device.BeginInvokeOnMainThread(async () => {
                await TrySearchByPinId(url);
            });
        }

        private async Task TrySearchByStickerId(string stickerId) {
            ShowIndicator();

            if (string.IsNullOrEmpty(stickerId)) {
                return;
            }
            await SearchTargetMachine(sticker: stickerId);
            if (RestManager.GetInstance().Canceled) {
                return;
            }
            if (SearchResult != null) {
                return;
            }
            await ShowDialogAsync(PageDialogMessageType.ScanQrSearchNotFoundInfo);
            IsAnalyzing.Value = true;
        }

        private async Task TrySearchByPinId(string pin) {
            ShowIndicator();

            if (string.IsNullOrEmpty(pin)) {
                return;
            }

            //オフラインの場合は、オンライン検索はスキップ（接続されたまま、オフラインに行く場合がある）
            if (DependencyService.Get<IApplicationUtil>().IsOnline())//online mode
            {
                await SearchTargetMachine(pin: pin);
            }

            if (RestManager.GetInstance().Canceled) {
                return;
            }
            //オフライン検索,オンライン検索でヒットしなかった場合検索する。
            if(SearchResult != null) {
				return;
			}
			ResponseModelCommonMachineListSearch.Data item=new ResponseModelCommonMachineListSearch.Data();
			item.Pin = pin;
            await SearchTargetMachineOffline(item);
        }

        /// <summary>
        /// Viewの表示状態が変わった時のイベントハンドラ.
        /// </summary>
        /// <param name="visibility">表示状態</param>
        /// <returns></returns>
        private async Task OnPageVisibilityChanged(bool visibility)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("*** DEBUG LOG *** " + GetType().Name + " OnPageVisibilityChanged() : called");
                Debug.WriteLine("*** DEBUG LOG *** " + GetType().Name + " OnPageVisibilityChanged() : IsVisible = " + visibility);
            }

            //可視性に合わせて Dependency Property を更新する
            IsAnalyzing.Value = visibility;
            if (!IsScanning.Value)
            {
                IsScanning.Value = true;
            }

            if (IsInitialShowing && visibility)
            {
                await Task.Run(async () =>
                {
                    //表示直後はスキャンしないようにするための特別処置として0.25秒待機する
                    await Task.Delay(250);

                    //可視性を更新して解析スレッドを起動する
                    IsVisible.Value = visibility;
                });

                IsInitialShowing = false;
            }
            else
            {
                //可視性を更新して解析スレッドを起動する
                IsVisible.Value = visibility;
            }

        }

    }
}
