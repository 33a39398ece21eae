// Stands in for Xamarin.Forms.Platform.Android's Forms.Init: a headless platform (main dispatcher thread, timers, named sizes, assembly scan).
using System;
using System.IO;
using System.Net.Http;
using System.Reflection;
using System.Security.Cryptography;
using System.Text;
using System.Threading;
using System.Threading.Tasks;
using Android.Content;
using Android.Host;
using Android.OS;
using Xamarin.Forms.Internals;

namespace Xamarin.Forms
{
    public static class Forms
    {
        static readonly object dialogSubscriber = new object();

        [Obsolete("Context is obsolete as of version 2.5. Please use a local context instead.")]
        public static Context Context { get; private set; }

        public static bool IsInitialized { get; private set; }

        public static void Init(Context activity, Bundle bundle)
        {
#pragma warning disable CS0618
            Context = activity;
#pragma warning restore CS0618
            if (IsInitialized) return;
            Device.PlatformServices = new HeadlessPlatformServices();
            Device.Info = new HeadlessDeviceInfo(activity);
            Device.SetIdiom(TargetIdiom.Phone);
            DependencyService.Register<ISystemResourcesProvider, SystemResourcesProvider>();
            DependencyService.Register<IDeserializer, PropertiesDeserializer>();
            Registrar.RegisterAll(new[] { typeof(ExportRendererAttribute), typeof(ExportCellAttribute) });
            MessagingCenter.Subscribe<Page, AlertArguments>(dialogSubscriber, Page.AlertSignalName, (page, a) =>
            {
                int i = Dialogs.Answer(a.Title, a.Message, a.Accept, a.Cancel);
                MainThread.Post(() => a.SetResult(i == 0));
            });
            MessagingCenter.Subscribe<Page, ActionSheetArguments>(dialogSubscriber, Page.ActionSheetSignalName, (page, a) =>
            {
                var buttons = new System.Collections.Generic.List<string>(a.Buttons ?? new string[0]) { a.Destruction, a.Cancel };
                int i = Dialogs.Answer(a.Title, null, buttons.ToArray());
                MainThread.Post(() => a.SetResult(i < 0 ? null : buttons[i]));
            });
            IsInitialized = true;
        }

        sealed class HeadlessPlatformServices : IPlatformServices
        {
            static readonly HttpClient http = new HttpClient();

            public bool IsInvokeRequired => !MainThread.IsMainThread;
            public string RuntimePlatform => Device.Android;
            public OSAppTheme RequestedTheme => OSAppTheme.Light;

            public void BeginInvokeOnMainThread(Action action) => MainThread.Post(action);
            public Ticker CreateTicker() => new HeadlessTicker();
            public Assembly[] GetAssemblies() => AppDomain.CurrentDomain.GetAssemblies();
            public string GetHash(string input) => GetMD5Hash(input);

            public string GetMD5Hash(string input)
            {
                using (var md5 = MD5.Create())
                    return BitConverter.ToString(md5.ComputeHash(Encoding.UTF8.GetBytes(input))).Replace("-", "").ToLowerInvariant();
            }

            public double GetNamedSize(NamedSize size, Type targetElementType, bool useOldSizes)
            {
                switch (size)
                {
                    case NamedSize.Micro: return 10;
                    case NamedSize.Small: return 14;
                    case NamedSize.Medium: return 17;
                    case NamedSize.Large: return 22;
                    case NamedSize.Body: return 16;
                    case NamedSize.Caption: return 12;
                    case NamedSize.Header: return 96;
                    case NamedSize.Subtitle: return 16;
                    case NamedSize.Title: return 24;
                    default: return 14;
                }
            }

            public Color GetNamedColor(string name) => Color.Default;
            public Task<Stream> GetStreamAsync(Uri uri, CancellationToken cancellationToken) => http.GetStreamAsync(uri);
            public IIsolatedStorageFile GetUserStoreForApplication() => new IsolatedStorageFolder();
            public void OpenUriAction(Uri uri) => Console.WriteLine("[open-uri] " + uri);
            public void QuitApplication() => Console.WriteLine("[app] quit");
            public SizeRequest GetNativeSize(VisualElement view, double widthConstraint, double heightConstraint) => new SizeRequest(new Size(0, 0));

