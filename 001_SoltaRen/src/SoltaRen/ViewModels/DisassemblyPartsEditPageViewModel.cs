/*
 * Edits disassembly parts on a local copy. On first navigation the manager's parts are cloned into
 * CurrentPartsList, and the clone matching the manager's current part is selected. Rotation,
 * deletion and FileId changes act on those clones, and ChangePartsData writes them back into the
 * manager's list. The back button then makes the edited part current in the manager and sorts the
 * list. The CurrentParts setter keeps a cloned snapshot of each selected part, so edits detected
 * with RemanPartMaster.IsChanged set IsChangeParts.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Utils;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using System;
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SoltaRen.ViewModels
{
    public class DisassemblyPartsEditPageViewModel : ViewModelBase
    {
        public const string PartsIndexKey = "KeyPartsIndex";

        private static readonly bool IsDebugLog = BuildConfig.IsDebug;

        /// <summary>
        /// The view binds these strings through ParamSave and ParamDelete as toolbar parameters,
        /// and OnToolbarItemClicked switches on the same constants.
        /// </summary>
        private const string ConstParamSave = "1";
        private const string ConstParamDelete = "2";

        #region Properties

        public RemanPartMaster _currentParts;

        /// <summary>
        /// Snapshot of the selected part, used to detect edits; IsChanged compares it with the live
        /// object.
        /// </summary>
        private RemanPartMaster _bkCParts { get; set; }

        /// <summary>
        /// 取り扱うリマン部品管理クラス
        /// </summary>
        public RemanPartMaster CurrentParts
        {
            get { return _currentParts; }
            set
            {
                // 変更されていた場合
                if (RemanPartMaster.IsChanged(_currentParts, _bkCParts))
                {
                    DisMgr.Status.IsChangeParts = true;
                }
                SetProperty(ref _currentParts, value);
                _bkCParts = value.Clone();
            }
        }

        public int _commentCodeIndex;
        /// <summary>
        /// コメントフォームのCommentCodeIndex
        /// </summary>
        public int CommentCodeIndex
        {
            get { return _commentCodeIndex; }
            set { SetProperty(ref _commentCodeIndex, value); }
        }

        public string ParamSave { get; } = ConstParamSave;
        public string ParamDelete { get; } = ConstParamDelete;

        /// <summary>
        /// 現在選択中の部品の点群OrderNo
        /// </summary>
        public ReactiveProperty<String> Index { get; } = new ReactiveProperty<string>();
        #endregion

        #region Bindings

        #region Command 

        public ReactiveCommand OnRotatePictureClickedCommand { get; } = new ReactiveCommand();
        public ReactiveCommand OnSelectedItemChangedCommand { get; } = new ReactiveCommand();

        public AsyncReactiveCommand OnEditPictureClickedCommandAsync { get; } = new AsyncReactiveCommand();

        public AsyncReactiveCommand<string> OnToolbarItemClickedCommandAsync { get; } = new AsyncReactiveCommand<string>();
        #endregion

        #region プロパティ

        // 再描画トリガー
        public ReactiveProperty<int> Invalidator { get; } = new ReactiveProperty<int>();

        public ReactiveProperty<bool> IsScrolling { get; } = new ReactiveProperty<bool>();

        #endregion

        #region コレクション

        // 部品一覧
        public ReactiveCollection<RemanPartMaster> CurrentPartsList { get; } = new ReactiveCollection<RemanPartMaster>();
        #endregion

        #endregion

        #region Process
        public DisassemblyInspectionManager DisMgr { get; } = DisassemblyInspectionManager.Instance;
        #endregion

        #region CTOR

        public DisassemblyPartsEditPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            CompositDisposable.Add(Invalidator);

            OnRotatePictureClickedCommand.Subscribe(_ =>
            {
                OnRotatePictureClicked();
            });
            CompositDisposable.Add(OnRotatePictureClickedCommand);

            OnEditPictureClickedCommandAsync.Subscribe(_ =>
            {
                return OnEditPictureClicked();
            });
            CompositDisposable.Add(OnEditPictureClickedCommandAsync);

            OnToolbarItemClickedCommandAsync.Subscribe(async x =>
            {
                await OnToolbarItemClicked(x);
            });
            CompositDisposable.Add(OnToolbarItemClickedCommandAsync);

            CompositDisposable.Add(IsScrolling);
        }

        #endregion

        #region PGLifeCycle

        public override void Destroy()
        {
            base.Destroy();
        }

        #endregion

        #region NavigationEvents

        /// <summary>
        /// ナビゲーション開始前
        /// ※ナビゲーション解決前に呼ばれるので、
        /// pageで引き受けられていない引数によって分岐する場合はここで行うこと
        /// ※ナビゲーションの状態、parameterは次画面のものである
        /// </summary>
        protected override void OnNavigatingToNew(NavigationParameters parameters)
        {
            // Runs before the page resolves. The snapshot starts as the manager's own CParts
            // object, while the list gets clones, so nothing in the manager changes until
            // ChangePartsData runs.
            _bkCParts = DisMgr.CParts;
            foreach (RemanPartMaster parts in DisMgr.CPartsList)
            {
                CurrentPartsList.Add(parts.Clone());
            }
        }

        /// <summary>
        /// ナビゲーション完了時
        /// </summary>
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);
        }
        protected override void OnNavigatedToNew(NavigationParameters parameters)
        {
            base.OnNavigatedToNew(parameters);

            // The selection is matched by OrderNumber because the list holds clones rather than
            // the manager's objects. Assigning through the property runs the snapshot logic above.
            CurrentParts = CurrentPartsList.FirstOrDefault(
                x => (x.OrderNumber == DisMgr.CParts.OrderNumber));
            Invalidator.Value++;
        }

        protected override void OnNavigatedToBack(NavigationParameters parameters)
        {
            // On return from another page, any FileId on the current part is cleared and the view
            // is redrawn.
            if (!string.IsNullOrEmpty(CurrentParts.FileId))
            {
                CurrentParts.FileId = string.Empty;
            }
            Invalidator.Value++;
        }

        #endregion

        #region Methods

        /// <summary>
        /// 画像回転
        /// </summary>
        private void OnRotatePictureClicked()
        {
            // Only the clone rotates; the manager sees the new angle once ChangePartsData copies
            // it back.
            CurrentParts.RotateImageLeft();
            Invalidator.Value++;
        }

        /// <summary>
        /// 編集ボタンのクリックイベント
        /// </summary>
        private async Task OnEditPictureClicked()
        {
            // The title uses the class code of the manager's CParts, while the image path and
            // angle come from the local CurrentParts.
            String title = ClassCodeManager.GetInstance().ClassCodeToDisplayClassName(DisMgr.CParts.ClassCode);
            var param = new NavigationParameters {
                { "KeyImagePath", CurrentParts.ImgPathMain },
                { "KeyTitle", title },
                { "KeyDegree", CurrentParts.RotateDegrees }
            };
            await NavigateAsync("PictureEditPage", param);
        }

        private async Task OnToolbarItemClicked(string param)
        {
            switch (param)
            {
                case ConstParamSave:
                    // Save hands the main image to the platform download helper and then shows a
                    // dialog; delete goes through the confirmation flow.
                    SavePhoto(CurrentParts.ImgPathMain, CurrentParts.ImgNameMain);
                    await ShowDialogAsync(DialogCreator.DialogIdAskSavePhoto);
                    break;
                case ConstParamDelete:
                    DeleteParts();
                    break;
            }
        }

        /// <summary>
        /// 写真の保存
        /// </summary>
        private void SavePhoto(string path, string name)
        {
            GetDependencyService().Get<IApplicationUtil>().DownloadPhoto(path, name);
        }

        private async void DeleteParts()
        {
            // When the status forbids deletion, a dialog is shown and nothing changes.
            if (!DisMgr.Status.CanDeletePart)
            {
                await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                return;
            }

            int ans = await ShowDialogAsyncForResult(DialogCreator.DialogIdDeletePartsInformation);
            // Only a dialog result of 1 goes on to delete; any other answer leaves the part in
            // place.
            if (1 == ans)
            {
                await CmnDeleteParts();
            }

        }

        private async Task CmnDeleteParts()
        {
            // DeletePart works on the manager's CParts, so that is pointed at the local clone
            // first. The clone is then flagged IsDeleted and copied back by ChangePartsData, which
            // also recounts PartsCount.
            DisMgr.CParts = CurrentParts;
            DisMgr.DeletePart();

            CurrentParts.IsDeleted = true;
            Invalidator.Value++;
            ChangePartsData();

            await ShowDialogAsync(DialogCreator.DialogIdDeletePartsInformationResult);
        }
        #endregion

        #region backbutton

        public override bool OnBackButtonPressed()
        {
            // The clones are written back before the change check and the index lookup, so the
            // manager's list already holds the edits when the index is set and the list is sorted.
            ChangePartsData();
            if (RemanPartMaster.IsChanged(CurrentParts, _bkCParts))
            {
                DisMgr.Status.IsChangeParts = true;
            }

            // handover index
            int index = DisMgr.IndexOf(CurrentParts);
            DisMgr.SetCurrentTo(index);
            DisMgr.SortParts();

            GoBackAsync();
            return false;
        }

        /// <summary>
        /// Replaces the manager's whole list with fresh clones of the local list. The entry whose
        /// OrderNumber matches CurrentParts is replaced by a clone of CurrentParts: local orders 1,
        /// 2 and 3 with part 2 selected yield clones of 1, the edited 2, and 3. Nothing happens
        /// when no part is selected.
        /// </summary>
        private void ChangePartsData()
        {
            if (null == CurrentParts)
            {
                return;
            }

            DisMgr.CPartsList.Clear();
            foreach (var parts in CurrentPartsList)
            {
                // 現在編集中のパーツ
                if (parts.OrderNumber == CurrentParts.OrderNumber)
                {
                    DisMgr.CPartsList.Add(CurrentParts.Clone());
                }
                else
                {
                    DisMgr.CPartsList.Add(parts.Clone());
                }
            }

            // Deleted entries stay in the list but are left out of PartsCount.
            DisMgr.Status.PartsCount = DisMgr.CPartsList.Count(x => false == x.IsDeleted);
        }
        #endregion
    }
}
