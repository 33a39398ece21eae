/*
 * Runs the home-update action on the settings page. The command goes through a chain of
 * precondition checks and ends by showing a confirmation dialog. A positive answer to that dialog
 * starts the search through the shared RestManager. Unless search-all is set, the device position
 * may first be converted by a point-conversion operation, whose callback stores the result in two
 * fields, and held machines are then searched around that point with the configured radius. Loaded
 * results refresh the suggestion data. On success the suggestion candidates are re-initialized and
 * properties are saved.
 */
using System;
using System.Reactive.Disposables;
using System.Threading;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Models;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Resx;
using SoltaRen.Utils;
using SoltaRen.Views;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;

using SoltaRen.Interfaces;

namespace SoltaRen.ViewModels
{
	public class SettingPageViewModel : ViewModelBase
	{
		public ApplicationManager AppManager => ApplicationManager.Instance;
		public AsyncReactiveCommand OnUpdateHomeClickedCommandAsync { get; } = new AsyncReactiveCommand ();

		/// <summary>
		/// Written by the conversion callback and read right after the conversion completes. They
		/// keep their previous values, zero at first, when the callback gets no usable result.
		/// </summary>
		double chinaLatitude;
		double chinaLongitude;

		/// <summary>
		/// Cancelled in Destroy. cmnUpdateHome checks it before the post-search initialization, so
		/// a destroyed page skips that work.
		/// </summary>
		private CancellationTokenSource TaskCancelSource = new CancellationTokenSource ();

		private static readonly bool IsDebugLog = BuildConfig.IsDebug;

