// Stands in for Android.Runtime, the Android root namespace (Manifest, framework Resource ids) and Android.OS of Mono.Android.
using System;
using Java.Lang;

namespace Android.Runtime
{
    public static class AndroidEnvironment
    {
        public static event EventHandler<RaiseThrowableEventArgs> UnhandledExceptionRaiser;
        /// <summary>Hands an exception nobody caught to the handlers, as Android's runtime does; true when one was registered.</summary>
        public static bool RaiseUnhandled(System.Exception e)
        {
            var h = UnhandledExceptionRaiser; if (h == null) return false;
            h(null, new RaiseThrowableEventArgs(e)); return true;
        }
    }
    public class RaiseThrowableEventArgs : EventArgs
    {
        public RaiseThrowableEventArgs(System.Exception e) { Exception = e; }
        public System.Exception Exception { get; }
    }
    public static class Extensions
    {
        /// <summary>
        /// A plain CLR cast here that throws InvalidCastException on a mismatch, where
        /// Xamarin.Android checks the Java type and may return a new wrapper.
        /// </summary>
        public static TResult JavaCast<TResult>(this IJavaObject instance) where TResult : class, IJavaObject => (TResult)instance;
    }
    [AttributeUsage(AttributeTargets.Parameter | AttributeTargets.ReturnValue)] public sealed class GeneratedEnumAttribute : Attribute { }
    /// <summary>
    /// Empty here; in Xamarin.Android it refreshes the app's Resource ids.
    /// </summary>
    public static class ResourceIdManager { public static void UpdateIdValues() { } }
    public enum JniHandleOwnership { DoNotTransfer = 0, TransferLocalRef = 1, TransferGlobalRef = 2 }
}

namespace Android
{
    public sealed class Manifest
    {
        public sealed class Permission
        {
            public const string AccessFineLocation = "android.permission.ACCESS_FINE_LOCATION";
                public const string Camera = "android.permission.CAMERA";
            public const string WriteExternalStorage = "android.permission.WRITE_EXTERNAL_STORAGE";
        }
    }
    /// <summary>The framework's own resource ids.</summary>
    public sealed class Resource
    {
        public sealed class Id { public const int Content = 16908290; public const int Text1 = 16908308; }
        public sealed class Layout { public const int SimpleListItem1 = 17367043; }
        public sealed class String { public const int Cancel = 17039360; }
    }
}

namespace Android.OS
{
    public enum BuildVersionCodes { M = 23, Q = 29 }
    /// <summary>The device: a phone on Android 10.</summary>
    public class Build : Java.Lang.Object
    {
        /// <summary>
        /// The process architecture in lower case, such as "x64", rather than an Android ABI name
        /// such as "arm64-v8a".
        /// </summary>
        public static string CpuAbi => System.Runtime.InteropServices.RuntimeInformation.ProcessArchitecture.ToString().ToLowerInvariant();
        public static string Manufacturer => "stand-in";
        public static string Model => "headless";
        public class VERSION : Java.Lang.Object
        {
            public static string Release => "10";
            public static string Sdk => ((int)SdkInt).ToString();
            public static BuildVersionCodes SdkInt => BuildVersionCodes.Q;
        }
    }
    public class Bundle : Java.Lang.Object { }
    public interface IBinder : IJavaObject { }

    public class Environment : Java.Lang.Object
    {
        public static string DirectoryPictures => "Pictures";
        /// <summary>Root of the emulated shared storage, under the app data folder.</summary>
        public static Java.IO.File ExternalStorageDirectory => new Java.IO.File(System.IO.Path.Combine(Android.Host.DeviceState.AppDataFolder, "sdcard"));
        public static Java.IO.File GetExternalStoragePublicDirectory(string type)
            => new Java.IO.File(System.IO.Path.Combine(ExternalStorageDirectory.AbsolutePath, type ?? ""));
    }

    public class ParcelFileDescriptor : Java.Lang.Object
    {
        public ParcelFileDescriptor(string path) { FileDescriptor = new Java.IO.FileDescriptor(path); }
        public Java.IO.FileDescriptor FileDescriptor { get; }
    }
}
