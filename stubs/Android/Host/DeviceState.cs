// Stands in for the phone behind Mono.Android: the device state a test driver sets (network, GPS position) and where the app's files live.
using System;
using System.Collections.Generic;
using System.IO;
using System.Xml.Linq;

namespace Android.Host
{
    public static class DeviceState
    {
        /// <summary>The app's private data folder (Context.FilesDir): SpecialFolder.Personal, so a run picks it through HOME.
        /// On Linux .NET gives Personal as $HOME/Documents only once that folder exists, so it is created here; from then on
        /// every GetFolderPath(Personal) in the app agrees with it.</summary>
        public static string AppDataFolder => Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create);

        /// <summary>Network: online unless a driver sets it offline; Wifi chooses the connection type reported.</summary>
        public static bool Online { get; set; } = true;
        public static bool Wifi { get; set; } = true;

        /// <summary>Location providers switched on in the device settings.</summary>
        public static bool GpsEnabled { get; set; } = true;
        public static bool NetworkLocationEnabled { get; set; } = true;

        static readonly object gate = new object();
        static double? latitude, longitude;
        internal static readonly List<Android.Locations.ILocationListener> LocationListeners = new List<Android.Locations.ILocationListener>();

        /// <summary>The position the GPS reports, or null before a driver sets one.</summary>
        public static (double Latitude, double Longitude)? Position { get { lock (gate) return latitude.HasValue ? (latitude.Value, longitude.Value) : ((double, double)?)null; } }

        /// <summary>Sets the GPS position and delivers it to every registered location listener.</summary>
        public static void SetLocation(double lat, double lon)
        {
            Android.Locations.ILocationListener[] listeners;
            lock (gate) { latitude = lat; longitude = lon; listeners = LocationListeners.ToArray(); }
            // the fix arrives on the main thread, as Android's location callbacks do; the driver waits for it
            MainThread.Invoke(() => { foreach (var l in listeners) l.OnLocationChanged(new Android.Locations.Location("gps") { Latitude = lat, Longitude = lon }); });
        }

        /// <summary>Every Intent the app started (StartActivity), in order.</summary>
        public static readonly List<Android.Content.Intent> StartedIntents = new List<Android.Content.Intent>();

        static string projectFolder;
        /// <summary>The folder holding the app's Assets/, res/ and Properties/AndroidManifest.xml: the build output when
        /// they were copied there, else the 002_SoltaRenDroid folder found above it or the current directory. Settable.</summary>
        public static string ProjectFolder
        {
            get { return projectFolder ?? (projectFolder = FindProjectFolder()); }
            set { projectFolder = value; manifest = null; }
        }

        static string FindProjectFolder()
        {
            foreach (var start in new[] { AppContext.BaseDirectory, Directory.GetCurrentDirectory() })
            {
                if (Directory.Exists(Path.Combine(start, "Assets")) || Directory.Exists(Path.Combine(start, "res"))) return start;
                for (var d = new DirectoryInfo(start); d != null; d = d.Parent)
                {
                    var p = Path.Combine(d.FullName, "002_SoltaRenDroid");
                    if (Directory.Exists(p)) return p;
                }
            }
            return AppContext.BaseDirectory;
        }

        static XElement manifest;
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        static XElement Manifest
        {
            get
            {
                if (manifest == null)
                {
                    var f = Path.Combine(ProjectFolder, "Properties", "AndroidManifest.xml");
                    manifest = File.Exists(f) ? XElement.Load(f) : new XElement("manifest");
                }
                return manifest;
            }
        }

        /// <summary>The package name, version name and code of the app's manifest.</summary>
        public static string PackageName => (string)Manifest.Attribute("package") ?? "soltaren.droid";
        public static string VersionName => (string)Manifest.Attribute(android + "versionName") ?? "1.0";
        public static int VersionCode => int.TryParse((string)Manifest.Attribute(android + "versionCode"), out var c) ? c : 1;
    }

    /// <summary>Work for the UI thread: posted to the main thread's loop (Android.Host.MainThread).</summary>
    static class UiThread
    {
        public static void Post(Action action) => MainThread.Post(action);
        public static void PostDelayed(Action action, long delayMillis)
        {
            System.Threading.Tasks.Task.Delay(TimeSpan.FromMilliseconds(Math.Max(0, delayMillis))).ContinueWith(_ => MainThread.Post(action));
        }
    }
}