            public void StartTimer(TimeSpan interval, Func<bool> callback)
            {
                Timer timer = null;
                timer = new Timer(_ => MainThread.Post(() =>
                {
                    if (callback()) timer.Change(interval, Timeout.InfiniteTimeSpan);
                    else timer.Dispose();
                }), null, interval, Timeout.InfiniteTimeSpan);
            }
        }

        sealed class HeadlessTicker : Ticker
        {
            Timer timer;
            protected override void EnableTimer() => timer = new Timer(_ => MainThread.Post(() => SendSignals(-1)), null, 16, 16);
            protected override void DisableTimer() { timer?.Dispose(); timer = null; }
        }

        sealed class HeadlessDeviceInfo : DeviceInfo
        {
            public HeadlessDeviceInfo(Context context)
            {
                var metrics = context.Resources.DisplayMetrics;
                ScalingFactor = metrics.Density;
                PixelScreenSize = new Size(metrics.WidthPixels, metrics.HeightPixels);
                ScaledScreenSize = new Size(metrics.WidthPixels / metrics.Density, metrics.HeightPixels / metrics.Density);
                CurrentOrientation = DeviceOrientation.Portrait;
            }

            public override Size PixelScreenSize { get; }
            public override Size ScaledScreenSize { get; }
            public override double ScalingFactor { get; }
        }

        sealed class SystemResourcesProvider : ISystemResourcesProvider
        {
            public IResourceDictionary GetSystemResources()
            {
                Style style(double size) => new Style(typeof(Label)) { Setters = { new Setter { Property = Label.FontSizeProperty, Value = size } } };
                return new ResourceDictionary
                {
                    [Device.Styles.TitleStyleKey] = style(24),
                    [Device.Styles.SubtitleStyleKey] = style(16),
                    [Device.Styles.BodyStyleKey] = style(16),
                    [Device.Styles.CaptionStyleKey] = style(12),
                    [Device.Styles.ListItemTextStyleKey] = style(16),
                    [Device.Styles.ListItemDetailTextStyleKey] = style(14),
                };
            }
        }

        /// <summary>Application.Properties, kept in the app data folder.</summary>
        sealed class PropertiesDeserializer : IDeserializer
        {
            static string PathOf => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), "PropertyStore.forms");

            public Task<System.Collections.Generic.IDictionary<string, object>> DeserializePropertiesAsync()
            {
                System.Collections.Generic.IDictionary<string, object> result = null;
                if (File.Exists(PathOf))
                    using (var stream = File.OpenRead(PathOf))
                        result = (System.Collections.Generic.IDictionary<string, object>)Serializer().ReadObject(stream);
                return Task.FromResult(result);
            }

            public Task SerializePropertiesAsync(System.Collections.Generic.IDictionary<string, object> properties)
            {
                using (var stream = File.Create(PathOf))
                    Serializer().WriteObject(stream, new System.Collections.Generic.Dictionary<string, object>(properties));
                return Task.CompletedTask;
            }

            static System.Runtime.Serialization.DataContractSerializer Serializer() =>
                new System.Runtime.Serialization.DataContractSerializer(typeof(System.Collections.Generic.Dictionary<string, object>));
        }

        /// <summary>The isolated store Forms caches downloaded images in: a folder under the app data folder.</summary>
        sealed class IsolatedStorageFolder : IIsolatedStorageFile
        {
            static string Full(string path) => System.IO.Path.Combine(System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal), ".isolated", path);
            public Task CreateDirectoryAsync(string path) { Directory.CreateDirectory(Full(path)); return Task.CompletedTask; }
            public Task<bool> GetDirectoryExistsAsync(string path) => Task.FromResult(Directory.Exists(Full(path)));
            public Task<bool> GetFileExistsAsync(string path) => Task.FromResult(File.Exists(Full(path)));
            public Task<DateTimeOffset> GetLastWriteTimeAsync(string path) => Task.FromResult((DateTimeOffset)File.GetLastWriteTimeUtc(Full(path)));
            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access) => OpenFileAsync(path, mode, access, FileShare.Read);

            public Task<Stream> OpenFileAsync(string path, FileMode mode, FileAccess access, FileShare share)
            {
                Directory.CreateDirectory(System.IO.Path.GetDirectoryName(Full(path)));
                return Task.FromResult<Stream>(new FileStream(Full(path), mode, access, share));
            }
        }
    }
}
