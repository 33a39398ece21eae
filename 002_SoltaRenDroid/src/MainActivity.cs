using System;
using System.Collections.Generic;

using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Locations;
using Android.OS;
using Android.Runtime;
using Android.Views;
using AndroidX.Core.App;
using AndroidX.Core.Content;
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Utils;
using Prism.Unity;

namespace SoltaRen.Droid
{
    [Activity(
        ConfigurationChanges = ConfigChanges.Orientation | ConfigChanges.ScreenSize,
        MainLauncher = true,
        ScreenOrientation = ScreenOrientation.Portrait,
        WindowSoftInputMode = SoftInput.AdjustPan)]
    [IntentFilter(new string[] { Intent.ActionView },
        Categories = new string[] { Intent.CategoryDefault, Intent.CategoryBrowsable },
        DataScheme = "soltaren",
        DataHost = "remanufacturing.example")]
    public class MainActivity : Xamarin.Forms.Platform.Android.FormsAppCompatActivity, ILocationListener
    {
        // Decides whether UnhandledExceptionHandler also copies the crash log to public external
        // storage after writing the private copy.
        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        /// <summary>
        /// 背景タッチリスナーをキャッシュしておく
        /// </summary>
        private static readonly DisableTouchListener DisabledTouchListener = new DisableTouchListener();

        /// <summary>
        /// 背景を押下した時のリスナー
        /// </summary>
        private class DisableTouchListener : Java.Lang.Object, View.IOnTouchListener
        {
            /// <summary>
            /// Returning true consumes every touch, so taps on the visible overlay never reach the
            /// views beneath it.
            /// </summary>
            bool View.IOnTouchListener.OnTouch(View v, MotionEvent e) { return true; }
        }

        protected override void OnCreate(Bundle bundle)
        {
            // タブの参照IDを設定（TabLayoutは背景色の設定をしない）
            TabLayoutResource = Resource.Layout.tabs;
            // プラットフォーム独自レイアウトのメインXML
            ToolbarResource = Resource.Layout.toolbar;

            // base.OnCreate and Forms.Init must run before LoadApplication; Forms cannot build
            // pages until it has been initialised with this activity.
            base.OnCreate(bundle);
            Xamarin.Forms.Forms.Init(this, bundle);
            // バックグラウンド画像保存用のパスを取得.

            ApplicationManager.Instance.ApplicationDeviceStatus.PersonalDirectoryPath = System.Environment.GetFolderPath(System.Environment.SpecialFolder.Personal);
            // Converts physical pixels to density-independent units and truncates, e.g. 1080 px /
            // density 2.75 = 392.7, giving 392; the height is computed the same way.
            int displayWidth = (int)(Resources.DisplayMetrics.WidthPixels / Resources.DisplayMetrics.Density);
            int displayHeight = (int)(Resources.DisplayMetrics.HeightPixels / Resources.DisplayMetrics.Density);
            float density = Resources.DisplayMetrics.Density;
            // ScaledDensity also includes the user's font-size setting, so it can differ from
            // Density.
            float scaleorDensity = Resources.DisplayMetrics.ScaledDensity;

            // DeviceStatusとしてwidthとheightを渡してフォーム側でサイズを制御できるようにする(コンストラクタはPrismApp.cs)
            LoadApplication(new PrismApp(null, displayWidth, displayHeight, density, scaleorDensity));

            //-------------------------------// 以下、Android画面の独自コードを呼び出す流れ.
            // プログレスバーDataBindingのViewを初期化好評する
            var grandParent = FindViewById<ViewGroup>(Android.Resource.Id.Content);
            // Inflated with no parent, so the layout's own root parameters are not applied until
            // AddView attaches it.
            var dataBindingView = LayoutInflater.Inflate(Resource.Layout.Progressbar, null);
            // Starts hidden (Gone takes no space); other code is expected to toggle its visibility
            // while work is running.
            dataBindingView.Visibility = ViewStates.Gone;
            dataBindingView.SetOnTouchListener(DisabledTouchListener);
            // Appended as the last child of the content root, after LoadApplication has set up the
            // Forms view, so it draws over the earlier children when shown.
            grandParent.AddView(dataBindingView);

            // ローカル保存画像が不要オブジェクトになるのでここでファイルを削除
            Java.IO.File apkDic = GetExternalFilesDir(Android.OS.Environment.DirectoryPictures);
            // GetExternalFilesDir may point at a folder that does not exist yet; the check skips
            // the listing in that case.
            if (apkDic.Exists())
            {
                // ListFiles is not recursive; files inside subfolders are left in place.
                foreach (Java.IO.File file in apkDic.ListFiles())
                {
                    // Only plain files are deleted; directories are skipped.
                    if (file.IsFile && file.Exists()) file.Delete();
                }
            }

            // ContextCompat.CheckSelfPermission メソッドを使って、
            // 現時点でどのパーミッションが許可されているかどうかを確認し、
            // 認められていないパーミッションのみリクエストし、ユーザーの承認を求める.
            CheckPermissionsOnCreate();
        }

