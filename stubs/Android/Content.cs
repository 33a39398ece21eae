// Stands in for Android.Content, Android.Content.PM, Android.Content.Res, Android.Database and Android.Provider of Mono.Android.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using Android.Host;
using Android.OS;
using Java.IO;
using Uri = Android.Net.Uri;

namespace Android.Content
{
    [Flags] public enum ActivityFlags { GrantReadUriPermission = 1, NewTask = 268435456 }

    public interface IDialogInterface : Java.Lang.IJavaObject { void Cancel(); void Dismiss(); }

    /// <summary>A context: every one sees the same device (app data folder, assets, resources, system services).</summary>
    public abstract class Context : Java.Lang.Object
    {
        public const string ActivityService = "activity";
        public const string ConnectivityService = "connectivity";
        public const string InputMethodService = "input_method";
        public const string LocationService = "location";

        public virtual Res.AssetManager Assets => Res.AssetManager.Shared;
        public virtual Res.Resources Resources => Res.Resources.Shared;
        public virtual ContentResolver ContentResolver => ContentResolver.Shared;
        public virtual PM.PackageManager PackageManager => PM.PackageManager.Shared;
        public virtual string PackageName => DeviceState.PackageName;

        /// <summary>The app's private files folder: the app data folder itself (where SpecialFolder.Personal points on Android).</summary>
        public virtual Java.IO.File FilesDir { get { Directory.CreateDirectory(DeviceState.AppDataFolder); return new Java.IO.File(DeviceState.AppDataFolder); } }

        /// <summary>The app's folder on shared storage (created on demand, like Android does).</summary>
        public virtual Java.IO.File GetExternalFilesDir(string type)
        {
            var p = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, "Android", "data", PackageName, "files");
            if (!string.IsNullOrEmpty(type)) p = Path.Combine(p, type);
            Directory.CreateDirectory(p);
            return new Java.IO.File(p);
        }

        /// <summary>
        /// Only these five names give a service here, and the activity, connectivity and
        /// input-method managers are built anew on each call; any other name gives null, even one
        /// that Android would serve.
        /// </summary>
        public virtual Java.Lang.Object GetSystemService(string name)
        {
            switch (name)
            {
                case ActivityService: return new Android.App.ActivityManager();
                case ConnectivityService: return new Android.Net.ConnectivityManager();
                case InputMethodService: return new Android.Views.InputMethods.InputMethodManager();
                case LocationService: return Android.Locations.LocationManager.Shared;
                case "layout_inflater": return Android.Views.LayoutInflater.FromContext(this);
                default: return null;
            }
        }

        /// <summary>Another app would open the Intent: printed and recorded in DeviceState.StartedIntents.</summary>
        public virtual void StartActivity(Intent intent)
        {
            // This never fails, whereas Android throws ActivityNotFoundException when no app
            // handles the Intent.
            lock (DeviceState.StartedIntents) DeviceState.StartedIntents.Add(intent);
            System.Console.WriteLine("[activity] " + intent);
        }

