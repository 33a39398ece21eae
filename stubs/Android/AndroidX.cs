// Stands in for the AndroidX bindings (Activity, Fragment, AppCompat, Core) of the Android support libraries: permissions are granted.
using System;
using System.Collections.Generic;
using Android.App;
using Android.Content;
using Android.Content.PM;

namespace AndroidX.Activity { public class ComponentActivity : Android.App.Activity { } }
namespace AndroidX.Fragment.App { public class FragmentActivity : AndroidX.Activity.ComponentActivity { } }
namespace AndroidX.AppCompat.App { public class AppCompatActivity : AndroidX.Fragment.App.FragmentActivity { } }

namespace AndroidX.Core.Content
{
    public class ContextCompat : Java.Lang.Object
    {
        protected ContextCompat() { }
        /// <summary>The user granted every permission the app asks for.</summary>
        public static Permission CheckSelfPermission(Context context, string permission) => Permission.Granted;
    }

    /// <summary>content://{authority}/files/{name} URIs for the app's files; the content resolver opens them.</summary>
    public class FileProvider : Java.Lang.Object
    {
        internal static readonly Dictionary<string, string> Files = new Dictionary<string, string>();
        public static Android.Net.Uri GetUriForFile(Context context, string authority, Java.IO.File file)
        {
            var uri = Android.Net.Uri.Parse("content://" + authority + "/files/" + Uri.EscapeDataString(file.Name));
            lock (Files) Files[uri.ToString()] = file.AbsolutePath;
            return uri;
        }
    }
}

namespace AndroidX.Core.App
{
    public class ActivityCompat : AndroidX.Core.Content.ContextCompat
    {
        /// <summary>The user grants the permissions at once: the activity gets its result with every one granted.</summary>
        public static void RequestPermissions(Android.App.Activity activity, string[] permissions, int requestCode)
        {
            var results = new Permission[permissions.Length];
            activity.OnRequestPermissionsResult(requestCode, permissions, results);
        }
    }
}

namespace AndroidX.Core.View
{
    public class ViewCompat : Java.Lang.Object
    {
        public static float GetY(Android.Views.View view) => view.GetY();
        public static void SetTranslationY(Android.Views.View view, float value) { view.TranslationY = value; }
    }
}