        protected override void OnStart()
        {
            // Registers location listeners each time the activity becomes visible; OnStop removes
            // them.
            base.OnStart();
            // 位置情報の取得を開始する
            StartLocationListening();
        }

        protected override void OnRestart()
        {
            // Android follows OnRestart with OnStart, so on this path StartLocationListening is
            // called from both methods.
            base.OnRestart();
            // 位置情報の取得を開始する
            StartLocationListening();
        }

        protected override void OnResume()
        {
            // Attached here and detached in OnPause, so the handler is active only in the
            // foreground and is never attached twice.
            base.OnResume();
            // UnhandledException を検知するリスナーを再登録する
            AndroidEnvironment.UnhandledExceptionRaiser += UnhandledExceptionHandler;

            // 保存しておいた位置情報の取得を行う.
            ApplicationManager.Instance.ApplicationDeviceStatus.RestoreLocation();

            // WorkOrderNo関連のIntentの受取処理
            Intent intent = this.Intent;
            // Only view intents from the declared soltaren link carry work-order data; a normal
            // launcher start has a different action and skips this block.
            if (Intent.ActionView.Equals(intent.Action))
            {
                // 同じIntentを再開時に再度処理しないよう、処理済みとしてActionを外す
                intent.SetAction(null);
                // Intentのみの場合、 intent.getData() が Null (空) になる場合がある
                // Warning: NullPointerException
                var Uri = intent.Data;
                // A view intent can arrive without data, so a null Uri ends the handling quietly.
                if (Uri != null)
                {
                    // WorkOrderNo is the only required parameter; when it is missing or empty,
                    // nothing is passed on.
                    string workOrderNo = Uri.GetQueryParameter("WorkOrderNo");
                    if (!string.IsNullOrEmpty(workOrderNo))
                    {
                        // The remaining parameters are optional; GetQueryParameter returns null
                        // for any that are absent, and those nulls are passed through unchanged.
                        string modelName = Uri.GetQueryParameter("ModelName");
                        string serialNo = Uri.GetQueryParameter("SerialNo");
                        // Editor入力制御用のパラメータのため、nullを許容..
                        string pin = Uri.GetQueryParameter("Pin");
                        // 作業内容区分を設定
                        string inspectionCode = Uri.GetQueryParameter("InspectionCode");
                        // 引取機番を設定
                        string machineCode = Uri.GetQueryParameter("MachineCode");
                        string userId = Uri.GetQueryParameter("UserId");
                        string password = Uri.GetQueryParameter("Password");

                        // Receives all eight values in this fixed order: work order, model,
                        // serial, pin, inspection code, machine code, user id, password.
                        InspectionManager.Instance.SetupWorkOrderNoData(
                            workOrderNo,
                            modelName,
                            serialNo,
                            pin,
                            inspectionCode,
                            machineCode,
                            userId,
                            password);
                    }
                }
            }
        }

