/*
 * Implements the app's Android platform services. Each method reaches Android through one of three
 * routes: MainApplication's static application context, the current activity in
 * MainApplication._Activity, or the network lookup in DroidUtil. Permission queries are forwarded
 * to MainActivity. Files are written to three places: the shared Pictures/GarteLix collection,
 * app-specific external storage, and paths given by the caller. A crash log and PDFs are read back
 * from app storage. The class's only field is the static IsDebugLog flag. Methods that use the
 * activity need _Activity to be set beforehand.
 */
using System;
using System.IO;
using Xamarin.Forms;
using System.Diagnostics;
using System.Threading.Tasks;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using Util = SoltaRen.Utils.Util;
using DroidUtil = SoltaRen.Droid.Utils.Util;

namespace SoltaRen.Droid.DependencyService
{
    public class ApplicationUtil : IApplicationUtil
    {
        /// <summary>
        /// Read once when the type is initialised from BuildConfig; it gates the debug output in
        /// Exit and SaveFile.
        /// </summary>
        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        public void Exit()
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("Exit()");
            }
            Process.GetCurrentProcess().CloseMainWindow();
            // If no activity is held, the null-conditional skips Finish and only CloseMainWindow
            // runs.
            MainApplication._Activity?.Finish();
        }

        /// <summary>
        /// With bLocalize, the mapped language code is appended straight onto filename with no
        /// separator. For example, "help_" on a Japanese device becomes "help_" plus whatever
        /// Util.FilterCorrespondenceLanguage returns for "ja". A missing asset makes Assets.Open
        /// throw, and nothing here catches it.
        /// </summary>
        public string GetAssetText(string filename, bool bLocalize)
        {
            if (bLocalize)
            {
                var locale = Android.Content.Res.Resources.System.Configuration.Locale;
                var language = locale.Language;
                // Chinese is the only language given its script subtag, so a locale with script
                // "Hans" yields "zh-Hans" and traditional and simplified variants can map to
                // different assets.
                if (language == "zh")
                {
                    language = $"{language}-{locale.Script}";
                }
                language = Util.FilterCorrespondenceLanguage(language);

                filename = $"{filename}{language}";
            }

            // Disposing the reader also closes the asset stream it wraps.
            using (var streamReader = new StreamReader(MainApplication.GetApplicationContext().Assets.Open(filename)))
                return streamReader.ReadToEnd();
        }

        public void ShowIndicator()
        {
            MainApplication.ShowIndicator();
        }

        public void HideIndicator()
        {
            MainApplication.HideIndicator();
        }

        public bool IsIndicatorShowing()
        {
            return MainApplication.IsIndicatorShowing();
        }

        public string GetStoragePath(string dir)
        {
            return null;
        }

        public void OnApplicationUpdated()
        {
        }

        public bool IsOnline()
        {
            var ni = DroidUtil.GetNetworkInfo(MainApplication.GetApplicationContext());
            // A null NetworkInfo means there is no active network, so the result is false.
            return ni != null && ni.IsConnected;
        }

        public bool IsWifi()
        {
            var ni = DroidUtil.GetNetworkInfo(MainApplication.GetApplicationContext());
            if (ni == null)
            {
                return false;
            }
            // Only Wifi and Wimax count as Wi-Fi; mobile, ethernet and every other type return
            // false.
            switch (ni.Type)
            {
                case Android.Net.ConnectivityType.Wifi:
                case Android.Net.ConnectivityType.Wimax:
                    return true;

                default:
                    return false;
            }
        }

        public string GetVersionName()
        {
            var context = MainApplication.GetApplicationContext();

            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionName;
        }

        public string GetVersionCode()
        {
            var context = MainApplication.GetApplicationContext();

            // The integer version code is returned as a decimal string, so 12 becomes "12".
            return context.PackageManager.GetPackageInfo(context.PackageName, 0).VersionCode.ToString();
        }

        public bool IsCameraGranted()
        {
            // Requires _Activity to be a MainActivity; a null or differently typed activity throws
            // here, and the same holds for the three permission methods below.
            return ((MainActivity)MainApplication._Activity).CheckCameraPermission();
        }

        public bool IsPhotoLibraryGranted()
        {
            return ((MainActivity)MainApplication._Activity).CheckStoragePermission();
        }

        public bool IsLocationGranted()
        {
            return ((MainActivity)MainApplication._Activity).CheckLocationPermission();
        }

        public bool DoNotDisplayCameraPermissionRequestAgain()
        {
            return ((MainActivity)MainApplication._Activity).DoNotDisplayCameraPermissionRequestAgain();
        }

        /// <summary>
        /// Copies an existing photo into Pictures/GarteLix and registers it with the media store; a
        /// missing source file is silently ignored.
        /// </summary>
        public void DownloadPhoto(string filePath, string fileName)
        {
            var file = new Java.IO.File(filePath);
            if (!file.Exists())
            {
                return;
            }

            var contentValues = new Android.Content.ContentValues();
            var contentResolver = MainApplication._Activity?.ContentResolver;
            contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.MimeType, "image/jpeg");
            contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.DisplayName, fileName);
            contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.Title, fileName);
            // API level 29 is the split. Below it, the file is copied into the public Pictures
            // directory and registered through the Data column path. From 29 up, scoped storage is
            // used with RelativePath and IsPending.
            if ((int)Android.OS.Build.VERSION.SdkInt < 29)
            {
                var stringBuilder = new Java.Lang.StringBuilder();
                stringBuilder.Append(Android.OS.Environment.DirectoryPictures);
                var directory = Android.OS.Environment.GetExternalStoragePublicDirectory(stringBuilder.ToString());
                // Mkdir creates only one level, so Pictures is ensured before Pictures/GarteLix;
                // if either cannot be created, nothing is copied.
                if (!directory.Exists() && !directory.Mkdir())
                {
                    return;
                }

                stringBuilder.Append("/");
                stringBuilder.Append("GarteLix");
                var gartelixDirectory = Android.OS.Environment.GetExternalStoragePublicDirectory(stringBuilder.ToString());
                if (!gartelixDirectory.Exists() && !gartelixDirectory.Mkdir())
                {
                    return;
                }

                // The builder is reset and reused for the target path, with ".jpg" appended. For
                // example, fileName "IMG01" gives ".../Pictures/GarteLix/IMG01.jpg".
                stringBuilder.SetLength(0);
                stringBuilder.Append(gartelixDirectory.AbsolutePath);
                stringBuilder.Append("/");
                stringBuilder.Append(fileName);
                stringBuilder.Append(".jpg");
                var newFilePath = stringBuilder.ToString();
                // An existing file with that name is left untouched and no media store row is
                // inserted, so repeated calls neither overwrite nor duplicate.
                if (System.IO.File.Exists(newFilePath))
                {
                    return;
                }

                System.IO.File.Copy(filePath, newFilePath);
                contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.Data, newFilePath);
                contentResolver?.Insert(Android.Provider.MediaStore.Images.Media.ExternalContentUri, contentValues);
            }
            else
            {
                // IsPending 1 keeps the new entry hidden while its bytes are written; it is reset
                // to 0 after the copy completes.
                contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.IsPending, 1);
                contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.RelativePath, Android.OS.Environment.DirectoryPictures + "/GarteLix");
                var uri = contentResolver?.Insert(Android.Provider.MediaStore.Images.Media.ExternalContentUri, contentValues);
                // The source is read through the content resolver from a file Uri built on the
                // original path.
                using (var output = contentResolver.OpenOutputStream(uri))
                using (var input = contentResolver.OpenInputStream(Android.Net.Uri.FromFile(file)))
                    input.CopyTo(output);

                // Clearing first makes the Update change only the IsPending column.
                contentValues.Clear();
                contentValues.Put(Android.Provider.MediaStore.Images.ImageColumns.IsPending, 0);
                contentResolver.Update(uri, contentValues, null, null);
            }
        }

        /// <summary>
        /// Writes bytes into app-specific external storage and replaces any file already at that
        /// path. A null array writes nothing, an empty name becomes "temporary", and an empty
        /// extension adds no dot. For example, ("pdf", "a", "pdf") gives "&lt;external
        /// files&gt;/pdf/a.pdf".
        /// </summary>
        public void SaveFile(byte[] binary, string dirName, string fileName, string extention)
        {
            if (binary == null)
            {
                return;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                fileName = "temporary";
            }
            if (string.IsNullOrEmpty(extention))
            {
                extention = string.Empty;
            }

            var directory = MainApplication.GetApplicationContext().GetExternalFilesDir(null);
            if (!directory.Exists() && !directory.Mkdir())
            {
                return;
            }

            var stringBuilder = new Java.Lang.StringBuilder();
            stringBuilder.Append(directory.AbsolutePath);
            // The root plus dirName typed into the builder is discarded and replaced with the path
            // GetExternalFilesDir(dirName) returns, which is the directory actually checked and
            // created.
            if (!string.IsNullOrEmpty(dirName))
            {
                stringBuilder.Append("/");
                stringBuilder.Append(dirName);
                var bundleDirectory = MainApplication.GetApplicationContext().GetExternalFilesDir(dirName);
                if (!bundleDirectory.Exists() && !bundleDirectory.Mkdir())
                {
                    return;
                }

                stringBuilder.SetLength(0);
                stringBuilder.Append(bundleDirectory.AbsolutePath);
            }

            stringBuilder.Append("/");
            stringBuilder.Append(fileName);
            if (!string.IsNullOrEmpty(extention))
            {
                stringBuilder.Append(".");
                stringBuilder.Append(extention);
            }

            System.IO.File.WriteAllBytes(stringBuilder.ToString(), binary);
            if (IsDebugLog)
            {
                Debug.Print($"Save length={new Java.IO.File(stringBuilder.ToString()).Length()} {stringBuilder}");
            }
        }

        /// <summary>
        /// Reads the ".CrushLog" file in the activity's internal files directory as UTF-8 and
        /// deletes it, so each log is returned once. An empty string is returned when there is no
        /// MainActivity or no file.
        /// </summary>
        public string GetCrushLog()
        {
            // The as-cast yields null for any other activity type, which leads to the empty result
            // below.
            var activity = MainApplication._Activity as MainActivity;
            var stringBuilder = new Java.Lang.StringBuilder();
            var filesDirectory = activity?.FilesDir;
            if (filesDirectory == null)
            {
                return string.Empty;
            }
            stringBuilder.Append(filesDirectory.AbsolutePath);
            stringBuilder.Append("/");
            stringBuilder.Append(".CrushLog");

            var path = stringBuilder.ToString();
            if (!System.IO.File.Exists(path))
            {
                return string.Empty;
            }

            var contents = System.IO.File.ReadAllText(path, System.Text.Encoding.UTF8);
            System.IO.File.Delete(path);

            return contents;
        }

        /// <summary>
        /// Returns -1 when the name is empty or a directory or the file is absent, -2 when no
        /// installed app can view a PDF, and 0 once a viewer has been started.
        /// </summary>
        public int OpenPdf(string dirName, string fileName)
        {
            if (string.IsNullOrEmpty(fileName))
            {
                return -1;
            }

            if (string.IsNullOrEmpty(fileName))
            {
                return -1;
            }

            // With no dirName the file is looked up in the "GarteLix" folder, where the help manual
            // is saved; a dirName names the folder instead.
            var directory = MainApplication.GetApplicationContext().GetExternalFilesDir("GarteLix");
            // The GarteLix directory must exist even when dirName is given; otherwise the result
            // is -1.
            if (!directory.Exists())
            {
                return -1;
            }

            var stringBuilder = new Java.Lang.StringBuilder();
            stringBuilder.Append(directory.AbsolutePath);
            if (!string.IsNullOrEmpty(dirName))
            {
                stringBuilder.Append("/");
                stringBuilder.Append(dirName);
                var bundleDirectory = MainApplication.GetApplicationContext().GetExternalFilesDir(dirName);
                // Unlike SaveFile, this creates no directory; a missing one gives -1.
                if (!bundleDirectory.Exists())
                {
                    return -1;
                }

                stringBuilder.SetLength(0);
                stringBuilder.Append(bundleDirectory.AbsolutePath);
            }

            stringBuilder.Append("/");
            // fileName is used as given, so it must already include its extension.
            stringBuilder.Append(fileName);

            var saveFile = new Java.IO.File(stringBuilder.ToString());
            if (!saveFile.Exists())
            {
                return -1;
            }

            var intent = new Android.Content.Intent(Android.Content.Intent.ActionView);
            // The authority is the package name plus ".fileprovider"; GetUriForFile throws unless
            // a FileProvider is registered for that authority and covers this path.
            var uri = AndroidX.Core.Content.FileProvider.GetUriForFile(
                MainApplication.GetApplicationContext(),
                MainApplication.GetApplicationContext().PackageName + ".fileprovider",
                saveFile);
            intent.SetDataAndType(uri, "application/pdf");
            var packageManager = MainApplication.GetApplicationContext().PackageManager;
            // MatchDefaultOnly counts only activities that accept the intent as a default handler;
            // none means -2 and nothing is started.
            var activities = packageManager.QueryIntentActivities(intent, Android.Content.PM.PackageInfoFlags.MatchDefaultOnly);
            if (activities.Count <= 0)
            {
                return -2;
            }
            // GrantReadUriPermission lets the viewer read the content Uri, and NewTask is needed
            // because the intent starts from the application context rather than an activity.
            intent.SetFlags(Android.Content.ActivityFlags.GrantReadUriPermission | Android.Content.ActivityFlags.NewTask);
            MainApplication.GetApplicationContext().StartActivity(intent);
            return 0;
        }

        /// <summary>
        /// fromPath is parsed as a Uri string, such as a content Uri, and streamed into toPath,
        /// which File.Create creates or truncates. The result is true only if the copied file is
        /// non-empty, so an empty source returns false.
        /// </summary>
        public async Task<bool> ImportPhoto(string fromPath, string toPath)
        {
            var contentResolver = MainApplication._Activity?.ContentResolver;
            using (var output = System.IO.File.Create(toPath))
            {
                var input = contentResolver.OpenInputStream(Android.Net.Uri.Parse(fromPath));
                // Each read moves up to 1024 * 100 = 102,400 bytes.
                const int size = 1024 * 100;
                var buffer = new byte[size];
                int read;
                while ((read = await input.ReadAsync(buffer)) != 0)
                {
                    await output.WriteAsync(buffer, 0, read);
                }
                input.Close();
            }

            var fileInfo = new FileInfo(toPath);
            return fileInfo.Length != 0;
        }

        /// <summary>
        /// The copy runs on the thread pool and overwrites toPath. As with ImportPhoto, a
        /// zero-length result reports false.
        /// </summary>
        public async Task<bool> CopyFile(string fromPath, string toPath)
        {
            await Task.Run(() => { System.IO.File.Copy(fromPath, toPath, true); });

            var fileInfo = new FileInfo(toPath);
            return fileInfo.Length != 0;
        }

        public string GetSystemLanguage()
        {
            // Returns only the bare language code, such as "zh", without the script suffix that
            // GetAssetText adds.
            return Android.Content.Res.Resources.System.Configuration.Locale.Language;
        }
    }
}