        public virtual string GetString(int resId) => Resources.GetString(resId);
    }

    public class ContextWrapper : Context { public ContextWrapper() { } }
    public class ContextThemeWrapper : ContextWrapper { public ContextThemeWrapper() { } }

    public class Intent : Java.Lang.Object
    {
        public const string ActionMain = "android.intent.action.MAIN";
        public const string ActionSend = "android.intent.action.SEND";
        public const string ActionView = "android.intent.action.VIEW";
        public const string CategoryBrowsable = "android.intent.category.BROWSABLE";
        public const string CategoryDefault = "android.intent.category.DEFAULT";
        public const string ExtraSubject = "android.intent.extra.SUBJECT";
        public const string ExtraText = "android.intent.extra.TEXT";

        public Intent() { }
        public Intent(string action) { Action = action; }
        public Intent(string action, Uri uri) { Action = action; Data = uri; }
        public virtual string Action { get; set; }
        public virtual Uri Data { get; set; }
        public virtual string Type { get; private set; }
        public virtual ActivityFlags Flags { get; private set; }
        public IDictionary<string, string> Extras { get; } = new Dictionary<string, string>();
        public virtual Intent SetAction(string action) { Action = action; return this; }
        /// <summary>
        /// Setting the type leaves Data as it was, and setting Data leaves the type; on Android
        /// each of setType and setData clears the other.
        /// </summary>
        public virtual Intent SetType(string type) { Type = type; return this; }
        public virtual Intent SetDataAndType(Uri data, string type) { Data = data; Type = type; return this; }
        public virtual Intent SetFlags(ActivityFlags flags) { Flags = flags; return this; }
        public virtual Intent AddFlags(ActivityFlags flags) { Flags |= flags; return this; }
        public virtual Intent PutExtra(string name, string value) { Extras[name] = value; return this; }
        public override string ToString()
            => $"{Action} {Data}{(Type != null ? " type=" + Type : "")}{string.Concat(Extras.Select(e => $" {e.Key}={e.Value}"))}";
    }

    public class DialogClickEventArgs : EventArgs
    {
        public DialogClickEventArgs(int which) { Which = which; }
        public int Which { get; }
    }
    public class DialogMultiChoiceClickEventArgs : EventArgs
    {
        public DialogMultiChoiceClickEventArgs(int which, bool isChecked) { Which = which; IsChecked = isChecked; }
        public int Which { get; }
        public bool IsChecked { get; }
    }

    public class ContentValues : Java.Lang.Object
    {
        internal readonly Dictionary<string, object> Values = new Dictionary<string, object>();
        public void Put(string key, string value) => Values[key] = value;
        public void Put(string key, int value) => Values[key] = value;
        public void Clear() => Values.Clear();
        public string GetAsString(string key) => Values.TryGetValue(key, out var v) ? Convert.ToString(v, System.Globalization.CultureInfo.InvariantCulture) : null;
    }

    public class ContentUris : Java.Lang.Object
    {
        public static Uri WithAppendedId(Uri contentUri, long id) => Uri.Parse(contentUri.ToString().TrimEnd('/') + "/" + id);
        /// <summary>
        /// A last segment that is not a number gives -1 here. Android throws NumberFormatException
        /// for such a segment and gives -1 only for a URI that has no path segment.
        /// </summary>
        public static long ParseId(Uri uri) => long.TryParse(uri.LastPathSegment, out var id) ? id : -1;
    }

    /// <summary>file: URIs open the file; content URIs of the media store open the image the store holds (its rows live in memory).</summary>
    public class ContentResolver : Java.Lang.Object
    {
        internal static readonly ContentResolver Shared = new ContentResolver();
        readonly Dictionary<long, Dictionary<string, object>> images = new Dictionary<long, Dictionary<string, object>>();
        long nextId = 1;

        static string ImagesBase => Android.Provider.MediaStore.Images.Media.ExternalContentUri.ToString();

        Dictionary<string, object> Row(Uri uri)
        {
            var s = uri?.ToString() ?? "";
            if (!s.StartsWith(ImagesBase + "/")) return null;
            lock (images) return images.TryGetValue(ContentUris.ParseId(uri), out var r) ? r : null;
        }

        string PathOf(Uri uri)
        {
            if (uri == null) throw new ArgumentNullException(nameof(uri));
            if (uri.Scheme == "file") return uri.Path;
            var row = Row(uri);
            if (row != null) return (string)row["_data"];
            if (uri.Scheme == "content" && AndroidX.Core.Content.FileProvider.Files.TryGetValue(uri.ToString(), out var f)) return f;
            throw new System.IO.FileNotFoundException("No content provider for " + uri);
        }

        public Uri Insert(Uri url, ContentValues values)
        {
            if (url?.ToString() != ImagesBase) throw new ArgumentException("Unknown URL " + url);
            var row = new Dictionary<string, object>(values.Values);
            if (!row.ContainsKey("_data"))
            {
                var name = values.GetAsString("_display_name") ?? "image";
                // Only image/jpeg gets an extension added here, whereas MediaStore adds the
                // extension of whatever image mime type it is given.
                if (Path.GetExtension(name) == "" && values.GetAsString("mime_type") == "image/jpeg") name += ".jpg";
                var rel = values.GetAsString("relative_path") ?? Android.OS.Environment.DirectoryPictures;
                var dir = Path.Combine(Android.OS.Environment.ExternalStorageDirectory.AbsolutePath, rel);
                Directory.CreateDirectory(dir);
                row["_data"] = Path.Combine(dir, name);
            }
            row["date_modified"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds();
            long id;
            lock (images) { id = nextId++; row["_id"] = id; images[id] = row; }
            return ContentUris.WithAppendedId(url, id);
        }

        /// <summary>
        /// where and selectionArgs are ignored, so the row named by the URI is always the one
        /// changed; Android applies the selection and may change nothing.
        /// </summary>
        public int Update(Uri uri, ContentValues values, string where, string[] selectionArgs)
        {
            var row = Row(uri);
            if (row == null) return 0;
            lock (images) { foreach (var kv in values.Values) row[kv.Key] = kv.Value; row["date_modified"] = DateTimeOffset.UtcNow.ToUnixTimeSeconds(); }
            return 1;
        }

        public Stream OpenInputStream(Uri uri) => System.IO.File.OpenRead(PathOf(uri));
        public Stream OpenOutputStream(Uri uri)
        {
            var p = PathOf(uri);
            Directory.CreateDirectory(Path.GetDirectoryName(p));
            return System.IO.File.Create(p);
        }
        /// <summary>
        /// The mode is ignored, so a file that does not exist yet fails even for "w". Android opens
        /// a freshly inserted media row's file for writing.
        /// </summary>
        public ParcelFileDescriptor OpenFileDescriptor(Uri uri, string mode)
        {
            var p = PathOf(uri);
            if (!System.IO.File.Exists(p)) throw new System.IO.FileNotFoundException(p);
            return new ParcelFileDescriptor(p);
        }

        /// <summary>The media store's images whose file holds bytes (not pending), newest first; the selection is not parsed.</summary>
        public Android.Database.ICursor Query(Uri uri, string[] projection, string selection, string[] selectionArgs, string sortOrder)
        {
            // sortOrder is ignored too. A URI other than the images one gives an empty cursor
            // here, where Android returns null for an authority with no provider. A null
            // projection, which Android takes as all columns, throws here once any row matches.
            if (uri?.ToString() != ImagesBase) return new Android.Database.ListCursor(projection, new List<object[]>());
            List<Dictionary<string, object>> rows;
            lock (images) rows = images.Values.Where(r => !(r.TryGetValue("is_pending", out var p) && Convert.ToInt32(p) == 1)
                                                        && System.IO.File.Exists((string)r["_data"]) && new FileInfo((string)r["_data"]).Length > 0)
                                             .OrderByDescending(r => (long)r["date_modified"]).ThenByDescending(r => (long)r["_id"]).ToList();
            return new Android.Database.ListCursor(projection, rows.Select(r => projection.Select(c => r.TryGetValue(c, out var v) ? v : null).ToArray()).ToList());
        }
    }
}