        protected override void OnPause()
        {
            // Paired with OnResume: the crash handler is removed and the current location is saved
            // so OnResume can restore it.
            base.OnPause();

            // UnhandledException を検知するリスナーの登録を解除する
            AndroidEnvironment.UnhandledExceptionRaiser -= UnhandledExceptionHandler;

            // 取得をしている位置情報の保存を行う.
            ApplicationManager.Instance.ApplicationDeviceStatus.BackupLocation();
        }

        protected override void OnStop()
        {
            // Removes the listeners, so no location updates arrive while the activity is not
            // visible.
            base.OnStop();
            // 位置情報の取得を停止する
            StopLocationListening();
        }


        // Handles permission results asynchronously after a RequestPermissions call.
        public override void OnRequestPermissionsResult(int requestCode, string[] permissions, Permission[] grantResults)
        {
            // Only request code 1000 (the location request) is acted on, and only when the first
            // result is granted; codes 0, 2000 to 2002 and 3000 pass through with no action here.
            if (requestCode == 1000 && grantResults.Length > 0 && grantResults[0] == Permission.Granted)
            {
                StartLocationListening();
            }
        }

        //--------------------------------------------------
        //-- BackButton処理

        // Android MainActivity OnBackPressed 只今のページを確認する
        public override void OnBackPressed()
        {
            // Walks down from the root page to the page the user currently sees, so the back press
            // goes to that page's view model.
            var launcherPage = Xamarin.Forms.Application.Current.MainPage;
            // HamburgerPageの場合はMasterDetailPageで、選択されているDetailからPageを取得します。
            var masterDetailPage = launcherPage as Xamarin.Forms.MasterDetailPage;
            if (masterDetailPage != null)
            {
                // Expects the Detail of a MasterDetailPage to be a NavigationPage; the last entry
                // of its navigation stack is the visible page.
                var currentMasterDetailPageDetail = masterDetailPage.Detail as Xamarin.Forms.NavigationPage;
                var currentMaster = currentMasterDetailPageDetail.Navigation.NavigationStack.Count - 1;
                launcherPage = currentMasterDetailPageDetail.Navigation.NavigationStack[currentMaster];
            }

            // NavigationPageの場合はスタックの先頭のPageを取得する
            var navigationPage = launcherPage as Xamarin.Forms.NavigationPage;
            if (navigationPage != null)
            {
                // Count - 1 is the top of the stack, e.g. a stack of three pages gives index 2.
                var currentPage = navigationPage.Navigation.NavigationStack.Count - 1;
                launcherPage = navigationPage.Navigation.NavigationStack[currentPage];
            }

            // もしBindingContext取得に失敗した場合はnullになります。
            var view = launcherPage.BindingContext as ViewModelBase;
            // A page without a ViewModelBase binding context swallows the back press and the
            // activity stays open.
            if (view == null)
            {
                // ここに処理が来るのはおかしいが、もし取れない場合は何もせず終了
                return;
            }

            // DataBindingでの画面の遷移まで関わってくるので、VMBaseでデフォルト処理を実装しています。
            if (view.OnBackButtonPressed())
            {
                // アプリ終了
                base.OnBackPressed();
            }
        }

        //--------------------------------------------------
        //-- 権限設定処理

        /// <summary>
        /// アプリ初回起動時に必要となる権限を要求する
        /// </summary>
        private void CheckPermissionsOnCreate()
        {
            // 必要な権限の一覧
            string[] permissions =
                {
                    Android.Manifest.Permission.AccessFineLocation,
                    Android.Manifest.Permission.Camera,
                    Android.Manifest.Permission.WriteExternalStorage,
                };

            // 許可を必要とする権限のリスト
            var permissionsLeft = new List<string>();

            // 必要なパーミッションの検証を行う
            foreach (var permission in permissions)
            {
                // パーミッションが許可されているか確認する
                var ret = ContextCompat.CheckSelfPermission(this, permission);

                // 未許可のパーミッションをリストに追加する
                if (ret != Permission.Granted) permissionsLeft.Add(permission);
            }

            // 許可を必要とするパーミッションが存在する場合は、パーミッションの承認を求める
            if (permissionsLeft.Count > 0)
            {
                // ユーザーにパーミッションを承認してもらいます
                ActivityCompat.RequestPermissions(this, permissionsLeft.ToArray(), 0);
            }
        }

