/*
 * Backs the picture editing page: navigation parameters supply the image path, rotation and an
 * optional title, and reactive properties pass these and the marker count to the view. The view
 * reports a finished save through OnPictureSavedCommandAsync, which goes back with the result.
 * When markers exist, the back button first asks through a dialog. A positive answer flips Trigger
 * for the view; a negative one goes back without saving.
 */
using SoltaRen.Base;
using SoltaRen.Consts;
using Prism.Navigation;
using Prism.Services;
using Reactive.Bindings;
using Reactive.Bindings.Extensions;
using System;
using System.Threading.Tasks;

namespace SoltaRen.ViewModels
{
    /// <summary>
    /// PictureEditPageのViewModel
    /// </summary>
    public class PictureEditPageViewModel: ViewModelBase
    {
        #region パラメータ用定数

        /// <summary>
        /// 画像パス用キー
        /// </summary>
        public const string ImagePathKey = "KeyImagePath";

        /// <summary>
        /// 回転角度用キー
        /// </summary>
        public const string DegreeKey = "KeyDegree";

        /// <summary>
        /// 画像が更新されたかを表すフラグのキー
        /// </summary>
        public const string IsUpdatedKey = "KeyIsUpdated";

        /// <summary>
        /// ページタイトルキー
        /// </summary>
        public const string TitleKey = "KeyTitle";

        #endregion

        /// <summary>
        /// ページタイトル
        /// </summary>
        private string _title;

        /// <summary>
        /// ページタイトル
        /// </summary>
        public string Title
        {
            get { return _title; }
            set { SetProperty(ref _title, value); }
        }

        /// <summary>
        /// マーカー総数
        /// </summary>
        public ReactiveProperty<int> MarkerCount { get; } = new ReactiveProperty<int>();

        /// <summary>
        /// 戻るボタンを押した時にPopupIndicatorを表示するかを決めるフラグ
        /// </summary>
        public ReactiveProperty<bool> Trigger { get; } = new ReactiveProperty<bool>();

        /// <summary>
        /// 画像パス
        /// </summary>
        public ReactiveProperty<string> Path { get; } = new ReactiveProperty<string>();

        /// <summary>
        /// 画像回転角度
        /// </summary>
        public ReactiveProperty<float> ImageRotateDegrees { get; } = new ReactiveProperty<float>();

        /// <summary>
        /// 保存が完了したかのフラグ
        /// </summary>
        public AsyncReactiveCommand<bool> OnPictureSavedCommandAsync { get; } = new AsyncReactiveCommand<bool>();

        /// <summary>
        /// ページ初回呼び出し検出用
        /// </summary>
        public ReactiveProperty<int> Invalidator { get; set; } = new ReactiveProperty<int>();

        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="navigationService">INavigationService</param>
        /// <param name="pageDialogService">IPageDialogService</param>
        /// <param name="dependencyService">IDependencyService</param>
        public PictureEditPageViewModel(INavigationService navigationService, IPageDialogService pageDialogService,
            IDependencyService dependencyService) : base(navigationService, pageDialogService, dependencyService)
        {
            // Each reactive property is registered for disposal together with the view model.
            CompositDisposable.Add(MarkerCount);
            CompositDisposable.Add(Trigger);
            CompositDisposable.Add(Path);
            CompositDisposable.Add(ImageRotateDegrees);
            CompositDisposable.Add(Invalidator);

            // The view executes this command with the save result, and the subscription returns to
            // the previous page carrying it.
            OnPictureSavedCommandAsync.Subscribe(async (x) =>
            {
                await OnPictureSaved(x);
            });
            CompositDisposable.Add(OnPictureSavedCommandAsync);
        }

        /// <summary>
        /// 画面表示開始前に呼び出されるイベント
        /// </summary>
        /// <param name="parameters">パラメータ</param>
        public override async void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);

            // Null parameters leave the path and rotation at their defaults.
            if (null == parameters)
            {
                return;
            }

            // Both the path and the degree are required; without either, the page goes back at
            // once.
            if (!parameters.ContainsKey(ImagePathKey) || !parameters.ContainsKey(DegreeKey))
            {
                await GoBackAsync();

                return;
            }

            if (parameters.ContainsKey(TitleKey))
            {
                // Written through the backing field, so no change notification is raised for
                // Title.
                _title = parameters.GetValue<string>(TitleKey);
            }
            Path.Value = parameters.GetValue<string>(ImagePathKey);
            // The degree is read as an int and stored as a float; for example, 90 becomes 90f.
            ImageRotateDegrees.Value = parameters.GetValue<int>(DegreeKey);
        }

        /// <summary>
        /// 画面表示終了後に呼び出されるイベント
        /// </summary>
        /// <param name="parameters">パラメータ</param>
        public override void OnNavigatedTo(NavigationParameters parameters)
        {
            base.OnNavigatedTo(parameters);

            // Incremented on every appearance, so the view sees 1 on the first display and a new
            // value on each later one.
            Invalidator.Value++;
        }

        /// <summary>
        /// 別の画面に遷移する際に呼び出されるイベント
        /// </summary>
        /// <param name="parameters">パラメータ</param>
        public override void OnNavigatedFrom(NavigationParameters parameters)
        {
            base.OnNavigatedFrom(parameters);

            _title = null;
        }

        #region Back button event

        /// <summary>
        /// 戻るボタンが押された時に呼ばれるイベント
        /// </summary>
        /// <returns>True：戻る、False:戻らない</returns>
        public override bool OnBackButtonPressed()
        {
            // With zero markers the page goes back without asking.
            var count = MarkerCount.Value;

            if (0 == count)
            {
                return true;
            }

            // The dialog is not awaited; returning false keeps the page open until the user
            // answers.
            ShowDialogAsync(DialogId.PictureBackPressed);

            return false;
        }

        /// <summary>
        /// ダイアログのOnPositiveClickedから呼び出されるメソッド
        /// </summary>
        /// <param name="dialogId">ダイアログID</param>
        protected override void OnDialogClosedWithPositive(int dialogId)
        {
            switch (dialogId)
            {
                case DialogId.PictureBackPressed:
                    // Each positive answer flips the value, so subscribers see a change every
                    // time, whatever the previous value.
                    Trigger.Value = !Trigger.Value;
                    break;
            }
        }


        /// <summary>
        /// ダイアログのOnNegativeClickedから呼び出されるメソッド
        /// </summary>
        /// <param name="dialogId">ダイアログID</param>
        protected override async Task OnDialogClosedAsyncWithNegative(int dialogId)
        {
            switch (dialogId)
            {
                case DialogId.PictureBackPressed:
                    // A negative answer goes back without passing any parameters.
                    await GoBackAsync();
                    break;
            }
        }

        #endregion

        #region ボタン押下処理

        /// <summary>
        /// 保存が完了した際に呼び出されるメソッド
        /// </summary>
        private async Task OnPictureSaved(bool success)
        {
            var para = new NavigationParameters();
            // BackFromKey tells the previous page which page returned, and IsUpdatedKey carries
            // the save result.
            para.Add(BackFromKey, "PictureEditPage");
            para.Add(IsUpdatedKey, success);

            await GoBackAsync(para);
        }

        #endregion
    }
}
