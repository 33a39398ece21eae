/*
 * Base for the app's content pages. At construction it turns on the iOS safe-area layout. Each
 * time a page appears, it copies its own gesture setting onto the master-detail main page, and it
 * closes that page's side menu when gestures are off. A bindable command lets a view model learn
 * when the page becomes visible or hidden. PageVisibilityChanged only forwards that flag, so
 * another part of the app has to call it.
 */
using System.Diagnostics;
using System.Windows.Input;
using SoltaRen.Consts;
using SoltaRen.Views;
using Xamarin.Forms;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.iOSSpecific;

namespace SoltaRen.Base
{
    public class PageBase : ContentPage
    {
        /// <summary>
        /// Computed once for the type. Logging needs a debug build, the global log switch and the
        /// Base flag all set.
        /// </summary>
        private static readonly bool IsDebugLog =
            BuildConfig.IsDebug && BuildConfig.IsDebugLogOutputOn &&
            BuildConfig.DebugLogOutputObjects.HasFlag(TargetData.Base);

        /// <summary>
        /// Defaults to false. A page that never sets IsGestureEnabled therefore disables the
        /// gesture and closes the side menu every time it appears.
        /// </summary>
        private bool _isGestureEnabled;

        public static readonly BindableProperty VisibilityChangedCommandProperty =
            BindableProperty.Create(
                nameof(VisibilityChangedCommand),
                typeof(ICommand),
                typeof(PageBase));

        public bool IsGestureEnabled
        {
            get => _isGestureEnabled;
            set => _isGestureEnabled = value;
        }

        /// <summary>
        /// ページの表示状態の変更を ViewModel に通知するためのコマンド
        /// </summary>
        public ICommand VisibilityChangedCommand
        {
            get => (ICommand) GetValue(VisibilityChangedCommandProperty);
            set => SetValue(VisibilityChangedCommandProperty, value);
        }

        protected PageBase()
        {
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(PageBase));
            }
            
            // Affects only iOS. It keeps page content inside the safe area instead of under the
            // status bar.
            On<iOS>().SetUseSafeArea(true);
        }

        protected override void OnAppearing()
        {
            base.OnAppearing();
            if (IsDebugLog)
            {
                Debug.WriteLine(nameof(OnAppearing));
            }
            
            // Custom ナビで使うジェスチャーの制御
            if (Xamarin.Forms.Application.Current.MainPage is Xamarin.Forms.MasterDetailPage masterDetailPage)
            {
                // The match accepts any MasterDetailPage, but the value is then used as a
                // RootPage, so the master-detail main page is expected to be that type.
                var rootPage = masterDetailPage as RootPage;
                rootPage.IsGestureEnabled = _isGestureEnabled;

                if (!_isGestureEnabled)
                {
                    // _isGestureEnabled is false here, so this sets IsPresented to false and
                    // closes the menu if it is open.
                    rootPage.IsPresented = _isGestureEnabled;
                }
            }
        }

        /// <summary>
        /// 画面表示変更イベント発動処理
        /// </summary>
        /// <param name="visible">Visibleになったら true、Invisibleになったら false</param>
        public void PageVisibilityChanged(bool visible)
        {
            // With no command bound, nothing happens. A command that rejects the value in
            // CanExecute is not run.
            if (VisibilityChangedCommand == null)
            {
                return;
            }

            if (VisibilityChangedCommand.CanExecute(visible))
            {
                VisibilityChangedCommand.Execute(visible);
            }
        }
    }
}
