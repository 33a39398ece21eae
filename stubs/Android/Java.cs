// Stands in for the Java.* bindings of Mono.Android (Java.Lang, Java.IO, Java.Util): plain .NET objects; Java.IO.File works over System.IO.
using System;
using System.Collections.Generic;
using System.IO;

namespace Java.Lang
{
    public interface IJavaObject : IDisposable { IntPtr Handle { get; } }
    public interface ICharSequence : IJavaObject { }

    public class Object : IJavaObject
    {
        public Object() { }
        /// <summary>
        /// Every object here reports a zero handle, unlike Mono.Android, where a live bound object
        /// holds a JNI reference with a non-zero handle.
        /// </summary>
        public IntPtr Handle => IntPtr.Zero;
        public void Dispose() { Dispose(true); GC.SuppressFinalize(this); }
        protected virtual void Dispose(bool disposing) { }
        public static implicit operator Object(string value) => value == null ? null : new String(value);
    }

    public sealed class String : Object, ICharSequence
    {
        readonly string _s;
        public String(string s) { _s = s ?? ""; }
        public override string ToString() => _s;
        public override bool Equals(object obj) => obj is String o && o._s == _s;
        public override int GetHashCode() => _s.GetHashCode();
    }

    public sealed class Class : Object
    {
        public Type Type { get; }
        Class(Type type) { Type = type; }
        public static Class FromType(Type type) => new Class(type);
    }

    public sealed class Integer : Object { public static string ToString(int i) => i.ToString(System.Globalization.CultureInfo.InvariantCulture); }

    public sealed class Math : Object
    {
        public static float Abs(float a) => System.Math.Abs(a);
        public static int Max(int a, int b) => System.Math.Max(a, b);
        public static int Min(int a, int b) => System.Math.Min(a, b);
        public static int Round(float a) => (int)System.Math.Floor(a + 0.5f);
    }

    public sealed class StringBuilder : Object
    {
        readonly System.Text.StringBuilder _sb = new System.Text.StringBuilder();
        public StringBuilder Append(string s) { _sb.Append(s ?? "null"); return this; }
        public StringBuilder Append(int i) { _sb.Append(i); return this; }
        public void SetLength(int len) { if (len <= _sb.Length) _sb.Length = len; else _sb.Append('\0', len - _sb.Length); }
        public override string ToString() => _sb.ToString();
    }

    public class Throwable : System.Exception
    {
        public Throwable() { }
        public Throwable(string message) : base(message) { }
    }
    public class Exception : Throwable
    {
        public Exception() { }
        public Exception(string message) : base(message) { }
    }
}

namespace Java.Lang.Reflect { }
namespace Java.Nio { }
namespace Java.Util.Concurrent { }
namespace Java.Util.Concurrent.Locks { }

namespace Java.IO
{
    public class IOException : Java.Lang.Exception
    {
        public IOException() { }
        public IOException(string message) : base(message) { }
    }

    public class FileNotFoundException : IOException
    {
        public FileNotFoundException() { }
        public FileNotFoundException(string message) : base(message) { }
    }

    /// <summary>An open file's descriptor; here the path it was opened on.</summary>
    public class FileDescriptor : Java.Lang.Object
    {
        public string Path { get; }
        public FileDescriptor(string path) { Path = path; }
    }

    /// <summary>java.io.File over System.IO.</summary>
    public class File : Java.Lang.Object
    {
        /// <summary>
        /// GetFullPath resolves the path at once, collapses . and .. segments and throws on an
        /// empty path; java.io.File keeps the path as given and accepts an empty one.
        /// </summary>
        public File(string path) { AbsolutePath = System.IO.Path.GetFullPath(path); }
        public string AbsolutePath { get; }
        public string Name => System.IO.Path.GetFileName(AbsolutePath);
        public bool IsFile => System.IO.File.Exists(AbsolutePath);
        public bool IsDirectory => Directory.Exists(AbsolutePath);
        public virtual bool Exists() => IsFile || IsDirectory;
        public virtual long Length() => IsFile ? new FileInfo(AbsolutePath).Length : 0;
        public virtual bool Mkdir()
        {
            if (Exists() || !Directory.Exists(System.IO.Path.GetDirectoryName(AbsolutePath))) return false;
            Directory.CreateDirectory(AbsolutePath); return true;
        }
        public virtual bool Delete()
        {
            if (IsFile) { System.IO.File.Delete(AbsolutePath); return true; }
            if (IsDirectory && Directory.GetFileSystemEntries(AbsolutePath).Length == 0) { Directory.Delete(AbsolutePath); return true; }
            return false;
        }
        public virtual File[] ListFiles()
        {
            if (!IsDirectory) return null;
            var list = new List<File>();
            foreach (var e in Directory.GetFileSystemEntries(AbsolutePath)) list.Add(new File(e));
            return list.ToArray();
        }
        public override string ToString() => AbsolutePath;
    }
}

namespace Java.Util
{
    public class Locale : Java.Lang.Object
    {
        readonly System.Globalization.CultureInfo _ci;
        public Locale(System.Globalization.CultureInfo ci) { _ci = ci; }
        /// <summary>The device locale: the process's current UI culture (en-US when the process has none).</summary>
        public static Locale Default => new Locale(System.Globalization.CultureInfo.CurrentUICulture.Name == "" ? new System.Globalization.CultureInfo("en-US") : System.Globalization.CultureInfo.CurrentUICulture);
        public string Language => _ci.TwoLetterISOLanguageName == "iv" ? "" : _ci.TwoLetterISOLanguageName;
        public string Country { get { var p = _ci.Name.Split('-'); return p.Length > 1 && p[p.Length - 1].Length == 2 ? p[p.Length - 1] : ""; } }
        /// <summary>
        /// A script is inferred for zh names that have no script subtag (zh-TW gives Hant, zh-CN
        /// gives Hans), whereas Java's Locale.getScript returns the empty string unless a script
        /// was given explicitly.
        /// </summary>
        public string Script { get { foreach (var p in _ci.Name.Split('-')) if (p.Length == 4) return p; return _ci.Name == "zh-TW" || _ci.Name == "zh-HK" || _ci.Name == "zh-MO" ? "Hant" : _ci.Name.StartsWith("zh") ? "Hans" : ""; } }
        public override string ToString() => Country.Length > 0 ? Language + "_" + Country : Language;
    }
}