namespace Android.Content.PM
{
    public enum ConfigChanges { Orientation = 128, ScreenSize = 1024 }
    public enum PackageInfoFlags { MatchDefaultOnly = 65536 }
    public enum Permission { Denied = -1, Granted = 0 }
    public enum ScreenOrientation { Unspecified = -1, Landscape = 0, Portrait = 1 }

    public class PackageInfo : Java.Lang.Object
    {
        public string PackageName { get; set; }
        public int VersionCode { get; set; }
        public string VersionName { get; set; }
    }
    public class ResolveInfo : Java.Lang.Object { }

    public class PackageManager : Java.Lang.Object
    {
        internal static readonly PackageManager Shared = new PackageManager();
        /// <summary>The app's own package, as its manifest declares it.</summary>
        public virtual PackageInfo GetPackageInfo(string packageName, int flags)
        {
            if (packageName != DeviceState.PackageName) throw new NameNotFoundException(packageName);
            return new PackageInfo { PackageName = packageName, VersionName = DeviceState.VersionName, VersionCode = DeviceState.VersionCode };
        }
        /// <summary>The device has an app for every Intent (a browser, a mailer, a PDF viewer).</summary>
        public virtual IList<ResolveInfo> QueryIntentActivities(Intent intent, PackageInfoFlags flags) => new List<ResolveInfo> { new ResolveInfo() };

        public class NameNotFoundException : Java.Lang.Exception { public NameNotFoundException(string name) : base(name) { } }
    }
}

namespace Android.Content.Res
{
    public class ColorStateList : Java.Lang.Object
    {
        /// <summary>
        /// The states are dropped. Android picks among the colors by the view's state, but here the
        /// list keeps only its colors.
        /// </summary>
        public ColorStateList(int[][] states, int[] colors) { Colors = colors; }
        public int[] Colors { get; }
        public static ColorStateList ValueOf(Android.Graphics.Color color) => new ColorStateList(new[] { new int[0] }, new[] { (int)color });
    }

