/*
 * Draws a part selector on an Android canvas: a large image of the current part with left and
 * right chevrons, a translucent band holding its class name and comment, and a horizontally
 * scrollable strip of thumbnails with the selected one framed. Data comes from an observable
 * collection handed to SetItemsSource, and deleted entries are filtered out on every draw.
 * Collection changes and property changes on the current part trigger a redraw. Touches go through
 * a GestureDetector whose callbacks change the current index or scroll offset and report
 * selection, clicks and scrolling state back to the renderer. Layout values are static, shared by
 * all instances, and recomputed in OnDraw whenever the view size differs from the last one seen;
 * Initialize must run before touch input arrives because it creates the gesture detector.
 */
using System;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;

using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;

using Prism.Mvvm;

using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using SoltaRen.Utils;
using Android.Widget;
using Math = Java.Lang.Math;

namespace SoltaRen.Droid.CustomViews
{
    /// <summary>
    /// 部品を選択するのに使われるListView
    /// </summary>
    public class NativeSelectPartsListView : View, GestureDetector.IOnGestureListener
    {
        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        /// <summary>
        /// Design sizes are multiplied by width / 750, so on a 750-pixel-wide view each scaled
        /// value equals its design value, and on a 1500-pixel view it doubles.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750f; // mockupでの基準横width

        private static readonly Color TextColor = Color.Rgb(255, 255, 255);
        private const float CommentSize = 24f;
        private const int  MaxCommentLength = 26;

        private static readonly Color FrameColor = Color.Argb(168, 255, 0, 0);
        private static readonly Color ListAreaBgColor = Color.Rgb(45, 45, 45);
        private static readonly Color TextAreaBgColor = Color.Argb(128, 0, 0, 0);

        /// <summary>
        /// Paint and rectangles are static and shared by every draw, so each drawing step sets
        /// color, style and bounds itself rather than relying on values left by an earlier step.
        /// </summary>
        private static readonly Paint Pnt = new Paint();
        private static readonly Rect TextAreaRect = new Rect();
        private static readonly Rect ListAreaRect = new Rect();
        private static readonly Rect FrameRect = new Rect();

        /// <summary>
        /// Pixels a finger must move on either axis from the touch-down point before OnScroll
        /// decides whether the drag is mainly horizontal.
        /// </summary>
        private const float ScrollBoundary = 5f; // スクロール方向を判定するための境界

        /// <summary>
        /// Chevron bitmaps are static and decoded by the first constructed instance; later
        /// instances reuse them.
        /// </summary>
        private static Bitmap _bmpChevronLeft;
        private static Bitmap _bmpChevronRight;
        private ObservableCollection<RemanPartMaster> ObservablePartsList { get; set; }
        /// <summary>
        /// Last view size seen by OnDraw; a mismatch triggers recomputation of every static layout
        /// value below.
        /// </summary>
        private static int _canvasWidth;
        private static int _canvasHeight;
        private DisplaySelectPartsListViewRenderer _renderer;
        private GestureDetector _gesture;

        private static int _partsNameTextSize;
        private static int _commentTextSize;
        private static int _indexTextSize;

        private static int _strokeWidth;
        private static int _halfStrokeWidth;

        private static int _textAreaTop;
        private static int _textLeft;
        private static int _partsNameCenterVertical;
        private static int _commentCenterVertical;
        private static int _mainAreaHeight;
        private static int _mainAreaCenterHorizontal;
        private static int _mainAreaCenterVertical;
        private static int _listCellSize;
        private static int _listAreaTop;
        private static int _chevronCenterVertical;
        private static int _chevronMargin;
        private static int _chevronWidth;
        private static int _chevronHeight;
        /// <summary>
        /// Number of image loads started by LoadImage that have not yet finished; shared by all
        /// instances and reset by Initialize.
        /// </summary>
        private static int _loadingImageCnt;

