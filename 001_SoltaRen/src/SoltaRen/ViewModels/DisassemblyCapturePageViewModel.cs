/*
 * Drives the disassembly photo page. Each arrival that is not a back navigation opens the camera
 * at once. A taken photo is copied into an app folder, resized, given a thumbnail and registered
 * as a new RemanPartMaster in the shared DisassemblyInspectionManager list. The newest part
 * becomes CurrentParts, and its rotation is mirrored into CurrentRotateDegrees, which the edit
 * command passes to PictureEditPage. Invalidator is a counter that is bumped whenever the view
 * must redraw. A cancelled capture leaves the page when no photo exists yet and keeps the last
 * photo otherwise.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Utils;
using System;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;
using System.IO;
using Plugin.Media.Abstractions;
using Plugin.Media;

namespace SoltaRen.ViewModels
{
    public class DisassemblyCapturePageViewModel : ViewModelBase
    {
        #region Bindings

        #region Command

        public ReactiveCommand OnRotateLeftClickedCommndAsync { get; } = new ReactiveCommand();
        public AsyncReactiveCommand OnEditPictureClickedCommndAsync { get; } = new AsyncReactiveCommand();
        public AsyncReactiveCommand OnCaptureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        #endregion

        #region プロパティ

        // 取り扱うリマン部品管理クラス
        public ReactiveProperty<RemanPartMaster> CurrentParts { get; } = new ReactiveProperty<RemanPartMaster>();
        // 写真パス
        public ReactiveProperty<string> CurrentPath { get; } = new ReactiveProperty<string>();
        // 現在の画像の角度
        public ReactiveProperty<int> CurrentRotateDegrees { get; } = new ReactiveProperty<int>();

        // 再描画トリガー
        public ReactiveProperty<int> Invalidator { get; } = new ReactiveProperty<int>();

        // InformationのIsExpandedトリガ
        public ReactiveProperty<int> SelectedStatusIndex { get; } = new ReactiveProperty<int>();

        #endregion

        #endregion

        #region Process

        public DisassemblyInspectionManager DisMgr { get; } = DisassemblyInspectionManager.Instance;
        #endregion

        #region CTOR

        public DisassemblyCapturePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            // 選択読み取り値
            SelectedStatusIndex.Subscribe(x =>
            {
                // ReactiveProperty emits its current value on subscribe, so this runs before any
                // part exists, and the null check skips it. Later, the selected index is looked up
                // in PartCondition.Values and stored as the part's StatusCode.
                if (null != CurrentParts.Value)
                {
                    CurrentParts.Value.StatusCode = PartCondition.Values[x];
                }
            });

            CompositDisposable.Add(SelectedStatusIndex);
            CompositDisposable.Add(CurrentParts);
            CompositDisposable.Add(CurrentRotateDegrees);
            CompositDisposable.Add(Invalidator);

            OnRotateLeftClickedCommndAsync.Subscribe(_ =>
            {
                OnRotateLeftClicked();
            });
            CompositDisposable.Add(OnRotateLeftClickedCommndAsync);

            OnEditPictureClickedCommndAsync.Subscribe(async _ =>
            {
                await OnEditPictureClicked();
            });
            CompositDisposable.Add(OnEditPictureClickedCommndAsync);

            OnCaptureClickedCommndAsync.Subscribe(async _ =>
            {
                await OnCaptureCliicked();
            });
            CompositDisposable.Add(OnCaptureClickedCommndAsync);
        }

        #endregion

        #region NavigateEvents

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }
        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            NavigationMode navType = parameters.GetNavigationMode();
            // Returning from another page only redraws the existing photo. Every other arrival,
            // including the first, starts a new capture.
            if(NavigationMode.Back.Equals(navType))
            {
                Invalidator.Value++;
                return;
            }
            await OnCaptureCliicked();
        }

        #endregion

        #region Method
        
        /// <summary>
        /// 左回転ボタンのクリックイベント
        /// </summary>
        private void OnRotateLeftClicked()
        {
            if (null == CurrentParts.Value)
            {
                return;
            }

            // The part model owns the rotation. Copying RotateDegrees out keeps the angle handed
            // to the edit page in step, and the Invalidator bump makes the view redraw.
            CurrentParts.Value.RotateImageLeft();
            CurrentRotateDegrees.Value = CurrentParts.Value.RotateDegrees;

            Invalidator.Value++;
        }

        /// <summary>
        /// 編集ボタンのクリックイベント
        /// </summary>
        private async Task OnEditPictureClicked()
        {
            if (null == CurrentParts.Value)
            {
                return;
            }

            String file = CurrentParts.Value.ImgNameMain;
            String path = CurrentParts.Value.ImgPathMain;
            // Editing needs a saved main image; without its name or its path the command does
            // nothing.
            if (string.IsNullOrEmpty(file) || string.IsNullOrEmpty(path))
            {
                return;
            }

            NavigationParameters param = new NavigationParameters
            {
                { "KeyImagePath", path },
                { "KeyDegree", CurrentRotateDegrees.Value }
            };
            await NavigateAsync("PictureEditPage", param);
        }

        /// <summary>
        /// 撮影ボタン
        /// </summary>
        private async Task OnCaptureCliicked()
        {
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted())
            {
                // カメラの利用許可が得られていないので、抜ける
                // カメラの利用許可要求は、
                // ApplicationUtilサービス実装内で実行済み
                return;
            }

            // Controls stay disabled from here until the capture finishes or is cancelled. Both
            // exits set IsAnyControlEnabled back to true. The timestamp file name built next is
            // reused as the album name, the app copy's name and the base of the thumbnail name.
            IsAnyControlEnabled = false;
            InspectionManager.Instance.NotStopCountUp = true;

            // パーツ写真撮影
            String fileName = DateTime.Now.ToString(
                AppConstants.StrFormatPartsFileName, 
                CultureInfo.InvariantCulture);

            string path;
            // ExecCapture may yield null. A using block over null skips disposal, ExecSave then
            // returns null, and the check below treats that as a cancel. The media file is
            // disposed only after its stream has been copied.
            using (var captured = await ExecCapture(fileName))
            {
                // パーツ写真保存
                path = await ExecSave(fileName, captured);
            }
            // キャンセル 
            if (string.IsNullOrEmpty(path))
            {
                // A user cancel and a device without a usable camera both arrive here with an
                // empty path.
                IsAnyControlEnabled = true;
                // CurrentPathがnullの場合は、単純に一覧に戻る
                // nullじゃない場合は、撮り直し
                if (string.IsNullOrEmpty(CurrentPath.Value))
                {
                    OnBackButtonPressed();
                }
                return;
            }

            await CreateParts(fileName, path);

            IsAnyControlEnabled = true;
        }

        /// <summary>
        /// Returns null on devices without a usable camera. Plugin.Media also returns null when the
        /// user cancels the camera.
        /// </summary>
        private async Task<MediaFile> ExecCapture(string fileName)
        {
            if (!CrossMedia.Current.IsCameraAvailable ||
                !CrossMedia.Current.IsTakePhotoSupported)
            {
                // カメラが無い場合
                // 何もしない
                return null;
            }

            // The photo is also saved to the album under the "GarteLix" directory, separate from
            // the app copy made by ExecSave.
            return await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                PhotoSize = PhotoSize.Full,
                SaveToAlbum = true,
                Name = fileName,
                Directory = "GarteLix"
            });
        }

        private async Task<string> ExecSave(string fileName, MediaFile captured)
        {
            if (null == captured)
            {
                return null;
            }
            var ds = GetDependencyService();

            PCLStorage.IFolder directory;
            // On iOS the root folder comes from the platform storage path supplied by
            // IApplicationUtil; elsewhere PCLStorage's LocalStorage is the root.
            if (Device.RuntimePlatform == Device.iOS)
            {
                string storeFullPath = ds.Get<IApplicationUtil>().GetStoragePath("");
                directory = await PCLStorage.FileSystem.Current.GetFolderFromPathAsync(storeFullPath);
            }
            else
            {
                directory = PCLStorage.FileSystem.Current.LocalStorage;
            }

            // OpenIfExists lets repeated captures reuse the same photo folder.
            var folder = await directory.CreateFolderAsync(
                AppConstants.DisPartsPhotoDirectoryName, 
                PCLStorage.CreationCollisionOption.OpenIfExists
            );

            // ファイルにコピー
            var target = await folder.CreateFileAsync(
                fileName, 
                PCLStorage.CreationCollisionOption.FailIfExists
            );

            // With FailIfExists above, a name already in the folder makes file creation fail
            // instead of overwriting an earlier photo. The copy runs inside both using blocks, so
            // each stream is closed before the resize reopens the file by its path.
            using (var original = captured.GetStream())
            using (var stream = await target.OpenAsync(PCLStorage.FileAccess.ReadAndWrite))
            {
                await original.CopyToAsync(stream);
            }

            // サイズ変更
            await ds.Get<IImageHelper>().ResizeImage(target.Path);

            // The returned path points at the resized copy, which CreateParts then uses as the
            // thumbnail source.
            return target.Path;
        }

        /// <summary>
        /// Builds and registers the new part. The thumbnail path and name both come from the same
        /// format constant, applied once to the full path and once to the bare file name, so the
        /// two stay paired.
        /// </summary>
        private async Task CreateParts(string filename, string filepath)
        {
            RemanPartMaster parts = new RemanPartMaster();

            parts.ImgNameMain = filename;
            parts.ImgPathMain = filepath;

            // サムネイル画像の保存
            string thumbpath = string.Format(AppConstants.StrFormatPartsThumbnail, filepath);
            await GetDependencyService().Get<IImageHelper>().CreateThumbnail(filepath, thumbpath);

            parts.ImgNameThumbnail = string.Format(
                AppConstants.StrFormatPartsThumbnail,
                filename
            );
            parts.ImgPathThumbnail = thumbpath;
            parts.StatusCode = 0;
            parts.CaptureDateTime = DateTime.Now;

            // 順番を採番
            parts.OrderNumber = DisMgr.CPartsList.Count + 1;

            // OrderNumber is Count + 1, taken before this Add, so deleted entries still count.
            // With three entries, one of them deleted, the new part gets 4 and PartsCount below
            // becomes 3.
            DisMgr.CPartsList.Add(parts);
            if (DisMgr.CPartsList.Count > 0)
            {
                DisMgr.Status.ExistsParts = true;
            }
            // Only the first captured part becomes the manager's CParts; later captures leave the
            // current selection alone.
            if (DisMgr.CPartsList.Count == 1)
            {
                DisMgr.CParts = parts;
            }
            DisMgr.Status.PartsCount = DisMgr.CPartsList.Count(x => false == x.IsDeleted);

            // The page then shows the new part, and IsChangeParts flags the shared status as
            // modified.
            CurrentParts.Value = parts;
            // パーツ状態を初期化
            CurrentParts.Value.StatusCode = 0;
            CurrentPath.Value = CurrentParts.Value.ImgPathMain;
            CurrentRotateDegrees.Value = CurrentParts.Value.RotateDegrees;
            DisMgr.Status.IsChangeParts = true;
        }

        #endregion

        #region backbutton

        public override bool OnBackButtonPressed()
        {
            // When the base handler returns false the page stays. Otherwise navigation back starts
            // without being awaited. Both paths return false.
            if (false == base.OnBackButtonPressed())
            {
                return false;
            }

            GoBackAsync();
            return false;
        }
        #endregion
    }
}