    public class Configuration : Java.Lang.Object
    {
        Java.Util.Locale locale;
        /// <summary>The device locale (the process's UI culture) unless set.</summary>
        public Java.Util.Locale Locale { get => locale ?? Java.Util.Locale.Default; set => locale = value; }
    }

    /// <summary>Reads the app's Assets/ folder (DeviceState.ProjectFolder).</summary>
    public class AssetManager : Java.Lang.Object
    {
        internal static readonly AssetManager Shared = new AssetManager();
        public Stream Open(string fileName)
        {
            var p = Path.Combine(DeviceState.ProjectFolder, "Assets", fileName);
            if (!System.IO.File.Exists(p)) throw new Java.IO.FileNotFoundException(fileName);
            return System.IO.File.OpenRead(p);
        }
    }

    /// <summary>The resources of a portrait phone (1080x1920 px, density 3), with the ids of the app's Resource class.</summary>
    public class Resources : Java.Lang.Object
    {
        internal static readonly Resources Shared = new Resources();
        public static Resources System => Shared;
        readonly Android.Util.DisplayMetrics metrics = new Android.Util.DisplayMetrics { WidthPixels = 1080, HeightPixels = 1920, Density = 3f, ScaledDensity = 3f };
        readonly Configuration configuration = new Configuration();
        public virtual Android.Util.DisplayMetrics DisplayMetrics => metrics;
        public virtual Configuration Configuration => configuration;

        /// <summary>The id of a resource by name and type ("drawable", "id", "layout", ...); 0 when the app has none.</summary>
        public virtual int GetIdentifier(string name, string defType, string defPackage) => ResourceTable.Lookup(defType, name);
        /// <summary>The framework's own strings (the app's code names no string resource of its own).</summary>
        public virtual string GetString(int id) => id == Android.Resource.String.Cancel ? "Cancel" : throw new NotFoundException("String resource ID #0x" + id.ToString("x"));

        public class NotFoundException : Java.Lang.Exception { public NotFoundException(string name) : base(name) { } }
    }

    /// <summary>The app's resource ids, read off the nested classes of its generated <c>Resource</c> class (in every loaded assembly), and its res/ files.</summary>
    public static class ResourceTable
    {
        static readonly object gate = new object();
        static readonly HashSet<Assembly> scanned = new HashSet<Assembly>();
        static readonly Dictionary<string, Dictionary<string, int>> byKind = new Dictionary<string, Dictionary<string, int>>(StringComparer.OrdinalIgnoreCase);
        static readonly Dictionary<int, (string Kind, string Name)> byId = new Dictionary<int, (string, string)>();
        static int nextId = 0x7F700000;
        static readonly Dictionary<string, string> kindNames = new Dictionary<string, string>(StringComparer.OrdinalIgnoreCase)
        { { "anim", "Animation" }, { "animation", "Animation" }, { "dimen", "Dimension" }, { "attr", "Attribute" } };

        /// <summary>The app's assembly, read even before anything loads it (a host sets it when it starts the app).</summary>
        public static Assembly AppAssembly { get; set; }

        /// <summary>Reads the Resource classes of assemblies loaded since the last look-up.</summary>
        static void Load()
        {
            foreach (var a in AppDomain.CurrentDomain.GetAssemblies().Append(AppAssembly).Where(a => a != null))
            {
                if (a.IsDynamic || !scanned.Add(a)) continue;
                Type[] types;
                try { types = a.GetTypes(); } catch (ReflectionTypeLoadException e) { types = e.Types.Where(t => t != null).ToArray(); }
                foreach (var r in types.Where(t => t.Name == "Resource" && !t.IsNested && t != typeof(Android.Resource)))
                    foreach (var nested in r.GetNestedTypes())
                    {
                        if (!byKind.TryGetValue(nested.Name, out var map)) byKind[nested.Name] = map = new Dictionary<string, int>();
                        foreach (var f in nested.GetFields(BindingFlags.Public | BindingFlags.Static).Where(f => f.FieldType == typeof(int)))
                        {
                            var v = (int)f.GetValue(null);
                            map[f.Name] = v;
                            byId[v] = (nested.Name, f.Name);
                        }
                    }
            }
        }