        private RemanPartMaster CurrentParts { get; set; }
        /// <summary>
        /// Index into the non-deleted items only, not into the full collection; OnDraw clamps it
        /// whenever the filtered count shrinks.
        /// </summary>
        private int _mainPartsIndex;
        /// <summary>
        /// Filtered item count from the latest OnDraw; it stays 0 until a draw finds items, so
        /// touches are ignored before then.
        /// </summary>
        private int _showingItemCount;
        /// <summary>
        /// Total strip width minus view width; negative when all thumbnails fit, which disables
        /// scrolling.
        /// </summary>
        private int _maxScrollWidth;
        /// <summary>
        /// Pixels the thumbnail strip is shifted left, kept between 0 and _maxScrollWidth by
        /// OnScroll.
        /// </summary>
        private int _currentScrollX;
        /// <summary>
        /// Touch-down point, recorded only for touches inside the thumbnail strip and zeroed again
        /// on Up or Cancel.
        /// </summary>
        private float _touchDownX;
        private float _touchDownY;
        /// <summary>
        /// Set after the first move beyond ScrollBoundary in a gesture, so the direction test in
        /// OnScroll runs only once per gesture.
        /// </summary>
        private bool _scrollDirectionFixed;


        /// <summary>
        /// Holds the flag of the last Dispose call; SetItemsSource and LoadImage check it after
        /// awaiting so they do no further work on a disposed view.
        /// </summary>
        private bool _disposing = false;

        /// <summary>
        /// コンストラクタ
        /// </summary>
        /// <param name="context">コンテキスト</param>
        public NativeSelectPartsListView(Android.Content.Context context, DisplaySelectPartsListViewRenderer renderer) : base(context) {
            _renderer = renderer;

            // Because the bitmaps are static, once both are decoded further instances skip the
            // resource lookup entirely.
            if ((_bmpChevronLeft != null)&&(_bmpChevronRight != null)) {
                return;
            }

            var nameSpace = MainApplication.GetApplicationContext().PackageName;
            Resources Res = MainApplication.GetApplicationContext().Resources;

            if (_bmpChevronLeft == null) {
                // Looks the drawable up by name in the application package; the decoded bitmap is
                // kept in the static field from then on.
                var leftIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_left", "drawable", nameSpace);
                _bmpChevronLeft = BitmapFactory.DecodeResource(Res, leftIconId);
            }

            if (_bmpChevronRight == null){
                var rightIconId = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_right", "drawable", nameSpace);
                _bmpChevronRight = BitmapFactory.DecodeResource(Res, rightIconId);
            }
        }

        /// <summary>
        /// 初期化
        /// </summary>
        public void Initialize()
        {
            // Resets selection to the first visible item and clears the shared pending-load count,
            // which other instances also use.
            _mainPartsIndex = 0;
            _loadingImageCnt = 0;

            // The detector turns raw events passed from OnTouchEvent into calls to this view's
            // IOnGestureListener methods; OnTouchEvent dereferences it, so this must run before
            // input.
            _gesture = new GestureDetector(Context, this) { IsLongpressEnabled = true };
            LongClickable = true;
        }

        /// <summary>
        /// 破棄
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            // The flag is stored right after base disposal so pending async work sees it; a call
            // with disposing false stops here without touching managed references.
            base.Dispose(disposing);
            _disposing = disposing;
            if (!disposing) {
                return;
            }

            // Unsubscribing stops the part and the collection from holding this view alive through
            // their event handlers.
            if (CurrentParts != null) {
                CurrentParts.PropertyChanged -= OnPropertyChanged;
            }
            CurrentParts = null;

            if (ObservablePartsList != null) {
                ObservablePartsList.CollectionChanged -= OnCollectionChanged;
            }
            // The caller's collection is only detached, since the same instance was passed to
            // SetItemsSource.
            ObservablePartsList = null;

            _renderer = null;

            _gesture?.Dispose();
            _gesture = null;
        }

