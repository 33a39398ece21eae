/*
 * Tracks which search tab is showing, sets the shared title to match, and tells the QR-code tab
 * when it becomes visible or hidden. The two concrete view models add nothing to the base. The
 * navigation service is kept in a static field set by each constructor, so the static Navigate and
 * BackAsync use whichever instance was built last, and Destroy clears it. Parameters is one shared
 * bindable object holding the other-manufacturer button flag.
 */
using System;
using System.Reactive.Disposables;
using System.Threading.Tasks;
using SoltaRen.Consts;
using SoltaRen.Models;
using SoltaRen.Base;
using SoltaRen.Interfaces;
using Prism.Events;
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;
using SoltaRen.Resx;
using SoltaRen.Views;
using SoltaRen.Utils;

namespace SoltaRen.ViewModels
{
	public class TabbedOfflineSearchPageViewModel : TabbedSearchPageViewModelBase
	{
		public TabbedOfflineSearchPageViewModel (INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
			: base (navigationService, pageDialogService, dependencyService)
		{
		}
	}

	public class TabbedSearchPageViewModel : TabbedSearchPageViewModelBase
	{
		public TabbedSearchPageViewModel (INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
			: base (navigationService, pageDialogService, dependencyService)
		{
		}
	}

	public class TabbedSearchPageViewModelBase : ViewModelBase
	{
		public ReactiveCommand<Page> CurrentPageChangedCommand { get; } = new ReactiveCommand<Page>();

		private static INavigationService _navigationService;
		public ReactiveProperty<string> Title { get; } = new ReactiveProperty<string> ();

		/// <summary>
		/// The trailing "&amp;&amp; false" keeps debug logging off even in debug builds.
		/// </summary>
		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		public class Parameters : BindableBase
		{
			/// <summary>
			/// The private constructor and static instance mean every binding reads and writes the
			/// same flag. SetProperty raises a change notification only when the value actually
			/// changes.
			/// </summary>
			private static readonly Parameters _instance = new Parameters ();
			public static Parameters Instance { get { return _instance; } }
			private Parameters()
			{}

			bool _showOtherManuactureButton;

			public bool ShowOtherManufactureButton
			{
				get { return _showOtherManuactureButton; }
				set { SetProperty (ref _showOtherManuactureButton, value); }
			}
		}

		public TabbedSearchPageViewModelBase (INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
			: base (navigationService, pageDialogService, dependencyService)
		{
			_navigationService = navigationService;

			CompositDisposable.Add (Title);

			CurrentPageChangedCommand.Subscribe (
				x =>
				{
					CurrentPageChanged (x);
				}
				);
			CompositDisposable.Add (CurrentPageChangedCommand);
		}

		public override void Destroy ()
		{
			base.Destroy ();

			_navigationService = null;
			_currentPage = null;
		}

		/// <summary>
		/// A page of none of the three types leaves the title and the current page unchanged. The
		/// QR page is told it is hidden only when leaving it for the location or machinery tab.
		/// </summary>
		private void CurrentPageChanged (Page page)
		{
			if ((page as SearchByLocationPage) != null)
			{
				Title.Value = AppResources.SearchByLocation_Label_near_machine_search;
				if ((_currentPage as SearchByQrCodePage) != null)
				{
					_currentPage.PageVisibilityChanged (false);
				}
				_currentPage = page as PageBase;
			}

			if ((page as SearchByMachineryInformationPage) != null)
			{
				Title.Value = AppResources.SearchByMachineryInfomation_Label_machine_condition_search;
				if ((_currentPage as SearchByQrCodePage) != null)
				{
					_currentPage.PageVisibilityChanged (false);
				}
				_currentPage = page as PageBase;
			}

			if ((page as SearchByQrCodePage) != null)
			{
				Title.Value = AppResources.SearchByQrCode_Subtitle;
				_currentPage = page as PageBase;
				// Called on every switch to the QR tab, including repeated ones.
				_currentPage.PageVisibilityChanged (true);
			}
		}


		public static async Task Navigate (string calledFrom, string navigateTo, NavigationParameters
			parameters)
		{
			// Only calls from the three search tabs reset the suggestion candidates and go back
			// with the parameters. Other caller names do nothing, and navigateTo is not used.
			switch (calledFrom)
			{
				case nameof (SearchByLocationPage):
				case nameof (SearchByMachineryInformationPage):
				case nameof (SearchByQrCodePage):
					//スマート検索用候補データを初期化
					await SuggestManager.GetInstance ().Reset();
					await _navigationService.GoBackAsync (parameters, null, true);
					break;
				default:
					break;
			}
		}

		public static async Task BackAsync (NavigationParameters parameters)
		{
			// Goes back without resetting the suggestion candidates, unlike Navigate.
			await _navigationService.GoBackAsync (parameters, null, true);
		}

		PageBase _currentPage = null;
	}
}