        public static int Lookup(string kind, string name)
        {
            var k = kindNames.TryGetValue(kind ?? "", out var kn) ? kn : kind ?? "";
            lock (gate)
            {
                Load();
                if (byKind.TryGetValue(k, out var map) && map.TryGetValue(name, out var id)) return id;
                // a resource file the Resource class does not name (and an "@+id/" a layout declares) gets an id of its own
                if (!k.Equals("Id", StringComparison.OrdinalIgnoreCase) && ResFile(k, name) == null) return 0;
                if (!byKind.TryGetValue(k, out map)) byKind[k] = map = new Dictionary<string, int>();
                while (byId.ContainsKey(nextId)) nextId++;
                id = nextId++;
                map[name] = id; byId[id] = (k, name);
                return id;
            }
        }

        public static string NameOf(int id) { lock (gate) { Load(); return byId.TryGetValue(id, out var e) ? e.Name : null; } }
        public static string KindOf(int id) { lock (gate) { Load(); return byId.TryGetValue(id, out var e) ? e.Kind : null; } }

        /// <summary>The res/ file of a resource: res/{kind}*/{name}.* (kind folder names as Android spells them).</summary>
        public static string ResFile(string kind, string name)
        {
            if (name == null) return null;
            var folder = kind.ToLowerInvariant();
            if (folder == "animation") folder = "anim";
            var res = Path.Combine(DeviceState.ProjectFolder, "res");
            if (!Directory.Exists(res)) return null;
            foreach (var d in Directory.GetDirectories(res).Where(d => Path.GetFileName(d).Equals(folder, StringComparison.OrdinalIgnoreCase)
                                                                          || Path.GetFileName(d).StartsWith(folder + "-", StringComparison.OrdinalIgnoreCase)).OrderBy(d => d.Length))
                foreach (var f in Directory.GetFiles(d))
                    if (Path.GetFileNameWithoutExtension(f).Equals(name, StringComparison.OrdinalIgnoreCase) || Path.GetFileName(f).Equals(name + ".9.png", StringComparison.OrdinalIgnoreCase))
                        return f;
            return null;
        }
    }
}

namespace Android.Database
{
    public interface ICursor : Java.Lang.IJavaObject
    {
        void Close();
        int Count { get; }
        int GetColumnIndexOrThrow(string columnName);
        long GetLong(int columnIndex);
        string GetString(int columnIndex);
        bool MoveToFirst();
        bool MoveToNext();
    }

    class ListCursor : Java.Lang.Object, ICursor
    {
        readonly string[] columns; readonly List<object[]> rows; int pos = -1;
        public ListCursor(string[] columns, List<object[]> rows) { this.columns = columns ?? new string[0]; this.rows = rows; }
        public void Close() { }
        public int Count => rows.Count;
        public int GetColumnIndexOrThrow(string columnName)
        {
            var i = Array.IndexOf(columns, columnName);
            if (i < 0) throw new ArgumentException("column '" + columnName + "' does not exist");
            return i;
        }
        public long GetLong(int columnIndex) => Convert.ToInt64(rows[pos][columnIndex] ?? 0L);
        /// <summary>
        /// A null column gives an empty string here, because Convert.ToString turns null into "",
        /// whereas Android's database cursors return null.
        /// </summary>
        public string GetString(int columnIndex) => Convert.ToString(rows[pos][columnIndex], System.Globalization.CultureInfo.InvariantCulture);
        public bool MoveToFirst() { pos = 0; return rows.Count > 0; }
        public bool MoveToNext() { if (pos + 1 >= rows.Count) { pos = rows.Count; return false; } pos++; return true; }
    }
}

namespace Android.Provider
{
    public sealed class MediaStore : Java.Lang.Object
    {
        public sealed class Images : Java.Lang.Object
        {
            public static class ImageColumns
            {
                public const string Data = "_data";
                public const string DisplayName = "_display_name";
                public const string IsPending = "is_pending";
                public const string MimeType = "mime_type";
                public const string RelativePath = "relative_path";
                public const string Title = "title";
                public const string DateModified = "date_modified";
            }
            public sealed class Media : Java.Lang.Object
            {
                public static Android.Net.Uri ExternalContentUri => Android.Net.Uri.Parse("content://media/external/images/media");
                public static class InterfaceConsts { public const string Id = "_id"; public const string Data = "_data"; }
            }
        }
    }
}
