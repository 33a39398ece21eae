/*
 * Takes one photo for a receive inspection, stores it in the app's parts photo folder and turns it
 * into a Parts record registered with the shared ReceiveInspectionManager. When the page is
 * reached by fresh navigation with a category, the camera opens at once. OnCaptureCliicked then
 * runs ExecCapture, ExecSave and CreateParts in that order, and a null or empty result at any step
 * ends the chain. The created part becomes CurrentParts, which the status picker, the left-rotate
 * command and the picture edit command all act on. Returning to the page only bumps Invalidator so
 * bound views redraw.
 */
using System;
using System.Globalization;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Utils;
using PCLStorage;
using Plugin.Media;
using Plugin.Media.Abstractions;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Xamarin.Forms;
using static SoltaRen.Consts.AppConstants;

namespace SoltaRen.ViewModels
{
    public class ReceiveCapturePageViewModel : ViewModelBase
    {
        /// <summary>
        /// Navigation parameter key that carries the capture category. Without it, a fresh arrival
        /// leaves the page at once.
        /// </summary>
        public const string CaptureIndexKey = "CaptureCategory";

        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        /// <summary>
        /// Set once a part has been created. From then on the back button starts this page's own
        /// back navigation instead of returning true.
        /// </summary>
        private bool _isPartsCreated;

        public ReactiveProperty<string> Category { get; } = new ReactiveProperty<string>();

        public ReactiveCommand OnRotateLeftClickedCommndAsync { get; } = new ReactiveCommand();

        public AsyncReactiveCommand OnEditPictureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        public AsyncReactiveCommand OnCaptureClickedCommndAsync { get; } = new AsyncReactiveCommand();

        public ReactiveProperty<Parts> CurrentParts { get; } = new ReactiveProperty<Parts>();

        public ReactiveProperty<string> CurrentPath { get; } = new ReactiveProperty<string>();

        /// <summary>
        /// Mirrors the current part's RotateDegrees so the edit page can be given the angle. It is
        /// refreshed after a capture and after each rotation.
        /// </summary>
        public ReactiveProperty<int> CurrentRotateDegrees { get; } = new ReactiveProperty<int>();

        /// <summary>
        /// A counter with no meaning of its own. Each increment changes the value, so a change
        /// notification fires and bound views redraw; for example, one rotation takes it from 0 to
        /// 1.
        /// </summary>
        public ReactiveProperty<int> Invalidator { get; } = new ReactiveProperty<int>();

        public ReactiveProperty<int> SelectedStatusIndex { get; } = new ReactiveProperty<int>();

        public ReceiveInspectionManager RcvMgr { get; } = ReceiveInspectionManager.Instance;

        public ReceiveCapturePageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService)
        {
            // Maps the picker index to a status code through PartCondition.Values, so index 2 sets
            // StatusCode to PartCondition.Values[2]. Nothing happens until a part exists.
            SelectedStatusIndex.Subscribe(x => {
                if (CurrentParts.Value != null) {
                    CurrentParts.Value.StatusCode = PartCondition.Values[x];
                }
            });

            CompositDisposable.Add(SelectedStatusIndex);
            CompositDisposable.Add(CurrentParts);
            CompositDisposable.Add(CurrentRotateDegrees);
            CompositDisposable.Add(Invalidator);

            OnRotateLeftClickedCommndAsync.Subscribe(_ => OnRotateLeftClicked());
            CompositDisposable.Add(OnRotateLeftClickedCommndAsync);
            OnEditPictureClickedCommndAsync.Subscribe(async _ => await OnEditPictureClicked());
            CompositDisposable.Add(OnEditPictureClickedCommndAsync);
            OnCaptureClickedCommndAsync.Subscribe(async _ => await OnCaptureCliicked());
            CompositDisposable.Add(OnCaptureClickedCommndAsync);
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }

        public override async void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

#pragma warning disable RECS0165 // 非同期メソッド内で待機できる
            // Back navigation means returning here from a page opened on top, such as the picture
            // edit page, so only a redraw is requested.
            if (NavigationMode.Back.Equals(parameters.GetNavigationMode()))
            {
                Invalidator.Value += 1;
            }
            else
            {
                // A fresh arrival needs the category key. With the key the camera opens straight
                // away; without it the page goes back.
                if (!parameters.ContainsKey(CaptureIndexKey)) {
                    await GoBackAsync();
                } else {
                    Category.Value = parameters.GetValue<string>(CaptureIndexKey);
                    await OnCaptureCliicked();
                }
            }
#pragma warning restore RECS0165 // 非同期メソッド内で待機できる
        }

        private void OnRotateLeftClicked()
        {
            // Does nothing until a capture has produced a part.
            if (CurrentParts.Value == null) { return; }
            CurrentParts.Value.RotateImageLeft();
            // The part computes its new angle itself; this line only copies the result afterwards.
            CurrentRotateDegrees.Value = CurrentParts.Value.RotateDegrees;
            Invalidator.Value += 1;
        }

        private async Task OnEditPictureClicked()
        {
            if (CurrentParts.Value == null) { return; }

            var filename = CurrentParts.Value.ImgNameMain;
            var filepath = CurrentParts.Value.ImgPathMain;
            // Without a stored main image there is nothing to edit.
            if (string.IsNullOrEmpty(filename) || string.IsNullOrEmpty(filepath)) { return; }

            var parameters = new NavigationParameters();
            parameters.Add("KeyImagePath", filepath);
            parameters.Add("KeyTitle", Category.Value);
            parameters.Add("KeyDegree", CurrentRotateDegrees.Value);

            await NavigateAsync("PictureEditPage", parameters);
        }

        private async Task OnCaptureCliicked()
        {
            // Without camera permission the capture is skipped and the controls are left as they
            // were.
            if (!GetDependencyService().Get<IApplicationUtil>().IsCameraGranted()) { return; }

            // Controls stay disabled for the whole capture, save and create chain. The finally
            // block re-enables them even when a step throws.
            IsAnyControlEnabled = false;
            InspectionManager.Instance.NotStopCountUp = true;
            // The file name is built from the current time with StrFormatPartsFileName and the
            // invariant culture, so it does not depend on the device locale.
            var filename = DateTime.Now.ToString(StrFormatPartsFileName, CultureInfo.InvariantCulture);
            string filepath;
            try
            {
                // ExecCapture may return null. A using block on null disposes nothing, and
                // ExecSave then returns null as well.
                using (var captured = await ExecCapture(filename))
                {
                    filepath = await ExecSave(filename, captured);
                }
                // An empty path means no photo was stored, so no part is created.
                if (string.IsNullOrEmpty(filepath)) { return; }

                await CreateParts(filename, filepath);
            }
            finally
            {
                IsAnyControlEnabled = true;
            }
        }

        private async Task<MediaFile> ExecCapture(string fileName)
        {
            // Returns null when the device has no usable camera, which ends the chain without a
            // message.
            if (!CrossMedia.Current.IsCameraAvailable || !CrossMedia.Current.IsTakePhotoSupported) { return null; }

            // The photo is taken at full size and also saved to the album. ExecSave copies its own
            // file from this result.
            return await CrossMedia.Current.TakePhotoAsync(new StoreCameraMediaOptions
            {
                PhotoSize = PhotoSize.Full,
                Name = fileName,
                Directory = "GarteLix",
                SaveToAlbum = true,
            });
        }

        private async Task<string> ExecSave(string fileName, MediaFile captured)
        {
            if (captured == null) { return null; }

            var ds = GetDependencyService();

            IFolder basedir = null;
            // On iOS the base folder comes from the platform helper's storage path. Other
            // platforms use PCLStorage's LocalStorage.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var dir = ds.Get<IApplicationUtil>().GetStoragePath("");
                basedir = await FileSystem.Current.GetFolderFromPathAsync(dir);
            }
            else
            {
                basedir = FileSystem.Current.LocalStorage;
            }

            var folder = await basedir.CreateFolderAsync(PartsPhotoDirectoryName,
                CreationCollisionOption.OpenIfExists);
            // FailIfExists makes the call fail rather than overwrite an existing file with the
            // same name, for example from two captures with the same timestamp.
            var target = await folder.CreateFileAsync(fileName, CreationCollisionOption.FailIfExists);


            // Both streams are closed before the resize, so the helper works on the complete file.
            using (var original = captured.GetStream())
            using (var stream = await target.OpenAsync(FileAccess.ReadAndWrite)) {
                await original.CopyToAsync(stream);
            }

            // The stored file is resized where it lies, and the returned path points at that
            // resized file.
            await ds.Get<IImageHelper>().ResizeImage(target.Path);

            return target.Path;
        }

        private async Task CreateParts(string filename, string filepath)
        {
            var parts = new Parts();

            parts.ImgNameMain = filename;
            parts.ImgPathMain = filepath;
            // The thumbnail path and name both come from StrFormatPartsThumbnail, applied to the
            // full path here and to the bare file name below.
            var thumbpath = string.Format(StrFormatPartsThumbnail, filepath);
            await GetDependencyService().Get<IImageHelper>().CreateThumbnail(filepath, thumbpath);
            // The position is read from the device status when the part is created.
            var lat = ApplicationManager.Instance.ApplicationDeviceStatus.Latitude;
            var lon = ApplicationManager.Instance.ApplicationDeviceStatus.Longitude;

            parts.ImgNameThumbnail = string.Format(StrFormatPartsThumbnail, filename);
            parts.ImgPathThumbnail = thumbpath;
            parts.IsDisplay = true;
            parts.StatusCode = 0;
            parts.Latitude = lat;
            parts.Longitude = lon;
            parts.CaptureDateTime = DateTime.Now;
            _isPartsCreated = true;

            parts.CaptureCd = Category.Value;
            parts.ReportCategory = "01";

            // The part is registered with the manager before it becomes current.
            RcvMgr.AddPart(parts);

            CurrentParts.Value = parts;

            CurrentParts.Value.StatusCode = 0;
            CurrentPath.Value = CurrentParts.Value.ImgPathMain;
            CurrentRotateDegrees.Value = CurrentParts.Value.RotateDegrees;
        }

        public override bool OnBackButtonPressed()
        {
            var ret = base.OnBackButtonPressed();
            if (!ret) { return false; }

            // Once a part exists, the page starts back navigation itself and returns false. Before
            // any capture it returns true.
            if (_isPartsCreated)
            {
                GoBackAsync();
                return false;
            }

            return true;
        }
    }
}
