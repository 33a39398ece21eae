/*
 * Keeps static handles that code outside any activity needs: the Application instance once Android
 * has created it, the activity to draw on, and a shown or hidden flag for the busy overlay.
 * GetApplicationContext returns this object only after OnCreate has run; before that it gives
 * Application.Context. The overlay is the view with id progressbar in the front activity. Showing
 * or hiding sets the flag even when no such view is found, so IsIndicatorShowing reports the last
 * request rather than what is on screen.
 */
using System;
using Android.App;
using Android.Content;
using Android.Runtime;
using Android.Views;

// The platform services 001 resolves through Xamarin.Forms.DependencyService.
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.SQLiteService))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.Localize))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.ApplicationUtil))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.ImageHelper))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.Location))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.MailService))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.NativeUtil))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.WebBrowserService))]
[assembly: Xamarin.Forms.Dependency(typeof(SoltaRen.Droid.DependencyService.EntryAlertService))]

namespace SoltaRen.Droid
{
    /// <summary>
    /// The application object: the context that outlives the activities, the activity Forms runs
    /// in, and the busy overlay MainActivity adds over the content.
    /// </summary>
    [Application]
    public class MainApplication : Application
    {
        private static MainApplication _instance;
        private static Activity _activity;
        private static bool _isIndicatorShowing;

        /// <summary>The activity in front: the one set last, else the one Forms was initialised with.</summary>
        public static Activity _Activity
        {
            // Forms.Context is used only while no activity has been set; setting null brings back
            // that fallback.
            get { return _activity ?? Xamarin.Forms.Forms.Context as Activity; }
            set { _activity = value; }
        }

        /// <summary>
        /// Android creates the application object through this handle constructor, so it has to
        /// stay.
        /// </summary>
        public MainApplication(IntPtr handle, JniHandleOwnership transer) : base(handle, transer)
        {
        }

        public override void OnCreate()
        {
            base.OnCreate();
            _instance = this;
        }

        public static Context GetApplicationContext()
        {
            return (Context)_instance ?? Application.Context;
        }

        public static void ShowIndicator()
        {
            _isIndicatorShowing = true;
            SetIndicatorVisibility(ViewStates.Visible);
        }

        public static void HideIndicator()
        {
            _isIndicatorShowing = false;
            SetIndicatorVisibility(ViewStates.Gone);
        }

        public static bool IsIndicatorShowing()
        {
            return _isIndicatorShowing;
        }

        private static void SetIndicatorVisibility(ViewStates state)
        {
            // The activity and the view may both be absent, for example before Forms starts; then
            // the call does nothing.
            var overlay = _Activity?.FindViewById(Resource.Id.progressbar);
            if (overlay != null) overlay.Visibility = state;
        }
    }
}