        //--------------------------------------------------
        //-- 位置情報取得制御系の処理

        /// <summary>
        /// 位置情報の取得を開始
        /// </summary>
        private void StartLocationListening()
        {
            // 位置情報の参照を許可されているか確認する
            var ret = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation);

            // ただしいパーミッション
            if (ret == Permission.Granted)
            {
                // シングルトンのインスタンス参照
                var instance = ApplicationManager.Instance;

                // LocationManagerのAndroidサービスを取得する
                var locManager = (LocationManager)GetSystemService(LocationService);

                // GPSプロバイダが利用可能で、かつ参照を許可している場合
                instance.ApplicationDeviceStatus.IsGpsProviderAvailable = locManager.IsProviderEnabled(LocationManager.GpsProvider);
                // The flag is rewritten on every call, so it always reflects the provider state at
                // the most recent start.
                if (instance.ApplicationDeviceStatus.IsGpsProviderAvailable)
                {
                    // リスナーを登録して、GPSからの定期的な通知を受け取る
                    locManager.RequestLocationUpdates(LocationManager.GpsProvider, 5000, 1, this);
                    // リスナーの登録を通知状態で保存する(解除は利用しているアクティビティが実行)
                    instance.ApplicationDeviceStatus.IsLocationListening = true;
                }

                // ネットワーク（Wi-Fi + 携帯電話網）プロバイダが利用可能で、かつ参照を許可している場合
                instance.ApplicationDeviceStatus.IsNetworkProviderAvailable = locManager.IsProviderEnabled(LocationManager.NetworkProvider);
                if (instance.ApplicationDeviceStatus.IsNetworkProviderAvailable)
                {
                    // リスナーを登録して、ネットワークからの定期的な通知を受け取る
                    locManager.RequestLocationUpdates(LocationManager.NetworkProvider, 5000, 1, this);
                    // IsLocationListening becomes true when either provider is registered; when
                    // both are disabled it keeps whatever value it had before.
                    instance.ApplicationDeviceStatus.IsLocationListening = true;
                }
            }
            else
            {
                // パーミッションの確認
                string[] permissions = { Android.Manifest.Permission.AccessFineLocation };
                // Code 1000 matches the check in OnRequestPermissionsResult, which calls this
                // method again once the permission is granted.
                ActivityCompat.RequestPermissions(this, permissions, 1000);
            }
        }

        /// <summary>
        /// 位置情報の取得を停止
        /// </summary>
        private void StopLocationListening()
        {
            // LocationManagerを取得して、Android端末に登録している リスナーを解除する
            var locManager = (LocationManager)GetSystemService(LocationService);
            // RemoveUpdates removes this listener from both providers with one call.
            locManager.RemoveUpdates(this);

            var instance = ApplicationManager.Instance;

            // 保存している情報を更新する
            instance.ApplicationDeviceStatus.IsLocationListening = false; // 取得を停止しているフラッグを立てる
            // Coordinates are reset to 0.0 on stop, so readers see zeros rather than the last fix
            // once listening ends.
            instance.ApplicationDeviceStatus.Latitude = 0.0;
            instance.ApplicationDeviceStatus.Longitude = 0.0;
        }

        public void OnLocationChanged(Location location)
        {
            // A null location is ignored, and the last stored coordinates stay as they are.
            if (location == null) return;

            // 更新した位置情報を保存する
            var LatitudeTemp = location.Latitude;
            var LongitudeTemp = location.Longitude;

            var instance = ApplicationManager.Instance;

            // Latitude and longitude come from the same Location object, so the stored pair always
            // belongs to one fix.
            instance.ApplicationDeviceStatus.Latitude = LatitudeTemp;
            instance.ApplicationDeviceStatus.Longitude = LongitudeTemp;
        }

