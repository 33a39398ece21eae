/*
 * Drives a camera page that photographs a core part, stores the photo and registers it with the
 * shared CoreInspectionManager. Navigating here with a category opens the camera at once.
 * OnCaptureCliicked then runs ExecCapture, ExecSave and CreateParts in that order, and a step is
 * skipped when an earlier one yields no file. CreateParts makes the new Parts current, and the
 * rotate and edit commands act on that object. Invalidator is bumped after a rotation or a return
 * from another page so bound views redraw. The back button keeps its default behaviour until a
 * part has been created; after that, closing goes through GoBackAsync.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using Plugin.Media;
using Plugin.Media.Abstractions;
using PCLStorage;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.ComponentModel;
using System.Diagnostics;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;
using SoltaRen.Utils;

namespace SoltaRen.ViewModels
{
    /// <summary>
    /// コア 画像連写画面の ViewModel
    /// </summary>
    public class CoreCapturePageViewModel : ViewModelBase
    {
        /// <summary>
        /// App.Current.Properties からカテゴリ（画像番号番号）取得するキーの定義
        /// </summary>
        public const string CaptureIndexKey = "CaptureCategory";

        /// <summary>
        /// コアのマネージャー
        /// </summary>
        public CoreInspectionManager CoreMgr { get; } =
            CoreInspectionManager.Instance;

        /// <summary>
        /// パーツの新規作成フラグ
        /// </summary>
        private bool _isPartsCreated = false;

        /// <summary>
        /// 未使用のリマニュ部品撮影の非表示フラグ
        /// </summary>
        private bool _isShowBtn;
        /// <summary>
        /// True only when Category is "other", as set in OnNavigatedTo; SetProperty raises the
        /// change notification that the bound view relies on.
        /// </summary>
        public bool IsShowBtn
        {
            get
            {
                return _isShowBtn;
            }

            set
            {
                SetProperty(ref _isShowBtn, value);
            }
        }

        /// <summary>
        /// リマニュ部品画面の表示種類
        /// </summary>
        public ReactiveProperty<string> Category { get; } =
            new ReactiveProperty<string>();

        /// <summary>
        /// 現在のパーツデータ
        /// </summary>
        public ReactiveProperty<Parts> CurrentParts { get; } =
            new ReactiveProperty<Parts>();

        /// <summary>
        /// 現在のパス
        /// </summary>
        public ReactiveProperty<string> CurrentPath { get; } =
            new ReactiveProperty<string>();

        /// <summary>
        /// 回転している角度
        /// </summary>
        public ReactiveProperty<int> CurrentRotateDegrees { get; } =
            new ReactiveProperty<int>();

        /// <summary>
        /// ビュー更新用
        /// </summary>
        public ReactiveProperty<int> Invalidator { get; } =
            new ReactiveProperty<int>();

        /// <summary>
        /// 画像の回転ボタンが押されたコマンド
        /// </summary>
        public ReactiveCommand OnRotateLeftClickedCommndAsync { get; } = new ReactiveCommand();

        /// <summary>
        /// 画像編集が押されたコマンド
        /// </summary>
        public AsyncReactiveCommand OnEditPictureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        /// <summary>
        /// 写真撮影ボタンが押された
        /// </summary>
        public AsyncReactiveCommand OnCaptureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        /// <summary>
        /// 書き込み情報のIndex
        /// </summary>
        public ReactiveProperty<int> SelectedStatusIndex { get; } =
            new ReactiveProperty<int>();

        /// <summary>
        /// デバッグログ出力の有無
        /// </summary>
        private static readonly bool IsDebugLog =
            BuildConfig.IsDebug;

        /// <summary>
        /// ViewModelを初期化する。
        /// </summary>
        /// <param name="navigationService">INavigationService</param>
        /// <param name="pageDialogService">IPageDialogService</param>
        /// <param name="dependencyService">IDependencyService</param>
        /// <returns>ViewModel</returns>
        public CoreCapturePageViewModel(INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            // Maps the selected index onto PartCondition.Values and writes the result to the
            // current part; x must be a valid index into that array, and changes made before any
            // part exists are ignored.
            SelectedStatusIndex.Subscribe(x =>
            {
                if (CurrentParts.Value != null)
                {
                    CurrentParts.Value.StatusCode =
                        PartCondition.Values[x];
                }
            });
            // Registered in the base class's CompositDisposable together with the commands below,
            // so they can be disposed as one group.
            CompositDisposable.Add(SelectedStatusIndex);
            CompositDisposable.Add(CurrentParts);
            CompositDisposable.Add(CurrentRotateDegrees);
            CompositDisposable.Add(Invalidator);

            OnRotateLeftClickedCommndAsync.Subscribe(_ => OnRotateLeftClicked());
            CompositDisposable.Add(OnRotateLeftClickedCommndAsync);

            OnEditPictureClickedCommndAsync.Subscribe(async _ => await OnEditPictureClicked());
            CompositDisposable.Add(OnEditPictureClickedCommndAsync);

            // AsyncReactiveCommand stays non-executable until the returned Task completes, so
            // further taps during a capture in progress are ignored.
            OnCaptureClickedCommndAsync.Subscribe(async _ => await OnCaptureCliicked());
            CompositDisposable.Add(OnCaptureClickedCommndAsync);
        }

        /// <summary>
        /// ナビゲートの前のタイミングで呼び出されます。
        /// </summary>
        /// <param name="parameters">ナビゲーション中に渡されるパラメータ</param>
        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        /// <summary>
        /// ナビゲート先のワンタイム処理。
        /// </summary>
        /// <param name="parameters">ナビゲーション中に渡されるパラメータ</param>
        public async override void OnNavigatedTo(
            NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            var mode = parameters.GetNavigationMode();
            // On a return from another page, such as the edit page opened below, only Invalidator
            // is bumped so views redraw the possibly changed part; no new capture starts.
            if (NavigationMode.Back.Equals(mode))
            {
                Invalidator.Value++;
                return;
            }

            // Without a category there is nothing to capture, so the page closes straight away.
            if (!parameters.ContainsKey(CaptureIndexKey))
            {
                await GoBackAsync();
                return;
            }

            Category.Value =
                parameters.GetValue<string>(CaptureIndexKey);
            // Category controls two things: IsShowBtn here and the part limit in
            // OnCaptureCliicked. For example, "other" gives true and "entire" gives false.
            if (Category.Value.Equals("other"))
            {
                IsShowBtn = true;
            }
            else
            {
                IsShowBtn = false;
            }
            // The camera opens as soon as the page is first shown, without a tap.
            await OnCaptureCliicked();
        }

        /// <summary>
        /// 画像の回転ボタンが押された
        /// </summary>
        private void OnRotateLeftClicked()
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // Before the first successful capture there is no part to rotate.
            if (CurrentParts.Value == null)
            {
                return;
            }

            CurrentParts.Value.RotateImageLeft();
            // The part's angle is copied after RotateImageLeft so that a later edit navigation
            // passes the updated value as KeyDegree.
            CurrentRotateDegrees.Value = CurrentParts.Value.RotateDegrees;
            Invalidator.Value++;
        }

        /// <summary>
        /// 編集ボタンが押された
        /// </summary>
        private async Task OnEditPictureClicked()
        {
            if (CurrentParts.Value == null)
            {
                return;
            }
            var fileName = CurrentParts.Value.ImgNameMain;
            var filePath = CurrentParts.Value.ImgPathMain;

            // Both the name and the main path must be set. The edit page receives only the path,
            // plus the angle from CurrentRotateDegrees.
            if (string.IsNullOrEmpty(fileName) ||
                string.IsNullOrEmpty(filePath))
            {
                return;
            }

            var classCode = CurrentParts.Value.ClassCode;

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("KeyImagePath", filePath);
            parameters.Add("KeyDegree", CurrentRotateDegrees.Value);

            await NavigateAsync("PictureEditPage", parameters);
        }

        /// <summary>
        /// コア撮影ボタンが押された
        /// </summary>
        private async Task OnCaptureCliicked()
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // カメラの権限チェック。
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted())
            {
                // Without camera permission the method returns before changing any state, so the
                // controls stay enabled.
                return;
            }

            string filePath;
            // For "other", at most ten parts that are not flagged IsDeleted may exist. For
            // example, 12 entries with 3 deleted count as 9 and a capture is allowed; 10 live
            // entries show the dialog and nothing is captured.
            if (Category.Value.Equals("other"))
            {
                var otherCount = CoreMgr.CPartsList3.
                    Where(x => !x.IsDeleted).Count();
                if (otherCount >= 10)
                {
                    await ShowDialogAsync(DialogCreator.DialogIdOverMaxOtherPartsListSize);
                    return;
                }
            }

            // Controls stay disabled for the whole capture, save and part-creation sequence and
            // are re-enabled on both normal exits below.
            IsAnyControlEnabled = false;
            InspectionManager.Instance.NotStopCountUp = true;

            // The name comes from the current time, formatted with StrFormatPartsFileName and the
            // invariant culture so the device locale cannot change it. The same name is used for
            // the camera file, the stored copy and the part.
            string fileName =
                DateTime.Now.ToString(
                    AppConstants.StrFormatPartsFileName,
                    CultureInfo.InvariantCulture);
            // ExecCapture can return null. A using block over null skips Dispose, and ExecSave
            // then returns null, which leads to the early return below.
            using (MediaFile captured = await ExecCapture(fileName))
            {
                filePath = await ExecSave(fileName, captured);
            }

            // An empty path means no photo was taken or stored, so no part is created and the
            // controls are re-enabled.
            if (string.IsNullOrEmpty(filePath))
            {
                IsAnyControlEnabled = true;
                return;
            }

            await CreateParts(
                fileName,
                filePath);
            IsAnyControlEnabled = true;
        }

        /// <summary>
        /// カメラで撮影する。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <returns>MediaFile</returns>
        private async Task<MediaFile> ExecCapture(string fileName)
        {
            // Returns null when the device lacks a usable camera; the caller handles this the same
            // way as any other missing photo.
            if (!CrossMedia.Current.IsCameraAvailable
                || !CrossMedia.Current.IsTakePhotoSupported)
            {
                return null;
            }

            IMedia media = CrossMedia.Current;
            // Takes a full-size photo that is also saved to the device album under the given name
            // and directory; ExecSave then makes the app's own copy.
            StoreCameraMediaOptions options =
                new StoreCameraMediaOptions
                {
                    PhotoSize = PhotoSize.Full,
                    SaveToAlbum = true,
                    Name = fileName,
                    Directory = "GarteLix"
                };
            return await media.TakePhotoAsync(options);
        }

        /// <summary>
        /// 撮影した写真をアプリのフォルダに保存する。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="captured">撮影した写真</param>
        /// <returns>保存先のファイルパス</returns>
        private async Task<string> ExecSave(string fileName, MediaFile captured)
        {
            if (captured == null)
            {
                return null;
            }

            var dependencyService = GetDependencyService();
            IFolder rootFolder = null;
            // On iOS the root folder comes from IApplicationUtil.GetStoragePath with an empty
            // argument; on other platforms PCLStorage's LocalStorage is used.
            if (Device.RuntimePlatform == "iOS")
            {
                string storagePath =
                    dependencyService.Get<IApplicationUtil>().GetStoragePath("");
                rootFolder = await FileSystem.Current.GetFolderFromPathAsync(storagePath);
            }
            else
            {
                rootFolder = FileSystem.Current.LocalStorage;
            }

            // The parts-photo subfolder is created on first use and reused after that.
            IFolder folder = await rootFolder.CreateFolderAsync(
                AppConstants.PartsPhotoDirectoryName,
                CreationCollisionOption.OpenIfExists);
            // FailIfExists makes creation fail rather than overwrite when a file with this name
            // already exists in the folder.
            IFile target = await folder.CreateFileAsync(
                fileName,
                CreationCollisionOption.FailIfExists);

            // Both streams are closed by their using blocks before ResizeImage works on the file.
            using (Stream original = captured.GetStream())
            using (Stream stream = await target.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
            {
                await original.CopyToAsync(stream);
            }

            // Resizes the stored copy in place, so the returned path points at the resized file.
            await dependencyService.Get<IImageHelper>().
                ResizeImage(target.Path);
            return target.Path;
        }

        /// <summary>
        /// パーツを作成する。
        /// </summary>
        /// <param name="fileName">ファイル名</param>
        /// <param name="filePath">ファイルパス</param>
        private async Task CreateParts(string fileName, string filePath)
        {
            Parts parts = new Parts();
            parts.ImgNameMain = fileName;
            parts.ImgPathMain = filePath;

            // The thumbnail path applies StrFormatPartsThumbnail to the full path, and the
            // thumbnail name applies the same format to the bare file name, so both follow one
            // pattern.
            var filePath2 = string.Format(
                AppConstants.StrFormatPartsThumbnail, filePath);
            await GetDependencyService().Get<IImageHelper>().
                CreateThumbnail(filePath, filePath2);

            // The location is read from the shared device status when the part is created, after
            // saving and thumbnailing have finished.
            double l = ApplicationManager.Instance.
                ApplicationDeviceStatus.Latitude;
            double lo = ApplicationManager.Instance.
                ApplicationDeviceStatus.Longitude;
            parts.ImgNameThumbnail = string.Format(
                AppConstants.StrFormatPartsThumbnail, fileName);
            parts.ImgPathThumbnail = filePath2;
            parts.IsDisplay = true;
            parts.StatusCode = 0;
            parts.Latitude = l;
            parts.Longitude = lo;
            parts.CaptureDateTime = DateTime.Now;
            parts.ReportCategory = "00";
            // Marks that this page has created a part, which changes what OnBackButtonPressed
            // does.
            _isPartsCreated = true;
            parts.CaptureCd = Category.Value;

            // The part is added to the manager first and then becomes the current part bound by
            // this page.
            CoreMgr.AddPart(parts);
            CurrentParts.Value = parts;
            CurrentParts.Value.StatusCode = 0;

            // CurrentPath and CurrentRotateDegrees are refreshed from the new part so the preview
            // and later rotate or edit steps start from its values.
            CurrentPath.Value = CurrentParts.Value.ImgPathMain;
            CurrentRotateDegrees.Value = CurrentParts.Value.RotateDegrees;
        }

        /// <summary>
        /// Android専用：[戻る]ボタンが押された。
        /// </summary>
        /// <returns>true：継続、false：キャンセル</returns>
        public override bool OnBackButtonPressed()
        {
            // A false from the base handler cancels the back action immediately.
            if (!base.OnBackButtonPressed())
            {
                return false;
            }

            // Before any part exists, the default back handling proceeds. After that it is
            // cancelled and GoBackAsync is started without being awaited.
            if (!_isPartsCreated)
            {
                return true;
            }

            _ = GoBackAsync();
            return false;
        }
    }
}