        /// <summary>
        /// リストに表示するデータソースを設定
        /// </summary>
        /// <param name="list">データソース</param>
        public async void SetItemsSource(ObservableCollection<RemanPartMaster> list)
        {
            // A null list is ignored and leaves the previous source and its subscription in place.
            if (list == null) {
                return;
            }

            // The handler swap runs on a thread-pool thread; the old collection is detached before
            // the new one is attached, so the previous source stops notifying this view.
            await Task.Run(() =>
            {
                if(ObservablePartsList != null) {
                    ObservablePartsList.CollectionChanged -= OnCollectionChanged;
                }
                ObservablePartsList = list;
                ObservablePartsList.CollectionChanged += OnCollectionChanged;
            });

            // If the view was disposed while the swap ran, the fresh subscription is undone so the
            // collection does not keep a reference to this view.
            if (_disposing) {
                list.CollectionChanged -= OnCollectionChanged;
                ObservablePartsList = null;
                return;
            }

            // The first non-deleted part becomes current; when there is none, FirstOrDefault
            // yields null, which is still passed to the renderer.
            var current = list.FirstOrDefault(x => !x.IsDeleted);
            _renderer.SetCurrentParts(current);
        }

        /// <summary>
        /// コレクションに変更があったときに呼ばれる
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            // Any add, remove, replace or reset simply redraws; OnDraw refilters the list and
            // reclamps the index itself.
            Invalidate();
        }

        /// <summary>
        /// 現在表示している部品を設定
        /// </summary>
        /// <param name="parts">部品</param>
        public void SetCurrentParts(RemanPartMaster parts)
        {
            // Moves the PropertyChanged subscription from the old part to the new one; passing
            // null only detaches.
            if (CurrentParts != null) {
                CurrentParts.PropertyChanged -= OnPropertyChanged;
            }

            CurrentParts = parts;

            if (CurrentParts != null) {
                CurrentParts.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// プロパティに変更が発生した時に呼ばれる
        /// </summary>
        /// <param name="sender">送信者</param>
        /// <param name="e">イベント引数</param>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Reads CurrentParts rather than sender, so it reports on whichever part is current
            // when the event fires; a null or empty comment reports false.
            Invalidate();

            var commentInputed = !string.IsNullOrEmpty(CurrentParts.Comment);
            _renderer.SetCommentInputed(commentInputed);
        }

        /// <summary>
        /// 背景描画
        /// </summary>
        /// <param name="canvas">キャンバス</param>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var width = this.Width; // 横幅
            var height = this.Height; // 高さ

            // Example: a 750 × 1334 view gives list cells of 150, a strip top of 1184, a text band
            // from 1079 to 1184, a chevron anchor of 52, 256 and a chevron size of 40 × 60.
            if ((_canvasWidth != width) || (_canvasHeight != height)) {

                _canvasWidth = width;
                _canvasHeight = height;

                InitParamsMainPartsArea(width, height);
                InitParamsListArea(width, height);
                InitParamsTextArea(width, height);
            }

            canvas.DrawColor(Color.DarkGray);

            // Without a source, only the gray background is drawn.
            if (ObservablePartsList == null) {
                return;
            }

            Pnt.SetStyle(Paint.Style.Fill);

            // Deleted parts are filtered out here and in OnMainItemChanged, so every index in this
            // view refers to this filtered order.
            var showingPartsList = ObservablePartsList.Where(x => !x.IsDeleted).ToArray();

            _showingItemCount = showingPartsList.Length;
            // With nothing to show, only the empty text band and strip are drawn, and a
            // _showingItemCount of 0 makes OnTouchEvent ignore input.
            if (_showingItemCount == 0) {
                Pnt.Color = TextAreaBgColor;
                canvas.DrawRect(TextAreaRect, Pnt);

                Pnt.Color = ListAreaBgColor;
                canvas.DrawRect(ListAreaRect, Pnt);
                return;
            }

            // Example: 8 items of 150 pixels on a 750 view give 450 pixels of scroll; 3 items give
            // -300, meaning no scrolling.
            _maxScrollWidth = ((_showingItemCount * _listCellSize) - _canvasWidth);
            // Keeps the index within 0 .. count - 1 after deletions; for example, index 5 with 3
            // visible items becomes 2.
            _mainPartsIndex = Math.Min(_mainPartsIndex, (_showingItemCount - 1));
            _mainPartsIndex = Math.Max(0, _mainPartsIndex);

            // カレントの部品
            var mainParts = showingPartsList.ElementAt(_mainPartsIndex);
            var mainImgData = ImageCache.GetInstance().GetImage(mainParts.ImgPathMain);
            if (mainImgData != null) {
                var rotate = mainParts.RotateDegrees;
                // At 90 or 270 degrees the image is drawn sideways, so width and height are
                // swapped before computing the fill scale; a 640 × 480 image at 90 degrees is
                // fitted as 480 × 640.
                var sideBySide = ((rotate % 180) == 0);
                var x = (sideBySide == true) ? mainImgData.Width : mainImgData.Height; // 回転を考慮
                var y = (sideBySide == true) ? mainImgData.Height : mainImgData.Width; // 回転を考慮
                var scale = SoltaRen.Utils.Util.GetFillScale(x, y, _canvasWidth, _mainAreaHeight);
                Drawer.DrawImage(canvas, mainImgData, 512, _mainAreaCenterHorizontal, _mainAreaCenterVertical, scale, scale, rotate);
            }else {
                // A missing image starts an async load, and this frame shows no main image;
                // LoadImage redraws once all pending loads finish.
                LoadImage(mainParts.ImgPathMain, true);
            }

            // 左右に切り替えるシェブロン
            if (_mainPartsIndex != 0) {
                var chevronX = _chevronMargin;
                var chevronY = _chevronCenterVertical;
                Drawer.DrawImage(canvas, _bmpChevronLeft, 256, chevronX, chevronY, _chevronWidth, _chevronHeight);
            }

            if (_mainPartsIndex != (_showingItemCount - 1)) {
                var chevronX = (width - _chevronMargin);
                var chevronY = _chevronCenterVertical;
                Drawer.DrawImage(canvas, _bmpChevronRight, 256, chevronX, chevronY, _chevronWidth, _chevronHeight);
            }

            // カレントの品名の背景
            Pnt.Color = TextAreaBgColor;
            canvas.DrawRect(TextAreaRect, Pnt);

            // 部品名
            Pnt.Color = TextColor;
            string classCode = mainParts.ClassCode;
            string displayClassName = ClassCodeManager.GetInstance().ClassCodeToDisplayClassName(classCode);

            Drawer.DrawText(canvas, displayClassName, 16, _textLeft, _partsNameCenterVertical, _partsNameTextSize, TextColor);

            //  コメント（最大26文字）
            string description = mainParts.Comment;
            Drawer.DrawText(canvas, description, 16, _textLeft, _commentCenterVertical, _commentTextSize, TextColor, MaxCommentLength);

            // 下部のリスト
            Pnt.Color = ListAreaBgColor;
            canvas.DrawRect(ListAreaRect, Pnt);

            Java.Lang.StringBuilder sb = new Java.Lang.StringBuilder();
            // Offsets are fractions of the cell size; with 150-pixel cells, the badge starts 82
            // pixels into the cell and 37 pixels above the bottom edge, and the label is drawn 116
            // pixels in and 18 above the bottom.
            var selectCellOffsetX = (int)(_listCellSize * 0.55f);
            var selectCellOffsetY = _canvasHeight - (int)(_listCellSize * 0.25f);
            var textOffsetX = (int)(_listCellSize * 0.775f);
            var textCenterVertical = _canvasHeight - (int)(_listCellSize * 0.125f);
            var length= _showingItemCount;
            for (int i = 0; i < length; i++) {
                // Cells sit at multiples of the cell size, shifted left by the current scroll;
                // every visible item is drawn, including cells that lie off screen.
                var cellOffsetX = (i * _listCellSize) - _currentScrollX;
                var cellOffsetY = _listAreaTop;

                var parts = showingPartsList[i];
                var thumbImgData = ImageCache.GetInstance().GetImage(parts.ImgPathThumbnail);
                // A missing thumbnail starts a load and skips the whole cell, including its frame
                // and index label, until a later redraw.
                if (thumbImgData == null) {
                    LoadImage(parts.ImgPathThumbnail, false);
                    continue;
                }

                var rotate = parts.RotateDegrees;
                Drawer.DrawImage(canvas, thumbImgData, 785, cellOffsetX, cellOffsetY, _listCellSize, _listCellSize, rotate);

                // The selected cell gets a stroke frame inset by half the stroke width, so the
                // line stays inside the cell, then a filled badge in the same frame color; other
                // cells get a translucent black badge reaching the bottom edge.
                if (i == _mainPartsIndex) {
                    Pnt.Color = FrameColor;
                    Pnt.SetStyle(Paint.Style.Stroke);
                    Pnt.StrokeWidth = _strokeWidth;

                    FrameRect.Left = cellOffsetX + _halfStrokeWidth;
                    FrameRect.Top = cellOffsetY + _halfStrokeWidth;
                    FrameRect.Right = (cellOffsetX + _listCellSize) - _halfStrokeWidth;
                    FrameRect.Bottom = (cellOffsetY + _listCellSize) - _halfStrokeWidth;
                    canvas.DrawRect(FrameRect, Pnt);

                    Pnt.SetStyle(Paint.Style.Fill);

                    FrameRect.Left = cellOffsetX + selectCellOffsetX;
                    FrameRect.Top = selectCellOffsetY;
                    FrameRect.Right = (cellOffsetX + _listCellSize)  - _strokeWidth;
                    FrameRect.Bottom = (cellOffsetY + _listCellSize) - _strokeWidth;
                    canvas.DrawRect(FrameRect, Pnt);
                } else {
                    Pnt.Color = new Color(0,0,0,128);
                    Pnt.SetStyle(Paint.Style.Fill);

                    FrameRect.Left = cellOffsetX + selectCellOffsetX;
                    FrameRect.Top = selectCellOffsetY;
                    FrameRect.Right = (cellOffsetX + _listCellSize);
                    FrameRect.Bottom = _canvasHeight;
                    canvas.DrawRect(FrameRect, Pnt);

                }
                
                // The builder is reused across cells; each label reads like 3/8, the one-based
                // position over the visible count.
                sb.SetLength(0);
                sb.Append(i + 1);
                sb.Append("/");
                sb.Append(length);
                Drawer.DrawText(canvas, sb.ToString(), 0, (cellOffsetX + textOffsetX), textCenterVertical, _indexTextSize, TextColor);
            }
        }

        /// <summary>
        /// The main area is the height above a strip one fifth of the width tall; its image center
        /// is raised by 0.14 of the width, the height of the text band. For 750 × 1334 this gives a
        /// main height of 1184 and a center of 375, 487.
        /// </summary>
        private static void InitParamsMainPartsArea(int width, int height)
        {
            // カレントの品名の背景(下部は下に食い込む)
            int listAreaHeight = Math.Round(width * 0.2f);
            _mainAreaHeight = height - listAreaHeight;
            _mainAreaCenterVertical = Math.Round(_mainAreaHeight * 0.5f - width * 0.14f);
            _mainAreaCenterHorizontal = Math.Round(width * 0.5f);

            // 左右のシェブロン
            _chevronCenterVertical = (int)(width * 256f / BaseWidthOfDesignComp);
            _chevronMargin = (int)(width * 52f / BaseWidthOfDesignComp);
            _chevronWidth = (int)(width * 40f / BaseWidthOfDesignComp);
            _chevronHeight = (int)(width * 60f / BaseWidthOfDesignComp);
        }

        /// <summary>
        /// Cells are square and one fifth of the view width, so about five fit across; the stroke
        /// is 10 design pixels, which is 10 at width 750 and 5 as its half.
        /// </summary>
        private static void InitParamsListArea(int width, int height)
        {
            // 下部のリスト
            _listCellSize = Math.Round(width * 0.2f);
            _strokeWidth = (int)(width * 10f / BaseWidthOfDesignComp);
            _halfStrokeWidth = (int)(_strokeWidth * 0.5f);

            // The strip takes the bottom cell-height of the view across its full width.
            _listAreaTop = height - _listCellSize;
            var listAreaW = width;
            var listAreaH = height;

            ListAreaRect.Left = 0;
            ListAreaRect.Top = _listAreaTop;
            ListAreaRect.Right = listAreaW;
            ListAreaRect.Bottom = listAreaH;

        }

        /// <summary>
        /// Repeats the strip-height computation from InitParamsMainPartsArea, so the text band ends
        /// exactly where the thumbnail strip starts.
        /// </summary>
        private static void InitParamsTextArea(int width, int height)
        {
            // カレントの品名の背景(下部は下に食い込む)
            int listAreaHeight = Math.Round(width * 0.2f);
            var mainAreaHeight = height - listAreaHeight;

            // The band is 0.14 of the width tall, with the name and comment centered 0.05 and 0.10
            // of the width below its top; for a 750 × 1334 view, the band spans 1079 to 1184, the
            // name sits at 1117, the comment at 1154 and the left margin at 15.
            _textAreaTop = (mainAreaHeight - Math.Round(width * 0.14f));
            TextAreaRect.Left = 0;
            TextAreaRect.Top = _textAreaTop;
            TextAreaRect.Right = width;
            TextAreaRect.Bottom = mainAreaHeight;

            // 部品名
            _textLeft = Math.Round(width * 0.02f);
            _partsNameCenterVertical = _textAreaTop + Math.Round(width * 0.05f);
            _commentCenterVertical = _textAreaTop + Math.Round(width * 0.10f);

            // Text sizes scale from design sizes of 34, 22 and 24; the index label uses
            // CommentSize.
            _partsNameTextSize = (int)(width * 34f / BaseWidthOfDesignComp);
            _commentTextSize = (int)(width * 22f / BaseWidthOfDesignComp);
            _indexTextSize = (int)(width * CommentSize / BaseWidthOfDesignComp);
        }

        /// <summary>
        /// タッチイベント
        /// </summary>
        /// <param name="e">モーションイベント</param>
        /// <returns>処理したらtrue</returns>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Until OnDraw has found visible items, touches are not consumed and the detector is
            // not fed.
            if (_showingItemCount == 0) {
                return false;
            }

            // The detector sees every event first and invokes the gesture callbacks; its result is
            // combined with the base handling below.
            var ret = _gesture.OnTouchEvent(e);

            var action = e.Action;
            // Ending a touch always clears the renderer's scrolling state, even when no scroll
            // callback ran.
            if ((MotionEventActions.Up == action) || (MotionEventActions.Cancel == action)) {
                _renderer.UpdatePartsScrollingState(false);

                _touchDownX = 0.0f;
                _touchDownY = 0.0f;
            }

            return (ret || base.OnTouchEvent(e));
        }

        /// <summary>
        /// カレント部品の左チェブロンがクリックされたかを判定
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>X座標とY座標がクリックされたシェブロン内ならtrue</returns>
        private static bool IsLeftChevronClicked(float x, float y)
        {
            // The hit box spans twice the chevron size in each direction around its anchor; for a
            // 750 view, it covers x 12 to 92 and y 196 to 316.
            var minY = _chevronCenterVertical - _chevronHeight;
            var maxY = _chevronCenterVertical + _chevronHeight;
            if (y < minY || maxY < y) {
                return false;
            }

            var minX = _chevronMargin - _chevronWidth;
            var maxX = _chevronMargin + _chevronWidth;
            return minX <= x && x <= maxX;
        }

        /// <summary>
        /// カレント部品の右チェブロンがクリックされたかを判定
        /// </summary>
        /// <param name="x">X座標</param>
        /// <param name="y">Y座標</param>
        /// <returns>X座標とY座標がクリックされたシェブロン内ならtrue</returns>
        private static bool IsRightChevronClicked(float x, float y)
        {
            var minY = _chevronCenterVertical - _chevronHeight;
            var maxY = _chevronCenterVertical + _chevronHeight;
            if (y < minY || maxY < y) {
                return false;
            }

            // Mirrors the left test around the right edge; for a 750 view, x spans 658 to 738.
            var minX = _canvasWidth - _chevronMargin - _chevronWidth;
            var maxX = _canvasWidth - _chevronMargin + _chevronWidth;
            return minX <= x && x <= maxX;
        }

        /// <summary>
        /// Maps a touch x to the visible index whose cell contains it after scrolling. Both cell
        /// edges count, so a touch on a boundary goes to the left cell; for example, scroll 100 and
        /// x 500 give index 3, whose cell spans 350 to 500. When no cell matches, 0 is returned.
        /// </summary>
        private int GetTouchIndexOfList(int touchx)
        {
            var itemCount = _showingItemCount;
            var listCellWidth = _listCellSize;
            var scrolled = _currentScrollX;

            for (int i = 0; i < itemCount; ++i) {
                var x = ((listCellWidth * i) - scrolled);
                if ((touchx >= x) && (((x + listCellWidth) >= touchx))) {
                    return i;
                }
            }
            return 0;
        }

        /// <summary>
        /// 画像ファイルをメインスレッドで読み込み
        /// </summary>
        /// <param name="path">ファイルパス</param>
        /// <param name="isResizing">リサイズするか</param>
        private async void LoadImage(string path, bool isResizing = true) {
            // The shared counter rises before the await and falls after it, never below zero, so
            // Invalidate runs only when the last outstanding load of any instance finishes, giving
            // one redraw per batch.
            _loadingImageCnt++;
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing, 640);
            if (_loadingImageCnt > 0) {
                _loadingImageCnt--;
            }

            if (_loadingImageCnt != 0) {
                return;
            }

            // No redraw is requested if the view was disposed while the load was pending.
            if (!_disposing) {
                Invalidate();
            }
        }

        /// <summary>
        /// 大きい部品がクリックされた時に呼ばれる
        /// </summary>
        private void OnMainItemClicked()
        {
            // Reports the filtered index, not the collection index, to the renderer.
            var index = _mainPartsIndex;
            var result = new DisplaySelectPartsListView.ClickResult(DisplaySelectPartsListView.CommandType.MainItemClick, index);
            _renderer.OnItemClicked(result);
        }

        /// <summary>
        /// カレントのアイテムが変わった時に呼ばれる
        /// </summary>
        private void OnMainItemChanged()
        {
            var index = _mainPartsIndex;
            // The index is applied to the same non-deleted filter that OnDraw uses, so both agree
            // on which part is at each position.
            var current = ObservablePartsList.Where(x => !x.IsDeleted).ToArray()[index];
            // Subscribes this view to the new part before telling the renderer, then reports
            // whether that part has a comment, so the renderer state matches the new selection.
            SetCurrentParts(current);
            _renderer.SetCurrentParts(current);

            var commentInputed = !string.IsNullOrEmpty(current.Comment);
            _renderer.SetCommentInputed(commentInputed);
        }

        /// <summary>
        /// タッチが行われた時（ダウン）に呼ばれる
        /// </summary>
        /// <param name="e">モーションイベント</param>
        /// <returns>処理したらtrue</returns>
        public bool OnDown(MotionEvent e)
        {
            // Returning true for every down keeps the view receiving the rest of the gesture. Only
            // touches below the strip top record a start point and mark the list as scrolling;
            // touches on the main area or exactly at the strip top do not.
            _scrollDirectionFixed = false;
            if (e.GetY() <= _listAreaTop) {
                return true;
            }

            _touchDownX = e.GetX();
            _touchDownY = e.GetY();

            _renderer.UpdatePartsScrollingState(true);
            return true;
        }

        /// <summary>
        /// フリックした時に呼ばれる
        /// </summary>
        /// <param name="e1">モーションイベント１</param>
        /// <param name="e2">モーションイベント２</param>
        /// <param name="velocityX">X方向速度</param>
        /// <param name="velocityY">y方向速度</param>
        /// <returns>処理したらtrue</returns>
        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // Only flings starting at or above the text band top change the item; flings starting
            // in the band or strip are consumed without effect.
            var y1 = e1.GetY();

            // 下部リストの上までしかめくれるようにしない
            if (_textAreaTop < y1) {
                return true;
            }

            // A leftward fling, with negative velocity, advances to the next item, and any other
            // fling goes back; at either end nothing changes. The return value is false even after
            // a change.
            if (0.0f > velocityX) {
                if (_mainPartsIndex == (_showingItemCount - 1)) {
                    return false;
                }
                _mainPartsIndex++;
            } else {
                if (_mainPartsIndex == 0) {
                    return false;
                }
                _mainPartsIndex--;
            }

            OnMainItemChanged();
            return false;
        }

        /// <summary>
        /// ロングプレスの時に呼ばれる
        /// </summary>
        /// <param name="e">モーションイベント</param>
        public void OnLongPress(MotionEvent e)
        {
        }

        // タッチした状態でsrcから指をはなさずに移動させたとき
        /// <summary>
        /// スクロールしている時に呼ばれる
        /// </summary>
        /// <param name="e1">モーションイベント１</param>
        /// <param name="e2">モーションイベント２</param>
        /// <param name="distanceX">X方向の距離</param>
        /// <param name="distanceY">Y方向の距離</param>
        /// <returns>処理したらtrue</returns>
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Drags that began on the main area are consumed here without scrolling the strip.
            if (e1.GetY() <= _listAreaTop) {
                return true;
            }

            var x2 = e2.GetX();
            var y2 = e2.GetY();
            var xDis = Math.Abs(x2 - _touchDownX);
            var yDis = Math.Abs(y2 - _touchDownY);

            var withinBoundaryX = (xDis > ScrollBoundary);
            var withinBoundaryY = (yDis > ScrollBoundary);
            // Direction is judged once, at the first move beyond 5 pixels: a ratio below 2 means
            // the drag is not mainly horizontal, and the renderer's scrolling state is cleared, as
            // with 6 × 4, which gives 1.5. A zero vertical distance makes the float ratio
            // infinite, so that drag counts as horizontal. The strip still scrolls afterwards.
            if ((withinBoundaryX || withinBoundaryY) && (_scrollDirectionFixed == false)) {
                if((xDis / yDis) < 2) {
                    _renderer.UpdatePartsScrollingState(false);
                }
                _scrollDirectionFixed = true;
            }

            // When all cells fit, the strip stays put and the event is not consumed.
            if (0 > _maxScrollWidth) {
                return false;
            }
            // GestureDetector reports distanceX as the previous x minus the current x, so dragging
            // left adds to the offset and reveals later cells; the result is then clamped to 0 ..
            // _maxScrollWidth.
            _currentScrollX += (int)distanceX;
            if (0 > _currentScrollX) {
                _currentScrollX = 0;
            }

            if (_maxScrollWidth < _currentScrollX) {
                _currentScrollX = _maxScrollWidth;
            }

            Invalidate();
            return true;
        }

        /// <summary>
        /// アイテムを押した時に呼ばれる
        /// （軽く押したら呼ばれる。スクロール中は呼ばれない）
        /// </summary>
        /// <param name="e">モーションイベント</param>
        public void OnShowPress(MotionEvent e)
        {
        }

        /// <summary>
        ///  指が単に離れる操作が行われたときに呼ばれる
        ///  （すばやいフリック操作とは異なる）
        /// </summary>
        /// <param name="e">モーションイベント</param>
        /// <returns></returns>
        public bool OnSingleTapUp(MotionEvent e)
        {
            // Order matters: chevrons are tested first, then the main area, then the strip. A
            // chevron tap on the first or last item fails its index test and falls through to the
            // main-item click, since the chevrons lie above the strip.
            _renderer.UpdatePartsScrollingState(false);

            var x = e.GetX();
            var y = e.GetY();

            // 左側の部品を選択する
            var isLeftClicked = IsLeftChevronClicked(x, y);
            var isValidLeft = (_mainPartsIndex != 0);
            if (isLeftClicked && isValidLeft) {
                _mainPartsIndex--;
                OnMainItemChanged();
                return false;
            }

            // 右側の部品を選択
            var isRightClicked = IsRightChevronClicked(x, y);
            var isValidRight = (_mainPartsIndex != (_showingItemCount - 1));
            if (isRightClicked && isValidRight) {
                _mainPartsIndex++;
                OnMainItemChanged();
                return false;
            }

            // 選択中の部品をクリックしたら編集画面に行く
            if (y <= _listAreaTop) {
                OnMainItemClicked();
                return false;
            }

            var touchIndex = GetTouchIndexOfList((int)x);
            // Checks the index taken from the strip before it is used as the new selection.
            if (_showingItemCount <= touchIndex) {
                return true;
            }

            _mainPartsIndex = touchIndex;
            OnMainItemChanged();

            return false;
        }
    }
}
