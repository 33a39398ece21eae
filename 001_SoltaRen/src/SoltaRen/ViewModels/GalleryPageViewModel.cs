/*
 * Copies photos the user picked in a gallery into app storage and registers each one as a part
 * record on the shared DisassemblyInspectionManager. Navigation parameters supply the inspection
 * context, and InspectionCategory decides which photo folder is used. The save command imports
 * each path in SelectedPathList, resizes it, builds a thumbnail and adds a RemanPartMaster, then
 * reports how many imports failed and navigates back. The back button closes an open popup first,
 * leaves at once when nothing is selected, and otherwise shows a confirmation dialog and stays on
 * the page.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Resx;
using PCLStorage;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Globalization;
using System.Threading.Tasks;
using Xamarin.Forms;
using SoltaRen.Utils;

namespace SoltaRen.ViewModels
{

    public class GalleryPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Keys that callers put into NavigationParameters; OnNavigatingTo reads them back into the
        /// private fields below.
        /// </summary>
        public const string InspectionCategoryKey = "KeyInspectionCategory";
        public const string NoKey = "KeyNo";
        public const string InspectionClassificationCodeKey = "KeyInspectionClassificationCode";
        public const string InspectionItemCodeKey = "KeyInspectionItemCode";

        private static readonly bool IsDebugLog = BuildConfig.IsDebug & false;

        /// <summary>
        /// A field changes only when its key is present on a navigation, so a value from an earlier
        /// navigation stays if a later one omits the key.
        /// </summary>
        private string InspectionCategory;
        private int No;
        private string InspectionClassificationCode;
        private string InspectionItemCode;

        public AsyncReactiveCommand<EditPartsResult> OnSaveClickedCommand { get; } = new AsyncReactiveCommand<EditPartsResult>();

        public ReactiveProperty<bool> IsShowPopup { get; } = new ReactiveProperty<bool>();

        public ReactiveCollection<string> SelectedPathList { get; } = new ReactiveCollection<string>();

        public GalleryPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            // The handler is awaited, and an AsyncReactiveCommand cannot execute again until the
            // previous run finishes, so repeated taps do not start overlapping imports.
            OnSaveClickedCommand.Subscribe(async _ => await OnSaveClicked());
            // These are registered in CompositDisposable so they are disposed with it rather than
            // one by one.
            CompositDisposable.Add(OnSaveClickedCommand);
            CompositDisposable.Add(IsShowPopup);
            CompositDisposable.Add(SelectedPathList);
        }



        // 破棄されるときの処理
        public override void Destroy()
        {
            // The base cleanup runs before the selection is cleared.
            base.Destroy();

            // プロパティの値をクリアする
            SelectedPathList.Clear();
        }


        /// <summary>
        /// ダイアログをOKで閉じたときの非同期処理
        /// </summary>
        /// <param name="dialogId">ダイアログID</param>
        protected override async Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            if (dialogId == 17153)
            {
                // 画像読み込みをキャンセルして戻る
                await GoBackAsync();
            }
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);

            // The popup is hidden again on every navigation to the page, so it does not reappear
            // already open.
            IsShowPopup.Value = false;

            if (parameters.TryGetValue<string>(InspectionCategoryKey, out var InspectionCategoryKeyValue))
            {
                InspectionCategory = InspectionCategoryKeyValue;
            }
            if (parameters.TryGetValue<int>(NoKey, out var NoKeyValue))
            {
                No = NoKeyValue;
            }
            if (parameters.TryGetValue<string>(InspectionClassificationCodeKey, out var InspectionClassificationCodeValue))
            {
                InspectionClassificationCode = InspectionClassificationCodeValue;
            }
            if (parameters.TryGetValue<string>(InspectionItemCodeKey, out var InspectionItemCodeValue))
            {
                InspectionItemCode = InspectionItemCodeValue;
            }
        }

        /// <summary>
        /// 保存ボタンのコマンドのイベントハンドラ
        /// </summary>
        private async Task OnSaveClicked()
        {
            bool isDebugLog = IsDebugLog;

            // With nothing selected the page goes back without showing the indicator or touching
            // storage.
            var pathCount = SelectedPathList.Count;
            if (pathCount == 0)
            {
                await GoBackAsync();
                return;
            }

            ShowIndicator();
            var dependecnyService = GetDependencyService();
            IFolder folder = null;
            // On iOS the folder comes from the storage path reported by IApplicationUtil for an
            // empty name; other platforms use PCLStorage's LocalStorage root.
            if (Device.RuntimePlatform == Device.iOS)
            {
                var path = dependecnyService.Get<IApplicationUtil>().GetStoragePath("");
                folder = await FileSystem.Current.GetFolderFromPathAsync(path);
            }
            else
            {
                folder = FileSystem.Current.LocalStorage;
            }

            var amgr = dependecnyService.Get<IApplicationUtil>();
            var im = dependecnyService.Get<IImageHelper>();

            // Only the exact value "CSR5" selects the DisParts directory; any other category,
            // including null, uses the parts directory.
            string folderName = InspectionCategory == "CSR5" ?
                                AppConstants.DisPartsPhotoDirectoryName : AppConstants.PartsPhotoDirectoryName;
            // OpenIfExists reuses the folder when it already exists, so repeated saves put their
            // files in the same place.
            var dir = await folder.CreateFolderAsync(folderName, CreationCollisionOption.OpenIfExists);
            int errCnt = 0;
            foreach (var path in SelectedPathList)
            {
                // The file name is built from the current time with the invariant culture, so the
                // name does not depend on the device locale; FailIfExists means an existing file
                // of that name is never overwritten.
                var fileName = DateTime.Now.ToString(AppConstants.StrFormatPartsFileName, CultureInfo.InvariantCulture);
                var file = await dir.CreateFileAsync(fileName, CreationCollisionOption.FailIfExists);
                // When ImportPhoto returns false, the failure is counted and resizing and record
                // creation are skipped for that path only; the loop goes on with the next one.
                if (!await amgr.ImportPhoto(path, file.Path))
                {
                    errCnt++;
                    continue;
                }
                // The image is resized in place before CreateDisParts runs, so the thumbnail is
                // made from the resized file.
                await im.ResizeImage(file.Path);

                await CreateDisParts(im, fileName, file.Path);
            }

            // The indicator is hidden before any error dialog so it does not cover the dialog.
            HideIndicator();

            // Example: with 3 paths selected and 1 failed import, the message is formatted with 1
            // and the 2 good photos stay registered; the page goes back in either case.
            if (errCnt != 0)
            {
                await ShowDialogAsync(AppResources.Common_DialogTitle_Error, string.Format(AppResources.DialogMsg_PictureImportError, errCnt));
            }

            await GoBackAsync();
        }

        /// <summary>
        /// 写真管理台帳を作成する非同期処理
        /// </summary>
        /// <param name="helper">画像ヘルパーインスタンス</param>
        /// <param name="fileName">ファイル名</param>
        /// <param name="filePath">ファイルパス</param>
        /// <returns></returns>
        private async Task CreateDisParts(IImageHelper helper, string fileName, string filePath)
        {
            // Builds one record per imported photo, with its main image, thumbnail, status code 0
            // and the current time as the capture time.
            var parts = new RemanPartMaster();
            parts.ImgNameMain = fileName;
            parts.ImgPathMain = filePath;

            // The same format is applied to the full path and to the bare file name, so the
            // thumbnail's name and path stay consistent.
            var thumbpath = string.Format(AppConstants.StrFormatPartsThumbnail, filePath);
            await helper.CreateThumbnail(filePath, thumbpath);
            parts.ImgNameThumbnail = string.Format(AppConstants.StrFormatPartsThumbnail, fileName);
            parts.ImgPathThumbnail = thumbpath;
            parts.StatusCode = 0;
            parts.CaptureDateTime = DateTime.Now;

            // The record goes into the singleton manager, so it outlives this view model.
            DisassemblyInspectionManager.Instance.AddPart(parts);
        }

        public override bool OnBackButtonPressed()
        {
            // A veto from the base class takes precedence over every check below.
            if (!base.OnBackButtonPressed())
            {
                return false;
            }

            // While the popup is open, a back press only closes it.
            if (IsShowPopup.Value)
            {
                // PopUpを閉じる
                IsShowPopup.Value = false;
                return false;
            }

            if (SelectedPathList.Count == 0)
            {
                return true;
            }
            // The dialog is not awaited; returning false keeps the page, and any later leaving
            // happens when the dialog is closed.
            _ = ShowDialogAsync(DialogCreator.DialogIdAskLeaveGallery);

            return false;
        }
    }
}