        public void OnProviderDisabled(string provider)
        {
            var instance = ApplicationManager.Instance;
            // Providers other than GPS and network fall through the switch without changing any
            // flag.
            switch (provider)
            {
                case LocationManager.GpsProvider:
                    instance.ApplicationDeviceStatus.IsGpsProviderAvailable = false;
                    break;
                case LocationManager.NetworkProvider:
                    instance.ApplicationDeviceStatus.IsNetworkProviderAvailable = false;
                    break;
            }
            // Stops only when listening and both providers are now off, e.g. turning off GPS while
            // network stays on keeps the network updates running.
            if (instance.ApplicationDeviceStatus.IsLocationListening && (!instance.ApplicationDeviceStatus.IsGpsProviderAvailable && !instance.ApplicationDeviceStatus.IsNetworkProviderAvailable))
            {
                StopLocationListening();
            }
        }

        public void OnProviderEnabled(string provider)
        {
            var instance = ApplicationManager.Instance;
            switch (provider)
            {
                case LocationManager.GpsProvider:
                    instance.ApplicationDeviceStatus.IsGpsProviderAvailable = true;
                    break;
                case LocationManager.NetworkProvider:
                    instance.ApplicationDeviceStatus.IsNetworkProviderAvailable = true;
                    break;
            }
            // Starts only when nothing is listening; StartLocationListening re-reads both provider
            // states itself.
            if (!instance.ApplicationDeviceStatus.IsLocationListening)
            {
                StartLocationListening();
            }
        }

        public void OnStatusChanged(string provider, [GeneratedEnum] Availability status, Bundle extras)
        {
        }

        public override void OnWindowFocusChanged(bool hasFocus)
        {
            // Runs only when the window gains focus; losing focus changes nothing.
            if (!hasFocus) return; // フォーカスが外れている場合は制御を行わない

            // プロバイダの状態を確認する
            var locManager = (LocationManager)GetSystemService(LocationService);
            var isGps = locManager.IsProviderEnabled(LocationManager.GpsProvider);
            var isNet = locManager.IsProviderEnabled(LocationManager.NetworkProvider);
            // With both providers off, registering listeners would have no source, so the method
            // returns early.
            if (!isGps && !isNet)
            {
                return; // プロバイダが制限されていたら制御しない
            }

            // Starts listening only when it is not already on, e.g. after OnProviderDisabled
            // stopped it and a provider has since come back.
            if (!(ApplicationManager.Instance.ApplicationDeviceStatus.IsLocationListening))
            {
                StartLocationListening();
            }
            // Activityがフォーカスを受け取ったタイミングで制御するので、自分からOnResumeとかOnPauseは呼び出ししない
        }

        //--------------------------------------------------
        //-- 権限構築処理

        // アプリで使用しているパーミションは3種類 / Location / Camera / WRITE_EXTERNAL_STORAGE
        public bool CheckLocationPermission()
        {
            // Returns true at once when granted; otherwise it shows the request with code 1000 and
            // returns false, and the result arrives later through OnRequestPermissionsResult.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.AccessFineLocation) == Permission.Granted)
            {
                // Already have permission, hooray!
                return true;
            }
            else
            {
                String[] permissions = { Android.Manifest.Permission.AccessFineLocation };
                ActivityCompat.RequestPermissions(this, permissions, 1000);
                return false;
            }
        }