		public SettingPageViewModel (INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
			: base (navigationService, pageDialogService, dependencyService)
		{
			IsTopPage = true;
			OnUpdateHomeClickedCommandAsync.Subscribe (async _ =>
			{
				await onUpdateHomeClicked ();
			});
			CompositDisposable.Add (OnUpdateHomeClickedCommandAsync);
		}

		/// <summary>
		/// Because this is async void, the property save finishes after control returns to the
		/// caller, which cannot await it.
		/// </summary>
		public override async void Destroy()
		{
			if (this.TaskCancelSource != null)
			{
				this.TaskCancelSource.Cancel();
			}

			base.Destroy();
			await this.AppManager.SaveProperties();
		}

		public override async void OnNavigatedFrom (NavigationParameters parameters)
		{
			await Application.Current.SavePropertiesAsync();
		}

		protected override async Task OnDialogClosedAsyncWithPositive (int dialogId)
		{
			await base.OnDialogClosedAsyncWithPositive (dialogId);

			// Dialogs 6 and 7 are the confirmations shown at the end of onUpdateHomeClicked, so a
			// positive answer to either starts the update.
			switch (dialogId)
			{
				case 6:
				case 7:
					await cmnUpdateHome();
					break;
				case DialogCreator.DialogIdAskLogin:
					AppManager.Logout ();
					// The leading slash makes the navigation absolute, replacing the stack with
					// the login page.
					await NavigateAsync("/" + nameof(LoginPage));
					break;
				default:
					break;
			}
		}

		private async Task onUpdateHomeClicked()
		{
			IApplicationUtil utils = GetDependencyService().Get<IApplicationUtil>();
			// Without search-all, location permission is required, and a click without it is
			// dropped silently with no dialog.
			if (!AppManager.ApplicationSettings.IsSearchAll && !utils.IsLocationGranted())
				return;

			if (!IsOnline ())
			{
				await ShowDialogAsync (4353);
				return;
			}

			if(!AppManager.IsLoggedIn)
			{
				await ShowDialogAsync (4104);
				return;
			}

			// The listening and availability checks apply only to the nearby search, since the
			// search-all path sends no coordinates.
			if(!AppManager.ApplicationDeviceStatus.IsLocationListening && !AppManager.ApplicationSettings.IsSearchAll)
			{
				await ShowDialogAsync (36865);
				return;
			}

			if(!AppManager.ApplicationDeviceStatus.IsLocationAvailable && !AppManager.ApplicationSettings.IsSearchAll)
			{
				await ShowDialogAsync (3);
				return;
			}

			if (AppManager.ApplicationSettings.IsSearchAll)
				await ShowDialogAsync (7);
			else
				await ShowDialogAsync (6);
		}

		private async Task cmnUpdateHome()
		{
			ShowIndicator ();

			RestManager mgr = RestManager.GetInstance();
			if (AppManager.ApplicationSettings.IsSearchAll)
			{
				var op = new CommonHeldMachineAllSearchOperation(new CommonHeldMachineAllSearchOperation.Args.Builder()
					.SetLimit(10000)
					.SetStart(1)
					.Build());
				op.OnDataLoadedAsync += OnDataLoadedAsyncHeldMachineAll;
				mgr.SetOperation(op);
			}
			else
			{
				double lat = AppManager.ApplicationDeviceStatus.Latitude;
				double lng = AppManager.ApplicationDeviceStatus.Longitude;

				// If the user does not allow sending location info, the raw position is converted
				// with from "gps" and to "gcj02ll", and the converted point replaces the device
				// coordinates.
				if (!AppManager.ApplicationUserSettings.CanSendLocationInfo)
				{
					var convertOp = new BeijingSuperMapConvertPointOperation(new BeijingSuperMapConvertPointOperation.Args.Builder()
						.SetLatitude(lat)
						.SetLongitude(lng)
						.SetFrom("gps")
						.SetTo("gcj02ll")
						.Build());
					convertOp.OnDataLoadedAsync += OnDataLoadingBeijingSuperMapConvertPointOperation;
					mgr.SetOperation(convertOp);
					// ErrorOperation is attached only around each StartAsync and detached
					// afterwards, so handlers do not pile up on the shared RestManager across
					// clicks.
					mgr.OnErrored += ErrorOperation;

					var convertOpId = await mgr.StartAsync();
					mgr.OnErrored -= ErrorOperation;
					// A nonzero id from the conversion ends the update with the indicator hidden;
					// only ErrorOperation may have shown a dialog.
					if (convertOpId != 0)
					{
						HideIndicator ();
						return;
					}

					// なんか動いているのに Info 見ると 0,0 になっているので
					// ConvertOp からとる
					lat = chinaLatitude;
					lng = chinaLongitude;

					if (IsDebugLog)
						DebugLog.d ($"lat:{lat}, lng:{lng}");
				}

				var op = new CommonHeldMachineSearchOperation(new CommonHeldMachineSearchOperation.Args.Builder()
					.SetLatitude(lat)
					.SetLongitude(lng)
					.SetRadius(AppManager.ApplicationSettings.SearchRadius)
					.SetLimit(10000)
					.SetStart(1)
					.Build());
				op.OnDataLoadedAsync += OnDataLoadedAsyncHeldMachine;
				mgr.SetOperation(op);
			}

			mgr.OnErrored += ErrorOperation;
			var operationId = await mgr.StartAsync();
			mgr.OnErrored -= ErrorOperation;
			HideIndicator ();

			// Among nonzero results, only the invalid-refresh-token code gets its own dialog here.
			if (operationId != 0)
			{
				switch (operationId)
				{
					case RestManager.ErrorCodeInvalidRefreshToken:
						await ShowDialogAsync (4);
						break;
					default:
						break;
				}
			}
			else
			{
				// Even with a zero id, the completion steps are skipped when the manager reports
				// cancellation.
				if (!RestManager.GetInstance().Canceled)
				{
					// キャンセルされている場合は処理キャンセル
					if (TaskCancelSource.Token.IsCancellationRequested)
					{
						return;
					}

					ShowIndicator();

					//スマート検索用候補データを初期化
					await SuggestManager.GetInstance().Initialize();

					HideIndicator();
					await ShowDialogAsync (8449);
					await AppManager.SaveProperties();
				}
			}
		}

		public async Task ErrorOperation(int operationId, string errorCode, string errorMsg)
		{
			await ShowDialogAsync (AppResources.Common_DialogTitle_Error, errorMsg);
		}

		private async Task OnDataLoadedAsyncHeldMachine(System.Collections.Generic.IList<ResponseModelCommonHeldMachineSearch.Data> elements)
		{
			await SuggestManager.UpdateSuggestDataAll(elements);
			await AppManager.UpdateHomePosition(this);
		}

		/// <summary>
		/// Search-all has no position, so after the suggestions only the last-update date is
		/// recorded.
		/// </summary>
		private async Task OnDataLoadedAsyncHeldMachineAll(System.Collections.Generic.IList<ResponseModelCommonHeldMachineSearch.Data> elements)
		{
			await SuggestManager.UpdateSuggestDataAll(elements);
			AppManager.UpdateHomeLastUpdateDate ();
		}

		// 北京座標の取得結果
		private async Task OnDataLoadingBeijingSuperMapConvertPointOperation(ResponseModelBeijingSuperMapConvertPoint[] result)
		{
			// Any null or empty result leaves chinaLatitude and chinaLongitude unchanged.
			if (result == null)
				return;

			if (result.Length == 0)
				return;

			if (result[0] == null)
				return;

			// X goes to latitude and Y to longitude, and cmnUpdateHome reads them in that pairing.
			chinaLatitude = result[0].X;
			chinaLongitude = result[0].Y;
		}
	}
}
