/*
 * Lets the user review and edit the photos of one core code and check group code pair held by
 * ReceiveInspectionManager. On fresh navigation it clones every manager photo that matches both
 * codes and is not deleted into CurrentPhotosList, and makes the first clone current. Comment and
 * status edits stay on the clones until the back button copies them onto the manager's originals.
 * Rotation and deletion reach the original straight away; the original is found by matching
 * CoreCode, CheckGroupCode and Path. Deleted clones stay in the list, marked Deleted.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Linq;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static SoltaRen.Consts.AppConstants;
using SoltaRen.Utils;

namespace SoltaRen.ViewModels
{


    public class ReceivePhotosEditPageViewModel : ViewModelBase
    {
        /// <summary>
        /// Parameter key for the core code filter. A photo must match this code and the one under
        /// CheckProductCdKey.
        /// </summary>
        public const string CoreProductCdKey = "CoreProductCd";

        public const string CheckProductCdKey = "CheckProductCd";

        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        private const string ConstParamSave = "1";
        private const string ConstParamDelete = "2";

        /// <summary>
        /// Toolbar codes exposed so the view can bind them as command parameters.
        /// OnToolbarItemClicked compares against the same constants.
        /// </summary>
        public string ParamSave { get; } = ConstParamSave;

        public string ParamDelete { get; } = ConstParamDelete;

        public CommonInspectionPhoto _currentPhotos;
        /// <summary>
        /// Set on arrival to a clone from CurrentPhotosList, not to a manager original.
        /// </summary>
        public CommonInspectionPhoto CurrentPhotos
        {
            get => _currentPhotos;
            set => SetProperty(ref _currentPhotos, value);
        }

        public ReactiveProperty<string> CoreProductCd { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<string> CheckProductCd { get; } = new ReactiveProperty<string>();


        public ReactiveCommand OnRotatePictureClickedCommand { get; } = new ReactiveCommand();

        public AsyncReactiveCommand OnEditPictureClickedCommandAsync { get; } = new AsyncReactiveCommand();

        public AsyncReactiveCommand<string> OnToolbarItemClickedCommandAsync { get; } = new AsyncReactiveCommand<string>();

        public ReactiveProperty<int> Invalidator { get; } = new ReactiveProperty<int>();

        public ReactiveProperty<bool> IsScrolling { get; } = new ReactiveProperty<bool>();

        public ReceiveInspectionManager RcvMgr { get; } = ReceiveInspectionManager.Instance;

        public ReactiveCollection<CommonInspectionPhoto> CurrentPhotosList { get; } = new ReactiveCollection<CommonInspectionPhoto>();

        public ReactiveCommand OnEditCompleted { get; } = new ReactiveCommand();

        public ReceivePhotosEditPageViewModel(INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            CompositDisposable.Add(Invalidator);
            OnRotatePictureClickedCommand.Subscribe(_ => OnRotatePictureClicked());
            CompositDisposable.Add(OnRotatePictureClickedCommand);
            OnEditPictureClickedCommandAsync.Subscribe(async _ => await OnEditPictureClicked());
            OnToolbarItemClickedCommandAsync.Subscribe(async x => await OnToolbarItemClicked(x));
            CompositDisposable.Add(OnEditPictureClickedCommandAsync);
            CompositDisposable.Add(OnToolbarItemClickedCommandAsync);
            CompositDisposable.Add(IsScrolling);
            OnEditCompleted.Subscribe(_ => OnEditComplete());
            CompositDisposable.Add(OnEditCompleted);
        }

        public override void Destroy()
        {
            base.Destroy();
        }

        protected override void OnNavigatingToNew(NavigationParameters parameters)
        {
            CoreProductCd.Value = parameters.GetValue<string>(CoreProductCdKey);
            CheckProductCd.Value = parameters.GetValue<string>(CheckProductCdKey);

            // Manager photos already marked deleted are left out. For example, three matching
            // photos with one deleted give two clones.
            foreach(var item in RcvMgr.Photos) {
                if(item.CoreCode.Equals(CoreProductCd.Value) && item.CheckGroupCode.Equals(CheckProductCd.Value) && !item.Deleted) {
                    CurrentPhotosList.Add(item.Clone());
                }
            }

            // Expects at least one match; the first clone becomes current.
            CurrentPhotos = CurrentPhotosList[0];
        }


        protected override void OnNavigatedToBack(NavigationParameters parameters)
        {
            // When the user returns here, a FileId on the current clone is cleared, then a redraw
            // is requested.
            if (!string.IsNullOrEmpty(CurrentPhotos.FileId))
            {
                CurrentPhotos.FileId = string.Empty;
            }
            Invalidator.Value += 1;
        }

        protected override async Task OnDialogClosedAsyncWithPositive(int dialogId)
        {
            // Only a positive close of dialog 8 leads to a save; other dialog ids are ignored.
            if (8 == dialogId)
            {
                SaveParts();
            }
        }

        private async Task OnEditPictureClicked()
        {
            // The path, the check group name used as title and the angle all come from the current
            // clone.
            var filepath = CurrentPhotos.Path;
            var title = CurrentPhotos.CheckGroupName;
            var rotateDegrees = CurrentPhotos.RotateDegrees;

            var parameters = new NavigationParameters
            {
                { "KeyImagePath", filepath },
                { "KeyTitle", title },
                { "KeyDegree", rotateDegrees }

            };

            await NavigateAsync("PictureEditPage", parameters);
        }

        private void OnRotatePictureClicked()
        {
            // The clone and the manager's original are rotated separately so both end up at the
            // same angle.
            CurrentPhotos.RotateImageLeft();
            // The original is found by CoreCode, CheckGroupCode and Path, the same three values
            // used when saving, deleting and going back.
            RcvMgr.Photos.Where(x => {
                return
                    string.Equals(x.CoreCode, CurrentPhotos.CoreCode) &&
                    string.Equals(x.CheckGroupCode, CurrentPhotos.CheckGroupCode) &&
                    string.Equals(x.Path, CurrentPhotos.Path);
                }).FirstOrDefault().RotateImageLeft();
            // Flipping the flag changes its value every time, so observers of the manager are
            // notified on each rotation.
            RcvMgr.NotifyDataSetChanged.Value = !RcvMgr.NotifyDataSetChanged.Value;
            Invalidator.Value += 1;
        }

        private void OnEditComplete()
        {
        }

        private async Task OnToolbarItemClicked(string param)
        {
            // "1" only shows a dialog here, and the save runs when that dialog closes positively.
            // "2" starts deletion, and other values do nothing.
            switch (param)
            {
                case ConstParamSave:
                    await ShowDialogAsync(DialogCreator.DialogIdAskSavePhoto);
                    break;
                case ConstParamDelete:
                    DeletePhotos();
                    break;

            }
        }

        private void SaveParts()
        {
            // Looks up the manager's original for the current clone and passes its path with no
            // name.
            var cp = RcvMgr.Photos.Where(x => {
                return
                    string.Equals(x.CoreCode, CurrentPhotos.CoreCode) &&
                    string.Equals(x.CheckGroupCode, CurrentPhotos.CheckGroupCode) &&
                    string.Equals(x.Path, CurrentPhotos.Path);
                }).FirstOrDefault();

            SavePhoto(cp.Path, null);
        }

        private void SavePhoto(string path, string name)
        {
            GetDependencyService().Get<IApplicationUtil>().DownloadPhoto(path, name);
            ShowDialogAsync(DialogCreator.DialogIdResultSavePhoto);
        }

        private async void DeletePhotos()
        {
            // Counts clones not yet marked Deleted. With three clones and one deleted, the count
            // is 2 and deletion goes on. After that deletion the count is 1, and the next attempt
            // is refused.
            var photoCount = CurrentPhotosList.Where(x => !x.Deleted).Count();
            if (photoCount < 2)
            {
                await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                return;
            }
    
 
            // Only a dialog result of 1 leads to deletion.
            var result = await ShowDialogAsyncForResult(DialogCreator.DialogIdDeletePartsInformation);
            if (1 == result)
            {
                await CmnDeletePhotos();
            }
        }

        private async Task CmnDeletePhotos()
        {
            var cp = RcvMgr.Photos.Where(x => {
                return
                    string.Equals(x.CoreCode, CurrentPhotos.CoreCode) &&
                    string.Equals(x.CheckGroupCode, CurrentPhotos.CheckGroupCode) &&
                    string.Equals(x.Path, CurrentPhotos.Path);
                    }).FirstOrDefault();
            // The original is deleted through the manager, while the clone is only marked. It
            // therefore stays in the list but no longer counts in DeletePhotos.
            RcvMgr.DeletePhoto(cp);
            CurrentPhotos.Deleted = true;
            Invalidator.Value += 1;

            await ShowDialogAsync(DialogCreator.DialogIdDeletePartsInformationResult);
        }

        public override bool OnBackButtonPressed()
        {
            // Copies Comment, StatusIndex and StatusCode from every clone back to its original,
            // including clones marked Deleted.
            foreach(var item in CurrentPhotosList){
                var pair = RcvMgr.Photos.Where(x => {
                    return
                        string.Equals(x.CoreCode, item.CoreCode) &&
                        string.Equals(x.CheckGroupCode, item.CheckGroupCode) &&
                        string.Equals(x.Path, item.Path);
                    }).FirstOrDefault();
                pair.Comment = item.Comment;
                pair.StatusIndex = item.StatusIndex;
                pair.StatusCode = item.StatusCode;
            }
            var parameter = new NavigationParameters();
            int ind = 0;
            // Index 0 is sent back every time, and the method returns false after starting its own
            // back navigation.
            parameter.Add("KeySelectedIndex",ind);
            GoBackAsync(parameter);
            return false;

        }
    }
}
