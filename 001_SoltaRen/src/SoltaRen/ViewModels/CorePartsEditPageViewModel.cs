/*
 * Edits one core part chosen by category: "entire" uses CoreMgr.CParts and CPartsList, "parts"
 * uses CParts2 and CPartsList2, and "other" uses an indexed entry of CPartsList3. On first
 * navigation, the category's list is cloned into CurrentPartsList and CurrentParts points at the
 * manager's own object, so rotate and edit act on that shared part. Toolbar commands either prompt
 * before saving the photo through IApplicationUtil or confirm before flagging the part deleted.
 * For "other", ChangePartsData rebuilds CPartsList3 from the clones plus a copy of CurrentParts.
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
using System.Diagnostics;
using System.Linq;
using System.Threading.Tasks;

namespace SoltaRen.ViewModels
{
    /// <summary>
    /// コア 部品一覧画面の ViewModel
    /// </summary>
    public class CorePartsEditPageViewModel : ViewModelBase
    {
        /// <summary>
        /// App.Current.Properties からインデックス取得するキーの定義
        /// </summary>
        public const string PartsIndexKey = "KeyPartsIndex";
        /// <summary>
        /// Key for the category read in OnNavigatingToNew; its value must be "entire", "parts" or
        /// "other" for the page to select a part.
        /// </summary>
        public const string CaptureIndexKey = "CaptureIndex";

        /// <summary>
        /// ツールバーアイテムを押されたことを識別するための定数パラメータ
        /// </summary>
        private const string ConstParamSave = "1";
        /// <summary>
        /// These strings reach the toolbar command through ParamSave and ParamDelete and are
        /// matched in OnToolbarItemClicked.
        /// </summary>
        private const string ConstParamDelete = "2";

        /// <summary>
        /// コアのマネージャー
        /// </summary>
        public CoreInspectionManager CoreMgr { get; } =
            CoreInspectionManager.Instance;

        /// <summary>
        /// ViewModelの部品現在リスト情報
        /// </summary>
        public ReactiveCollection<Parts> CurrentPartsList { get; } =
            new ReactiveCollection<Parts>();

        /// <summary>
        /// 現在のパーツインスタンス
        /// </summary>
        public Parts _currentParts;
        /// <summary>
        /// For "entire" and "parts" this is the manager's CParts or CParts2 object itself; for
        /// "other" it is the selected CPartsList3 element, not a clone.
        /// </summary>
        public Parts CurrentParts
        {
            get
            {
                return _currentParts;
            }
            set
            {
                SetProperty(ref _currentParts, value);
            }
        }

        /// <summary>
        /// BackUPパーツインスタンス
        /// </summary>
        private Parts _bkCParts { get; set; }

        /// <summary>
        /// 保存ボタンの識別用数値
        /// </summary>
        public string ParamSave { get; } = ConstParamSave;

        /// <summary>
        /// 削除ボタンの識別用数値
        /// </summary>
        public string ParamDelete { get; } = ConstParamDelete;

        /// <summary>
        /// パーツのインデックス
        /// </summary>
        public ReactiveProperty<string> Index { get; } =
            new ReactiveProperty<string>();

        /// <summary>
        /// リマニュ部品画面の表示種類
        /// </summary>
        public ReactiveProperty<string> Category { get; } =
            new ReactiveProperty<string>();

        /// <summary>
        /// 画像の回転ボタンが押されたコマンド
        /// </summary>
        public ReactiveCommand OnRotatePictureClickedCommand { get; } = new ReactiveCommand();

        /// <summary>
        /// 画像編集が押されたコマンド
        /// </summary>
        public AsyncReactiveCommand OnEditPictureClickedCommandAsync { get; } = new AsyncReactiveCommand();

        /// <summary>
        /// ビュー更新用
        /// </summary>
        public ReactiveProperty<int> Invalidator { get; } =
        new ReactiveProperty<int>();

        /// <summary>
        /// ツールバーのアイテムが押されたコマンド
        /// </summary>
        public AsyncReactiveCommand<string> OnToolbarItemClickedCommandAsync { get; } = new AsyncReactiveCommand<string>();

        /// <summary>
        /// スクロールフラグ
        /// </summary>
        public ReactiveProperty<bool> IsScrolling { get; } = new ReactiveProperty<bool>();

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
        public CorePartsEditPageViewModel(INavigationService navigationService,
            IPageDialogService pageDialogService,
            IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
            CompositDisposable.Add(Invalidator);

            OnRotatePictureClickedCommand.Subscribe(_ => OnRotatePictureClicked());
            CompositDisposable.Add(OnRotatePictureClickedCommand);

            // AsyncReactiveCommand stays non-executable until the handler's Task completes, so
            // repeated taps during navigation or the save prompt are ignored.
            OnEditPictureClickedCommandAsync.Subscribe(async _ => await OnEditPictureClicked());

            // DeleteParts is async void, so for delete the handler's Task finishes before the
            // delete dialogs close, and the command becomes executable again at that point.
            OnToolbarItemClickedCommandAsync.Subscribe(async x => await OnToolbarItemClicked(x));

            CompositDisposable.Add(OnEditPictureClickedCommandAsync);
            CompositDisposable.Add(OnToolbarItemClickedCommandAsync);

            CompositDisposable.Add(IsScrolling);
        }

        /// <summary>
        /// ビューモデルの削除処理
        /// </summary>
        public override void Destroy()
        {
            base.Destroy();
        }

        /// <summary>
        /// ナビゲート先のワンタイム処理。
        /// </summary>
        /// <param name="parameters">ナビゲーション中に渡されるパラメータ</param>
        protected override void OnNavigatingToNew(NavigationParameters parameters)
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // The category selects both the manager part and the list to clone. Any other value
            // leaves CurrentParts null and the list empty.
            Category.Value = parameters.GetValue<string>(CaptureIndexKey);
            switch (Category.Value)
            {
                case "entire":
                    // _bkCParts keeps the part that was current on entry; OnBackButtonPressed
                    // looks up its index and passes it back to the previous page.
                    _bkCParts = CoreMgr.CParts;

                    // CurrentPartsList holds Clone() copies, which are separate objects from the
                    // entries in the manager's list.
                    foreach (var x in CoreMgr.CPartsList)
                    {
                        CurrentPartsList.Add(x.Clone());
                    }

                    CurrentParts = CoreMgr.CParts;
                    break;
                case "parts":
                    _bkCParts = CoreMgr.CParts2;

                    foreach (var x in CoreMgr.CPartsList2)
                    {
                        CurrentPartsList.Add(x.Clone());
                    }

                    CurrentParts = CoreMgr.CParts2;
                    break;
                case "other":
                    // The index arrives as a string under PartsIndexKey and is parsed with
                    // int.Parse. It must be a valid position in CPartsList3; for example, "2"
                    // selects the third entry.
                    string resultStr = parameters.GetValue<string>(PartsIndexKey);
                    CoreMgr.CParts3 = CoreMgr.CPartsList3[int.Parse(resultStr)];
                    _bkCParts = CoreMgr.CParts3;

                    foreach (var x in CoreMgr.CPartsList3)
                    {
                        CurrentPartsList.Add(x.Clone());
                    }

                    CurrentParts = CoreMgr.CParts3;
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 戻って来た時の初期化。
        /// </summary>
        /// <param name="parameters">ナビゲーション中に渡されるパラメータ</param>
        protected override void OnNavigatedToBack(NavigationParameters parameters)
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // On returning to this page, any FileId on the current part is cleared, then
            // Invalidator is bumped so the view redraws.
            if (!string.IsNullOrEmpty(CurrentParts.FileId))
            {
                CurrentParts.FileId = string.Empty;
            }
            Invalidator.Value++;
        }

        /// <summary>
        /// ダイアログの「OK」「Yes」「Delete」適用後のハンドリングを行う。
        /// </summary>
        /// <param name="dialogId">Dialog ID.</param>
        protected async override Task OnDialogClosedAsyncWithPositive(
            int dialogId)
        {
            // Only dialog id 8 leads to saving; positive closes of other dialogs are ignored here.
            if (dialogId == 8)
            {
                SaveParts();
            }
        }

        /// <summary>
        /// パーツの編集画面に遷移する
        /// </summary>
        private async Task OnEditPictureClicked()
        {
            var filePath = string.Empty;
            var degree = 0;
            // For "entire" and "parts" the values are read from the manager's part, and for
            // "other" from CurrentParts. An unknown category navigates with an empty path and an
            // angle of 0.
            switch (Category.Value)
            {
                case "entire":
                    filePath = CoreMgr.CParts.ImgPathMain;
                    degree = CoreMgr.CParts.RotateDegrees;
                    break;
                case "parts":
                    filePath = CoreMgr.CParts2.ImgPathMain;
                    degree = CoreMgr.CParts2.RotateDegrees;
                    break;
                case "other":
                    filePath = CurrentParts.ImgPathMain;
                    degree = CurrentParts.RotateDegrees;
                    break;
                default:
                    break;
            }

            NavigationParameters parameters = new NavigationParameters
            {
                { "KeyImagePath", filePath },
                { "KeyDegree", degree }
            };

            await NavigateAsync("PictureEditPage", parameters);
        }

        /// <summary>
        /// 画像の回転ボタンが押された
        /// </summary>
        private void OnRotatePictureClicked()
        {
            // Rotates the same object that the edit path reads, then bumps Invalidator so the view
            // redraws it.
            switch (Category.Value)
            {
                case "entire":
                    CoreMgr.CParts.RotateImageLeft();
                    break;
                case "parts":
                    CoreMgr.CParts2.RotateImageLeft();
                    break;
                case "other":
                    CurrentParts.RotateImageLeft();
                    break;
                default:
                    break;
            }

            Invalidator.Value++;
        }

        /// <summary>
        /// ツールバーのアイテムが押された
        /// </summary>
        private async Task OnToolbarItemClicked(string param)
        {
            switch (param)
            {
                // Save only shows the prompt; the actual save runs in
                // OnDialogClosedAsyncWithPositive when dialog id 8 closes positively.
                case ConstParamSave:
                    await ShowDialogAsync(DialogCreator.DialogIdAskSavePhoto);
                    break;
                case ConstParamDelete:
                    DeleteParts();
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// パーツを保存する
        /// </summary>
        private void SaveParts()
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            switch (Category.Value)
            {
                case "entire":
                    SavePhoto(CoreMgr.CParts.ImgPathMain, CoreMgr.CParts.ImgNameMain);
                    break;
                case "parts":
                    SavePhoto(CoreMgr.CParts2.ImgPathMain, CoreMgr.CParts2.ImgNameMain);
                    break;
                case "other":
                    // For "other", the manager's CParts3 is pointed at CurrentParts before its
                    // photo is saved.
                    CoreMgr.CParts3 = CurrentParts;
                    SavePhoto(CoreMgr.CParts3.ImgPathMain, CoreMgr.CParts3.ImgNameMain);
                    break;
                default:
                    break;
            }
        }

        /// <summary>
        /// 写真を保存する
        /// </summary>
        /// <param name="path">保存する写真のパス</param>
        /// <param name="name">保存する写真の名前</param>
        private void SavePhoto(string path, string name)
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // Hands the path and name to the platform's IApplicationUtil.DownloadPhoto, then shows
            // the result dialog without awaiting it.
            GetDependencyService().Get<IApplicationUtil>().DownloadPhoto(
                path, name);
            _ = ShowDialogAsync(DialogCreator.DialogIdResultSavePhoto);
        }

        /// <summary>
        /// パーツを削除する。
        /// </summary>
        private async void DeleteParts()
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // Deletion needs at least two entries so that one remains. "entire" and "parts" count
            // every list entry, while "other" counts only entries not flagged IsDeleted. For
            // example, four "other" entries with three deleted give a count of 1, so the refusal
            // dialog appears.
            switch (Category.Value)
            {
                case "entire":
                    if (CoreMgr.CPartsList.Count < 2)
                    {
                        await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                        return;
                    }
                    break;
                case "parts":
                    if (CoreMgr.CPartsList2.Count < 2)
                    {
                        await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                        return;
                    }
                    break;
                case "other":
                    var otherCount = CoreMgr.CPartsList3.
                    Where(x => !x.IsDeleted).Count();
                    if (otherCount < 2)
                    {
                        await ShowDialogAsync(DialogCreator.DialogIdRequiredLeastThanOnePartsDataAtPartsDelete);
                        return;
                    }
                    break;
                default:
                    break;
            }

            // Only a dialog result of 1 proceeds to deletion; any other result leaves the part
            // untouched.
            var result = await ShowDialogAsyncForResult(DialogCreator.DialogIdDeletePartsInformation);
            if (1 == result)
            {
                await CmnDeleteParts();
            }

        }


        /// <summary>
        /// パーツを削除（１度では削除されない）
        /// </summary>
        private async Task CmnDeleteParts()
        {
            if (IsDebugLog) { Debug.WriteLine(Log.Msg("II", "In")); }

            // For "other", CoreMgr.CParts3 is set to the current part before DeletePart is called
            // with the category.
            if (Category.Value.Equals("other"))
            {
                CoreMgr.CParts3 = CurrentParts;
            }
            CoreMgr.DeletePart(Category.Value);
            // The part is flagged rather than removed from its list, which is why the "other"
            // counts filter on IsDeleted.
            CurrentParts.IsDeleted = true;
            Invalidator.Value++;
            // For "other", ChangePartsData writes the flagged part back into CPartsList3. The
            // result dialog is not awaited.
            if (Category.Value.Equals("other"))
            {
                ChangePartsData();
            }
            _ = ShowDialogAsync(DialogCreator.DialogIdDeletePartsInformationResult);
        }

        /// <summary>
        /// Android専用：[戻る]ボタンが押された。
        /// </summary>
        /// <returns>true：継続、false：キャンセル</returns>
        public override bool OnBackButtonPressed()
        {
            // Changes to the "other" part are copied into CPartsList3 before the page is left.
            if (Category.Value.Equals("other"))
            {
                ChangePartsData();
            }

            // KeySelectedIndex is the manager's index of the part that was current on entry, taken
            // from _bkCParts; the category is passed back alongside it.
            int selectedIndex = CoreMgr.IndexOf(_bkCParts);

            NavigationParameters parameters = new NavigationParameters();
            parameters.Add("KeySelectedIndex", selectedIndex);
            parameters.Add("KeyFromCaptureCategory", Category.Value);

            // The default back handling is always cancelled, and the page closes through
            // GoBackAsync, which is not awaited.
            _ = GoBackAsync(parameters);
            return false;
        }

        /// <summary>
        /// 部品追加時にしか利用しない。
        /// </summary>
        private void ChangePartsData()
        {
            // Replaces CPartsList3 with clones of CurrentPartsList in the same order. The entry
            // whose OrderNumber matches the current part gets a clone of CurrentParts instead, so
            // changes made through CurrentParts reach the list rather than the copy taken on
            // entry.
            CoreMgr.CPartsList3.Clear();
            foreach (var parts in CurrentPartsList)
            {
                // The static object.Equals compares values and treats two nulls as equal. If
                // several entries share the order number, each one is replaced by a copy of
                // CurrentParts.
                if (Equals(parts.OrderNumber, CurrentParts.OrderNumber))
                {
                    CoreMgr.CPartsList3.Add(CurrentParts.Clone());
                }
                else
                {
                    CoreMgr.CPartsList3.Add(parts.Clone());
                }
            }
        }
    }
}
