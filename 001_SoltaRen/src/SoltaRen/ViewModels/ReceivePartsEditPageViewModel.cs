/*
 * Lets the user review and edit the parts of one capture category, "entire" or "parts", held by
 * ReceiveInspectionManager. On fresh navigation it picks the matching manager pair: CParts with
 * CPartsList, or CParts2 with CPartsList2. It fills CurrentPartsList with clones and sets
 * CurrentParts to the manager's own current part. Rotation, picture editing, photo saving and
 * deletion all act on that manager part, and deletion then rebuilds the list from the manager. On
 * back, the page sends the previous page the manager index of the part that was current on
 * arrival, together with the category.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Runtime.CompilerServices;
using System.Threading.Tasks;
using static SoltaRen.Consts.AppConstants;
using SoltaRen.Utils;


namespace SoltaRen.ViewModels
{
    public class ReceivePartsEditPageViewModel : ViewModelBase
    {
        public const string CaptureIndexKey = "CaptureCategory";

        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        private const string ConstParamSave = "1";
        private const string ConstParamDelete = "2";
        /// <summary>
        /// Exposes the toolbar codes so the view can pass them as command parameters.
        /// OnToolbarItemClicked compares against the same constants.
        /// </summary>
        public string ParamSave { get; } = ConstParamSave;

        public string ParamDelete { get; } = ConstParamDelete;

        public Parts _currentParts;
        /// <summary>
        /// Raises a change notification through SetProperty. Unlike the list entries, this holds
        /// the manager's own object, not a clone.
        /// </summary>
        public Parts CurrentParts
        {
            get => _currentParts;
            set => SetProperty(ref _currentParts, value);
        }
        public ReactiveProperty<string> Category { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<string> CoreProductCd { get; } = new ReactiveProperty<string>();

        public ReactiveProperty<string> CheckProductCd { get; } = new ReactiveProperty<string>();


        public ReactiveCommand OnRotatePictureClickedCommand { get; } = new ReactiveCommand();

        public AsyncReactiveCommand OnEditPictureClickedCommandAsync { get; } = new AsyncReactiveCommand();

        public AsyncReactiveCommand<string> OnToolbarItemClickedCommandAsync { get; } = new AsyncReactiveCommand<string>();

        public ReactiveProperty<int> Invalidator { get; } = new ReactiveProperty<int>();

        public ReactiveProperty<bool> IsScrolling { get; } = new ReactiveProperty<bool>();

        public ReceiveInspectionManager RcvMgr { get; } = ReceiveInspectionManager.Instance;
        /// <summary>
        /// Holds clones of the category's parts. The list is cleared and refilled from the manager
        /// after each deletion.
        /// </summary>
        public ReactiveCollection<Parts> CurrentPartsList { get; } = new ReactiveCollection<Parts>();

        /// <summary>
        /// The manager's current part at the time of arrival. OnBackButtonPressed sends back its
        /// index in the manager, whatever happened on this page since.
        /// </summary>
        private Parts _bkCParts { get; set; }

        public ReceivePartsEditPageViewModel(INavigationService navigationService,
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
        }

        public override void Destroy()
        {
            base.Destroy();
        }
        protected override void OnNavigatingToNew(NavigationParameters parameters)
        {
            Category.Value = parameters.GetValue<string>(CaptureIndexKey);
            // Any category other than "entire" or "parts" leaves the list empty and CurrentParts
            // null.
            switch (Category.Value)
            {
                case "entire":
                    _bkCParts = RcvMgr.CParts;
                    foreach(var item in RcvMgr.CPartsList){
                        CurrentPartsList.Add(item.Clone());
                    }
                    CurrentParts = RcvMgr.CParts;
                    break;
                case "parts":
                    _bkCParts = RcvMgr.CParts2;
                    foreach(var item in RcvMgr.CPartsList2){
                        CurrentPartsList.Add(item.Clone());
                    }
                    CurrentParts = RcvMgr.CParts2;
                    break;
            }

        }


        protected override void OnNavigatedToBack(NavigationParameters parameters)
        {
            // When the user returns here, a FileId on the current part is cleared, then a redraw
            // is requested.
            if (!string.IsNullOrEmpty(CurrentParts.FileId))
            {
                CurrentParts.FileId = string.Empty;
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
            var filepath = string.Empty;
            var title = string.Empty;
            var rotateDegrees = 0;
            // The values are read from the manager's part for the category. An unknown category
            // sends an empty path and title with angle 0.
            switch (Category.Value)
            {
                case "entire":
                    filepath = RcvMgr.CParts.ImgPathMain;
                    title = RcvMgr.CParts.CaptureCd;
                    rotateDegrees = RcvMgr.CParts.RotateDegrees;
                    break;
                case "parts":
                    filepath = RcvMgr.CParts2.ImgPathMain;
                    title = RcvMgr.CParts2.CaptureCd;
                    rotateDegrees = RcvMgr.CParts2.RotateDegrees;
                    break;
            }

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
            // Rotates the manager's part directly. The clones in CurrentPartsList keep their old
            // angle.
            switch (Category.Value)
            {
                case "entire":
                    RcvMgr.CParts.RotateImageLeft();
                    break;
                case "parts":
                    RcvMgr.CParts2.RotateImageLeft();
                    break;
            }

            Invalidator.Value += 1;
        }

        private async Task OnToolbarItemClicked(string param)
        {
            // "1" only shows a dialog here, and the save runs later in
            // OnDialogClosedAsyncWithPositive. "2" deletes, and any other value does nothing.
            switch (param)
            {
                case ConstParamSave:
                    await ShowDialogAsync(DialogCreator.DialogIdAskSavePhoto);
                    break;
                case ConstParamDelete:
                    DeleteParts();
                    break;

            }
        }

        /// <summary>
        /// Sends the main image of the category's current part to the platform helper for saving.
        /// An unknown category saves nothing.
        /// </summary>
        private void SaveParts()
        {
            switch (Category.Value)
            {
                case "entire":
                    SavePhoto(RcvMgr.CParts.ImgPathMain, RcvMgr.CParts.ImgNameMain);
                    break;
                case "parts":
                    SavePhoto(RcvMgr.CParts2.ImgPathMain, RcvMgr.CParts2.ImgNameMain);
                    break;
            }

        }

        private void SavePhoto(string path, string name)
        {
            // The platform helper receives the path and name. The result dialog is shown without
            // awaiting it.
            GetDependencyService().Get<IApplicationUtil>().DownloadPhoto(path, name);
            ShowDialogAsync(DialogCreator.DialogIdResultSavePhoto);
        }

        private async void DeleteParts()
        {
            // At least one part must remain. With a count of 1 the delete is refused with a
            // dialog; with a count of 2 it goes on. An unknown category skips the check.
            switch (Category.Value)
            {
                case "entire":
                    if (RcvMgr.CPartsList.Count < 2)
                    {
                        await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                        return;
                    }
                    break;
                case "parts":
                    if (RcvMgr.CPartsList2.Count < 2)
                    {
                        await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                        return;
                    }
                    break;
            }

            // The deletion only goes ahead when the dialog returns 1.
            var result = await ShowDialogAsyncForResult(DialogCreator.DialogIdDeletePartsInformation);
            if (1 == result)
            {
                await CmnDeleteParts();
            }
        }

        private async Task CmnDeleteParts()
        {
            // The manager removes the current part of the category; this view model then rebuilds
            // its cloned list and current part from the manager.
            RcvMgr.DeletePart(Category.Value);
            CurrentPartsList.Clear();
            switch (Category.Value)
            {
                case "entire":
                    foreach (var item in RcvMgr.CPartsList)
                    {
                        CurrentPartsList.Add(item.Clone());
                    }
                    CurrentParts = RcvMgr.CParts;
                    break;
                case "parts":
                    foreach (var item in RcvMgr.CPartsList2)
                    {
                        CurrentPartsList.Add(item.Clone());
                    }
                    CurrentParts = RcvMgr.CParts2;
                    break;
            }

            // The redraw is requested before the result dialog appears, so the rebuilt list is
            // already showing behind it.
            Invalidator.Value += 1;
            await ShowDialogAsync(DialogCreator.DialogIdDeletePartsInformationResult);
        }
        public override bool OnBackButtonPressed()
        {
            // Whatever is pressed, the method starts its own back navigation with the index and
            // category and returns false.
            var ind = RcvMgr.IndexOf(_bkCParts);
            var parameter = new NavigationParameters();
            parameter.Add("KeySelectedIndex",ind);
            parameter.Add("KeyFromCaptureCategory",Category.Value);
            GoBackAsync(parameter);
            return false;
        }
    }
}
