// Stands in for Android's activity launching: creates the app's Application once, then an Activity, and runs its lifecycle on the main thread.
using System;
using System.Linq;
using System.Reflection;
using Android.App;
using Android.Content;
using Android.OS;

namespace Android.Host
{
    public sealed class Launcher
    {
        static Application application;

        public Activity Activity { get; }

        Launcher(Activity activity) { Activity = activity; }

        /// <summary>The Application the launcher created (the app's own Application subclass when it has one).</summary>
        public static Application Application => application;

        public static Launcher Launch<TActivity>(Intent intent = null, Bundle savedInstanceState = null) where TActivity : Activity
            => Launch(typeof(TActivity), intent, savedInstanceState);

        /// <summary>
        /// As Android does for a launcher icon (default Intent: MAIN/LAUNCHER) or a deep link (an ActionView Intent):
        /// creates the Activity and runs OnCreate, OnStart, OnResume and gives it the window focus.
        /// </summary>
        public static Launcher Launch(Type activityType, Intent intent = null, Bundle savedInstanceState = null)
        {
            return MainThread.Invoke(() =>
            {
                CreateApplication(activityType.Assembly);
                var activity = (Activity)Activator.CreateInstance(activityType);
                activity.Intent = intent ?? new Intent(Intent.ActionMain);
                Console.WriteLine($"[launcher] {activityType.FullName} {activity.Intent}");
                activity.PerformCreate(savedInstanceState);
                activity.PerformStart();
                activity.PerformResume();
                activity.PerformWindowFocusChanged(true);
                return new Launcher(activity);
            });
        }

        /// <summary>The app goes to the background: OnPause, then OnStop.</summary>
        public void Pause() => MainThread.Invoke(() =>
        {
            Activity.PerformWindowFocusChanged(false);
            Activity.PerformPause();
            Activity.PerformStop();
        });

        /// <summary>The app comes back to the front: OnRestart, OnStart, OnResume.</summary>
        public void Resume() => MainThread.Invoke(() =>
        {
            Activity.PerformRestart();
            Activity.PerformStart();
            Activity.PerformResume();
            Activity.PerformWindowFocusChanged(true);
        });

        /// <summary>The back key; when the Activity finishes, it is paused, stopped and destroyed.</summary>
        public void Back() => MainThread.Invoke(() =>
        {
            Activity.OnBackPressed();
            if (Activity.IsFinishing) Activity.PerformFinish();
        });

        /// <summary>Ends the Activity: OnPause, OnStop, OnDestroy.</summary>
        public void Destroy() => MainThread.Invoke(Activity.PerformFinish);

        /// <summary>The process starts once: the app's Application subclass (else a plain Application) is created and gets OnCreate.</summary>
        static void CreateApplication(Assembly appAssembly)
        {
            if (application != null) return;
            // each of the app's image loaders keeps a pool thread in its loop: start enough pool threads at once, as a phone's
            // runtime (with more cores than this machine) does, so timers and awaits are not held up behind them
            System.Threading.ThreadPool.GetMinThreads(out var workers, out var io);
            System.Threading.ThreadPool.SetMinThreads(Math.Max(workers, 32), io);
            // Android creates the app's data folder before the app runs (SpecialFolder.Personal is only returned when it exists).
            System.IO.Directory.CreateDirectory(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal, System.Environment.SpecialFolderOption.DoNotVerify));
            Android.Content.Res.ResourceTable.AppAssembly = appAssembly;
            var type = appAssembly.GetTypes().FirstOrDefault(t => typeof(Application).IsAssignableFrom(t) && !t.IsAbstract
                                                                 && t.GetCustomAttribute<ApplicationAttribute>() != null)
                       ?? typeof(Application);
            const BindingFlags any = BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance;
            var plain = type.GetConstructor(any, null, Type.EmptyTypes, null);
            application = plain != null
                ? (Application)plain.Invoke(null)
                : (Application)type.GetConstructor(any, null, new[] { typeof(IntPtr), typeof(Android.Runtime.JniHandleOwnership) }, null)
                                   .Invoke(new object[] { IntPtr.Zero, default(Android.Runtime.JniHandleOwnership) });
            application.OnCreate();
        }
    }
}
