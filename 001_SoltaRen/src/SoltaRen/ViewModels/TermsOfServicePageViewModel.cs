/*
 * Shows the terms text as HTML and records the user's agreement. On navigation it loads the terms
 * asset, turns newlines into break tags, and reads whether to show the agreement checkbox; without
 * the checkbox the page acts as a top page. Submitting requires IsChecked and registers the
 * agreement through the shared RestManager. It then saves the agreement and the app version name
 * and navigates to the report list by an absolute path.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using SoltaRen.Consts;
using SoltaRen.Base;
using SoltaRen.Models;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using SoltaRen.Utils;
using SoltaRen.Resx;
using SoltaRen.Network;
using SoltaRen.Network.Operations;
using Xamarin.Forms;
using SoltaRen.Views;

using SoltaRen.Interfaces;

namespace SoltaRen.ViewModels
{
	public class TermsOfServicePageViewModel : ViewModelBase
	{
		/// <summary>
		/// When this key is absent, IsShowCheckBox keeps its current value, which is false for a
		/// new instance.
		/// </summary>
		public const string ShowCheckBoxKey = "KeyShowCheckBox";

		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		private HtmlWebViewSource _term;

		public HtmlWebViewSource Term
		{
			get { return _term; }
			set { SetProperty (ref _term, value); }
		}

		/// <summary>
		/// A plain property with no change notification; it starts false and onSubmitClicked reads
		/// it.
		/// </summary>
		public bool IsChecked { get; set; }

		public AsyncReactiveCommand OnSubmitClickedCommandAsync { get; } = new AsyncReactiveCommand ();
		public ReactiveProperty<bool> IsShowCheckBox { get; } = new ReactiveProperty<bool>();

		public TermsOfServicePageViewModel (INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
			: base (navigationService, pageDialogService, dependencyService)
		{
			IsChecked = false;

			CompositDisposable.Add (IsShowCheckBox);

			OnSubmitClickedCommandAsync.Subscribe (async _ =>
				{
					await onSubmitClicked ();
				});
			CompositDisposable.Add (OnSubmitClickedCommandAsync);
		}

		public override async void OnNavigatingTo (NavigationParameters parameters)
		{
			base.OnNavigatingTo (parameters);

			IApplicationUtil utils = GetDependencyService().Get<IApplicationUtil>();

			// HTML を読んでくる
			string s = utils.GetAssetText ("Terms_", true);

			// Only the property assignment runs on the pool thread, since the asset text has
			// already been read above.
			await Task.Run (() =>
			{
				// Each "\n" becomes "</br>" so that line breaks show in the web view.
				Term = new HtmlWebViewSource () {
					Html = s.Replace("\n", "</br>")
				};
			});

			if (parameters.ContainsKey (ShowCheckBoxKey))
			{
				IsShowCheckBox.Value =  parameters.GetValue<bool>(ShowCheckBoxKey);
			}

			if (!IsShowCheckBox.Value)
			{
				IsTopPage = true;
			}
		}


		private async Task onSubmitClicked()
		{
			if (IsDebugLog)
				DebugLog.d ("--- [on submit clicked]");

			// An unchecked submission shows dialog 24577 and sends nothing.
			if (!IsChecked)
			{
				await ShowDialogAsync (24577);
				return;
			}

			ShowIndicator ();

			IApplicationUtil utils = GetDependencyService().Get<IApplicationUtil>();
			string appVerCode = utils.GetVersionCode ();

			var op = new CommonAgreementRegistrationOperation (new CommonAgreementRegistrationOperation.Args.Builder ()
				.SetAppId ("Reman")
				.SetAppVer (appVerCode)
				.Build());

			RestManager mgr = RestManager.GetInstance ();
			mgr.SetOperation (op);
			// The handler is attached only for this request and detached afterwards, because the
			// RestManager instance is shared.
			mgr.OnErrored += ErrorOperation;
			var operationId = await mgr.StartAsync ();
			mgr.OnErrored -= ErrorOperation;

			HideIndicator ();

			// Only the invalid-refresh-token code is handled here; any other result, nonzero
			// included, goes on to the cancellation check.
			if (operationId == RestManager.ErrorCodeInvalidRefreshToken)
			{
				await ShowDialogAsync (4);
			}
			else
			{
				if (!RestManager.GetInstance().Canceled)
				{
					ShowIndicator ();
					await ApplicationManager.Instance.SaveUserAgreement (IsChecked);

					// アプリのバージョン名取得
					string appVersion = utils.GetVersionName ();
					await ApplicationManager.Instance.TermsAppVersion (appVersion);

					// ログイン完了時に一覧画面に遷移
					NavigationParameters nvBackupParameters = new NavigationParameters ();
					nvBackupParameters.Add ("KeyFromLogin", true);
					await NavigateAsync (@"/RootPage/NavigationPage/ReportListPage", nvBackupParameters);
					HideIndicator ();
				}
			}
		}

		public async Task ErrorOperation(int operationId, string errorCode, string errorMsg)
		{
			// The "Unauthorized" error code gets dialog 4105; every other error shows its message
			// under the common error title.
			if (errorCode == "Unauthorized")
			{
				await ShowDialogAsync (4105);
			}
			else
			{
				await ShowDialogAsync (AppResources.Common_DialogTitle_Error, errorMsg);
			}
		}
	}
}