        public bool CheckCameraPermission()
        {
            // Both camera and storage must be granted for true; the request code tells which were
            // missing: 2000 both, 2001 camera only, 2002 storage only.
            var is_camera = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.Camera) == Permission.Granted;
            var is_wes = ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted;
            if (!is_camera && !is_wes)
            {
                String[] permissions = { Android.Manifest.Permission.Camera, Android.Manifest.Permission.WriteExternalStorage };
                ActivityCompat.RequestPermissions(this, permissions, 2000);
                return false;
            }
            else if (!is_camera)
            {
                String[] permissions = { Android.Manifest.Permission.Camera };
                ActivityCompat.RequestPermissions(this, permissions, 2001);
                return false;
            }
            else if (!is_wes)
            {
                String[] permissions = { Android.Manifest.Permission.WriteExternalStorage };
                ActivityCompat.RequestPermissions(this, permissions, 2002);
                return false;
            }
            return true;
        }

        public bool CheckStoragePermission()
        {
            // Returns false after showing the request with code 3000; the caller must check again
            // later to learn the outcome.
            if (ContextCompat.CheckSelfPermission(this, Android.Manifest.Permission.WriteExternalStorage) == Permission.Granted)
            {
                // Already have permission, hooray!
                return true;
            }
            else
            {
                String[] permissions = {Android.Manifest.Permission.WriteExternalStorage};
                ActivityCompat.RequestPermissions(this, permissions, 3000);
                return false;
            }
        }

        // Cameraアプリの起動権限を2回目以降ダイアログで表示しないかを判定する
        public bool DoNotDisplayCameraPermissionRequestAgain()
        {
            // Rationale queries exist only from API 23; older versions grant permissions at
            // install, so false is returned.
            if (Android.OS.Build.VERSION.SdkInt >= Android.OS.BuildVersionCodes.M)
            {
                var should_show_camera = ShouldShowRequestPermissionRationale(Android.Manifest.Permission.Camera);
                var should_show_write = ShouldShowRequestPermissionRationale(Android.Manifest.Permission.WriteExternalStorage);
                // Returns true unless Android wants a rationale shown for both camera and storage,
                // e.g. camera true and storage false gives true.
                return !(should_show_camera && should_show_write);
            }

            return false;
        }

        //--------------------------------------------------
        //-- エラーハンドラー処理

        /// <summary>
        /// Unhandled Exception が発生した際のハンドラ
        /// </summary>
        private void UnhandledExceptionHandler(object sender, RaiseThrowableEventArgs e)
        {
            // Builds the crash report in a Java StringBuilder, reusing it for the path and then
            // the text by resetting its length to 0.
            var sb = new Java.Lang.StringBuilder();
            sb.Append(FilesDir.AbsolutePath); // 固定パスは使わない
            // The log lives in the app's private files directory under a fixed hidden name, and
            // each crash overwrites the previous report.
            sb.Append("/").Append(".CrushLog");
            var path = sb.ToString();

            sb.SetLength(0);

            sb.Append("PackageName:").Append(PackageName).Append("\n");

            // Flag 0 asks for the basic package info only, which is enough to read VersionName.
            var versionName = PackageManager.GetPackageInfo(this.PackageName, 0).VersionName;
            sb.Append("VersionName:").Append(versionName).Append("\n");
            sb.Append("OS:Android").Append("\n");
            sb.Append("Version:").Append(Build.VERSION.Release);
            sb.Append(" Sdk:").Append(Build.VERSION.Sdk).Append("\n");
            sb.Append("Manufacture:").Append(Build.Manufacturer).Append("\n");
            sb.Append("Model:").Append(Build.Model).Append("\n");
            sb.Append("CPU:").Append(Build.CpuAbi).Append("\n\n");

            // The report lists the package and device details first, then the exception message,
            // its Data and the full exception text.
            sb.Append("Message:\n").Append(e.Exception.Message).Append("\n\n");
            sb.Append("Data:\n").Append(e.Exception.Data.ToString()).Append("\n\n");
            sb.Append("Exception:\n").Append(e.Exception.ToString());

            // WriteAllText creates or replaces the file, so only the latest crash is kept.
            System.IO.File.WriteAllText(path, sb.ToString());

            if (!IsDebugLog) return;

            sb.SetLength(0);
            sb.Append("GarteLix");
            var dir = Android.OS.Environment.GetExternalStoragePublicDirectory(sb.ToString());
            // Mkdir creates a single folder level; if the folder is missing and cannot be created,
            // the debug copy is skipped and the private log remains.
            if (!dir.Exists() && !dir.Mkdir()) return;

            sb.SetLength(0);
            sb.Append(dir.AbsolutePath).Append("/").Append(".CrushLog");
            sb.Append(".txt");
            // Copies the private log to a .txt file in public storage, overwriting any earlier
            // copy because overwrite is true.
            System.IO.File.Copy(path, sb.ToString(), true);
        }
    }
}
