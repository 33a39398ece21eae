/*
 * Draws one non-deleted Parts image, scaled to fill the view and rotated by its RotateDegrees, and
 * lets the user move between parts with flings, chevron taps and taps. SetItemsSource subscribes
 * to the collection and SetCurrentParts subscribes to the selected part, and both handlers call
 * Invalidate so that OnDraw redraws from the current list. Layout metrics and bitmaps live in
 * static fields shared by every instance, and OnDraw recomputes them whenever the view size
 * differs from the last one seen. Gesture callbacks change _mainPartsIndex and then call
 * OnMainItemChanged, which moves the subscription and reports the new part to the renderer.
 * Initialize creates the GestureDetector that OnTouchEvent uses, so it has to run before touch
 * input arrives.
 */
using System;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.OS;
using Android.Runtime;
using Android.Util;
using Android.Views;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Controls.Cell;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using Debug = System.Diagnostics.Debug;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeDisplayPartsView : View, GestureDetector.IOnGestureListener
    {
        /// <summary>
        /// Gates every Debug.WriteLine call in this view.
        /// </summary>
        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        #region Color
        private static readonly Color TextColor = Color.Rgb(255, 255, 255);
        private static readonly Color FrameColor = Color.Argb(168, 255, 0, 0);
        private static readonly Color ListAreaBgColor = Color.Rgb(45, 45, 45);
        private static readonly Color TextAreaBgColor = Color.Argb(128, 0, 0, 0);
        #endregion
        /// <summary>
        /// Chevron metrics are scaled by view width / 750, so a 1500-pixel-wide view doubles each
        /// design value.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750.0f;
        private const float CommentSize = 24.0f;
        private const int MaxCommentLength = 26;
        /// <summary>
        /// Movement in pixels, on either axis, that OnScroll must exceed from the touch-down point
        /// before it fixes the scroll direction.
        /// </summary>
        private const float ScrollBoundary = 5;
        
        #region Paint, Rect
        /// <summary>
        /// A single Paint shared by all instances; OnDraw sets its style before use.
        /// </summary>
        private static readonly Paint Pnt = new Paint();
        private static readonly Rect TextAreaRect = new Rect();
        private static readonly Rect ListAreaRect = new Rect();
        private static readonly Rect FrameRect = new Rect();
        #endregion

        #region Bitmap
        /// <summary>画像-左シェブロン</summary>
        private static Bitmap _bmpChevronLeft;
        /// <summary>画像-右シェブロン</summary>
        private static Bitmap _bmpChevronRight;
        #endregion

        #region Canvas
        /// <summary>Canvasの幅</summary>
        private static int _canvasWidth;
        /// <summary>Canvasの高さ</summary>
        private static int _canvasHeight;
        #endregion
        
        /// <summary>ジェスチャー検出</summary>
        private GestureDetector _gesture;
        
        #region 高さ情報
        /// <summary>コメントを描画するエリアの上端</summary>
        private static int _textAreaTop;
        /// <summary>メインエリアの高さ</summary>
        private static int _mainAreaHeight;
        /// <summary>メインエリアのX方向中央</summary>
        private static int _mainAreaCenterHorizontal;
        /// <summary>メインエリアのY方向中央</summary>
        private static int _mainAreaCenterVertical;
        /// <summary>リスト画像の大きさ</summary>
        private static int _listCellSize;
        /// <summary>リストのエリアの上端</summary>
        private static int _listAreaTop;
        /// <summary>左右シェブロンのY方向中央</summary>
        private static int _chevronCenterVertical;
        /// <summary>左右シェブロンの左右からのマージン</summary>
        private static int _chevronMargin;
        /// <summary>左右シェブロンの横幅の半分</summary>
        private static int _chevronWidth;
        /// <summary>左右シェブロンの高さの半分</summary>
        private static int _chevronHeight;
        #endregion
        
        /// <summary>メインに配置している画像番号</summary>
        private int _mainPartsIndex;

        /// <summary>
        /// Static count of LoadImage calls still awaiting, across all instances; a redraw happens
        /// only when it falls back to zero.
        /// </summary>
        private static int _loadingImageCnt;

        /// <summary>スクロール上限</summary>
        private int _maxScrollWidth;

        /// <summary>現在のスクロール位置</summary>
        private int _currentScrollX;

        /// <summary>スクロールタイプ判定用の初期X</summary>
        private float _touchDownX;

        /// <summary>スクロールタイプ判定用の初期Y</summary>
        private float _touchDownY;

        /// <summary>スクロール方向を固定している場合、TRUE</summary>
        private bool _scrollDirectionFixed;

        /// <summary>
        /// Set from Dispose so that async continuations can stop before touching a disposed view.
        /// </summary>
        private bool _disposing;
        
        private NativeDisplayPartsViewRenderer _renderer;

        #region ItemSource
        /// <summary>バインドするリスト</summary>
        private ObservableCollection<Parts> ObservablePartsList { get; set; }

        /// <summary>現在表示している部品</summary>
        private Parts CurrentParts { get; set; }

        /// <summary>表示しているアイテムの枚数</summary>
        private int _showingItemCount;
        #endregion
        
        /// <summary>
        /// The chevron bitmaps are static, so only the first construction decodes them and later
        /// instances return early.
        /// </summary>
        public NativeDisplayPartsView(Context context, NativeDisplayPartsViewRenderer renderer) : base(context)
        {
            _renderer = renderer;

            if (_bmpChevronLeft != null && _bmpChevronRight != null)
            {
                return;
            }

            string pkgName = MainApplication.GetApplicationContext().PackageName;
            Resources resources = MainApplication.GetApplicationContext().Resources;
            if (_bmpChevronLeft == null)
            {
                // The drawable is looked up by name at run time through the application's package.
                int resId = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_left", "drawable", pkgName);
                _bmpChevronLeft = BitmapFactory.DecodeResource(resources, resId);
            }

            if (_bmpChevronRight == null)
            {
                int resId = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_right", "drawable", pkgName);
                _bmpChevronRight = BitmapFactory.DecodeResource(resources, resId);
            }
        }
        
        /// <summary>
        /// Resets the main index and registers this view as the listener of a new detector, with
        /// long press enabled.
        /// </summary>
        public void Initialize()
        {
            _mainPartsIndex = 0;
            
            _gesture = new GestureDetector(Context, this);
            _gesture.IsLongpressEnabled = true;
            
            LongClickable = true;
        }

        /// <summary>
        /// Managed cleanup runs only when disposing is true; detaching the handlers stops the
        /// collection and the current part from reaching this view through their events.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _disposing = disposing;

            if (!disposing)
            {
                return;
            }

            if (CurrentParts != null)
            {
                CurrentParts.PropertyChanged -= OnPropertyChanged;
            }
            CurrentParts = null;
            
            if (ObservablePartsList != null)
            {
                ObservablePartsList.CollectionChanged -= OnCollectionChanged;
            }
            ObservablePartsList = null;

            _renderer = null;
            
            _gesture?.Dispose();
            _gesture = null;
        }

        /// <summary>
        /// The subscription swap runs on a worker thread; after the await the view may already be
        /// disposed, so that is checked before the renderer is called. A null list is ignored.
        /// </summary>
        public async void SetItemsSource(ObservableCollection<Parts> list)
        {
            if (list == null)
            {
                return;
            }

            if (IsDebugLog)
            {
                Debug.WriteLine($"DisplayPartsView SetItemsSource");
            }

            await Task.Run(() => {
                if (ObservablePartsList != null)
                {
                    ObservablePartsList.CollectionChanged -= OnCollectionChanged;
                }

                ObservablePartsList = list;
                ObservablePartsList.CollectionChanged += OnCollectionChanged;
            });

            // Undoes the subscription just added, so a view disposed during the await stays
            // detached from the list.
            if (_disposing)
            {
                list.CollectionChanged -= OnCollectionChanged;
                ObservablePartsList = null;
                return;
            }

            // Null when the list is empty or every part is deleted; it is passed on to the
            // renderer as is.
            Parts firstNotDeletedParts = list.FirstOrDefault(x => !x.IsDeleted);
            _renderer.SetCurrentParts(firstNotDeletedParts);
        }

        /// <summary>
        /// Any change to the list only invalidates; OnDraw filters deleted parts again and clamps
        /// the index.
        /// </summary>
        private void OnCollectionChanged(object sender, System.Collections.Specialized.NotifyCollectionChangedEventArgs e)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("DisplayPartsView OnCollectionChanged");
            }

            Invalidate();
        }

        /// <summary>
        /// Moves the PropertyChanged subscription from the old part to the new one, so only one
        /// part drives redraws at a time; passing null clears it.
        /// </summary>
        public void SetCurrentParts(Parts parts)
        {
            if (CurrentParts != null)
            {
                CurrentParts.PropertyChanged -= OnPropertyChanged;
            }
            CurrentParts = parts;

            if (CurrentParts != null)
            {
                CurrentParts.PropertyChanged += OnPropertyChanged;
            }
        }

        /// <summary>
        /// Redraws and reports to the renderer whether the current part has a non-empty comment.
        /// </summary>
        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("DisplayPartsView OnPropertyChanged");
            }

            Invalidate();
            
            bool commentInputed = !string.IsNullOrEmpty(CurrentParts.Comment);
            _renderer.SetCommentInputed(commentInputed);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);
            int canvasWidth = Width;
            int canvasHeight = Height;

            // Because the metrics are static, a different-sized instance drawing triggers a
            // recompute for all of them.
            if (_canvasWidth != canvasWidth || _canvasHeight != canvasHeight)
            {
                _canvasWidth = canvasWidth;
                _canvasHeight = canvasHeight;

                InitParamsMainPartsArea(canvasWidth, canvasHeight);
            }

            canvas.DrawColor(Color.DarkGray);

            if (ObservablePartsList == null)
            {
                return;
            }

            Pnt.SetStyle(Paint.Style.Fill);
            // Indices such as _mainPartsIndex refer to this filtered array, not to the original
            // collection.
            Parts[] showingItems = ObservablePartsList.Where(x => !x.IsDeleted).ToArray();
            _showingItemCount = showingItems.Length;

            if (_showingItemCount == 0)
            {
                return;
            }

            // For example, 10 cells of 100 pixels in a 720-pixel view give 280; a negative result
            // means every cell fits, and OnScroll then does not scroll.
            _maxScrollWidth = _showingItemCount * _listCellSize - _canvasWidth;
            
            // Clamps the index to 0..count-1; after deletions leave 3 parts, an index of 5 becomes
            // 2.
            _mainPartsIndex = Math.Min(_mainPartsIndex, _showingItemCount - 1);
            _mainPartsIndex = Math.Max(0, _mainPartsIndex);
            var mainParts = showingItems.ElementAt(_mainPartsIndex);

            // A null result means the image has not been decoded into the cache yet.
            var bmp = ImageCache.GetInstance().GetImage(mainParts.ImgPathMain);

            if (bmp != null)
            {
                int deg = mainParts.RotateDegrees;
                // At 90 or 270 degrees width and height swap, so a 400x300 image rotated 90
                // degrees is fitted as 300x400.
                bool isHorizontal = deg % 180 == 0;
                int targetWidth = isHorizontal ? bmp.Width : bmp.Height;
                int targetHeight = isHorizontal ? bmp.Height : bmp.Width;
                float scale = SoltaRen.Utils.Util.GetFillScale(targetWidth, targetHeight, _canvasWidth, _mainAreaHeight);

                Drawer.DrawImage(canvas, bmp, 512, _mainAreaCenterHorizontal, _mainAreaCenterVertical, scale, scale, deg);
            }
            else
            {
                // This pass shows only the background; LoadImage invalidates again once decoding
                // finishes.
                LoadImage(mainParts.ImgPathMain);
            }
        }

        /// <summary>
        /// The main area takes the full height; chevron positions and sizes scale with width alone.
        /// </summary>
        private static void InitParamsMainPartsArea(int width, int height)
        {
            _mainAreaHeight = height;
            _mainAreaCenterVertical = (int)Math.Round(_mainAreaHeight * 0.5f);
            _mainAreaCenterHorizontal = (int)Math.Round(width * 0.5f);

            // With width 1080 the values truncate to center 368, margin 74, half-width 57 and
            // half-height 86.
            _chevronCenterVertical = (int)(width * 256.0f / BaseWidthOfDesignComp);
            _chevronMargin = (int)(width * 52.0f / BaseWidthOfDesignComp);
            _chevronWidth = (int)(width * 40.0f / BaseWidthOfDesignComp);
            _chevronHeight = (int)(width * 60.0f / BaseWidthOfDesignComp);
        }

        /// <summary>
        /// With no visible parts the event is not consumed; otherwise it goes to the gesture
        /// detector, and up or cancel clears the scrolling state and the recorded down point.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            // Partsが登録されていない
            if (_showingItemCount == 0)
            {
                return false;
            }

            bool ret = _gesture.OnTouchEvent(e);

            if (IsDebugLog)
            {
                Debug.WriteLine($"DisplayPartsView OnTouchEvent {e.Action}");
            }

            bool isUpOrCancel = e.Action == MotionEventActions.Up || e.Action == MotionEventActions.Cancel;

            if (isUpOrCancel)
            {
                _renderer.UpdatePartsScrollingState(false);
                _touchDownX = 0;
                _touchDownY = 0;
            }

            // Consumed if either the detector or the base View handled it.
            return ret || base.OnTouchEvent(e);
        }

        /// <summary>
        /// 左シェブロンクリックを判定します
        /// </summary>
        private static bool IsLeftChevronClicked(float x, float y)
        {
            // The hit box is centered at (_chevronMargin, _chevronCenterVertical) and spans the
            // half-sizes either way, edges included; at width 1080 that is x 17..131 and y
            // 282..454.
            float top = _chevronCenterVertical - _chevronHeight;
            float btm = _chevronCenterVertical + _chevronHeight;

            if (y < top || btm < y)
            {
                return false;
            }

            float left = _chevronMargin - _chevronWidth;
            float right = _chevronMargin + _chevronWidth;

            return left <= x && x <= right;
        }

        /// <summary>
        /// 右シェブロンクリックを判定します
        /// </summary>
        private static bool IsRightChevronClicked(float x, float y)
        {
            float top = _chevronCenterVertical -_chevronHeight;
            float btm = _chevronCenterVertical + _chevronHeight;

            if (y < top || btm < y)
            {
                return false;
            }

            // Mirrored from the right edge; at width 1080 the box spans x 949..1063.
            float left = _canvasWidth - _chevronMargin - _chevronWidth;
            float right = _canvasWidth - _chevronMargin + _chevronWidth;

            return left <= x && x <= right;
        }

        /// <summary>
        /// リストビューの何要素目をタッチしたか計算して返します
        /// </summary>
        private int GetTouchIndexOfList(int touchx)
        {
            // Scans cells offset by the scroll position, edges included, so a touch on a shared
            // edge picks the lower index. With 100-pixel cells, scroll 50 and touch 120, cell 1
            // (50..150) matches. Falls back to 0 when nothing matches.
            int imgCount = _showingItemCount;
            int imgSize = _listCellSize;
            int scrollx = _currentScrollX;

            for (int i = 0; i < imgCount; i++)
            {
                int l = imgSize * i - scrollx;
                if (touchx >= l && l + imgSize >= touchx)
                {
                    return i;
                }
            }
            return 0;
        }

        private async void LoadImage(string path, bool isResizing = true)
        {
            // Shared counter, so with several loads in flight only the last one to finish triggers
            // a redraw.
            _loadingImageCnt++;
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing, 640);
            _loadingImageCnt--;
            if (_loadingImageCnt != 0)
            {
                return;
            }
            if (_disposing)
            {
                return;
            }
            Invalidate();
        }

        /// <summary>
        /// Passes the index within the non-deleted parts, not within the full collection.
        /// </summary>
        private void OnMainItemClicked()
        {
            int mainIndex = _mainPartsIndex;
            DisplayPartsView.ClickResult clickResult = new DisplayPartsView.ClickResult(DisplayPartsView.CommandType.MainItemClick, mainIndex);
            
            _renderer.OnItemClicked(clickResult);
        }

        private void OnMainItemChanged()
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("DisplayPartsView OnMainItemChanged");
            }

            int partsIndex = _mainPartsIndex;
            // Re-filters so the index matches what OnDraw showed; callers change the index only
            // inside 0..count-1 before calling.
            Parts mainParts = ObservablePartsList.Where(x => !x.IsDeleted).ToArray()[partsIndex];
            SetCurrentParts(mainParts);

            _renderer.SetCurrentParts(mainParts);
            bool commentInputed = !string.IsNullOrEmpty(mainParts.Comment);
            _renderer.SetCommentInputed(commentInputed);
        }

        public bool OnDown(MotionEvent e)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine($"DisplayPartsView OnDown {e.GetX()}, {e.GetY()}");
            }

            // The direction lock is reset at the start of each gesture.
            _scrollDirectionFixed = false;

            if (e.GetY() <= _listAreaTop)
            {
                return true;
            }

            _touchDownX = e.GetX();
            _touchDownY = e.GetY();

            _renderer.UpdatePartsScrollingState(true);

            // Returning true from OnDown is what keeps GestureDetector delivering the scroll,
            // fling and tap callbacks for this gesture.
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine($"DisplayPartsView OnFling e1:{e1.GetX()}, {e1.GetY()} e2:{e2.GetX()}, {e2.GetY()} : vx:{velocityX} vy:{velocityY}");
            }

            float startY = e1.GetY();

            // Flings that start below a positive _textAreaTop are consumed without changing the
            // part.
            if (0 < _textAreaTop && _textAreaTop < startY)
            {
                // コメント欄内のフリック
                return true;
            }

            // パーツ（画像）部分のフリック
            if (velocityX < 0)
            {
                // 左へのフリック
                if (_mainPartsIndex == _showingItemCount - 1)
                {
                    return false;
                }
                _mainPartsIndex++;
            }
            else
            {
                // 右へのフリック
                if (_mainPartsIndex == 0)
                {
                    return false;
                }
                _mainPartsIndex--;
            }

            OnMainItemChanged();
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("DisplayPartsView OnLongPress");
            }
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine($"DisplayPartsView OnScroll e1:{e1.GetX()}, {e1.GetY()} e2:{e2.GetX()}, {e2.GetY()} : d:{distanceX} {distanceY}");
            }

            if (e1.GetY() <= _listAreaTop)
            {
                return true;
            }

            float x2 = e2.GetX();
            float y2 = e2.GetY();

            float deltaX = Math.Abs(x2 - _touchDownX);
            float deltaY = Math.Abs(y2 - _touchDownY);
            
            bool overThreshX = ScrollBoundary < deltaX;
            bool overThreshY = ScrollBoundary < deltaY;

            // The direction is decided once per gesture. Unless horizontal motion is at least
            // twice the vertical, the renderer is told scrolling stopped; dx 6 and dy 4 give 1.5,
            // so it is. A dy of 0 gives infinity and counts as horizontal.
            if ((overThreshX || overThreshY) && !_scrollDirectionFixed)
            {
                if (deltaX / deltaY < 2)
                {
                    _renderer.UpdatePartsScrollingState(false);
                }

                _scrollDirectionFixed = true;
            }

            if (_maxScrollWidth < 0)
            {
                return false;
            }

            // distanceX is positive when the finger moves left, so the offset grows and is then
            // clamped to 0.._maxScrollWidth.
            _currentScrollX += (int)distanceX;

            if (_currentScrollX < 0)
            {
                _currentScrollX = 0;
            }

            if (_maxScrollWidth < _currentScrollX)
            {
                _currentScrollX = _maxScrollWidth;
            }

            Invalidate();
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("DisplayPartsView OnShowPress");
            }
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("DisplayPartsView OnSingleTapUp");
            }

            // Any tap ends the scrolling state before the hit tests, which are checked in order:
            // left chevron, right chevron, main area, list.
            _renderer.UpdatePartsScrollingState(false);

            float x = e.GetX();
            float y = e.GetY();

            // 左シェブロンがクリックされた
            if (IsLeftChevronClicked(x, y) && _mainPartsIndex != 0)
            {
                _mainPartsIndex--;
                OnMainItemChanged();
                return false;
            }

            // 右シェブロンがクリックされた
            if (IsRightChevronClicked(x, y) && _mainPartsIndex != _showingItemCount - 1)
            {
                _mainPartsIndex++;
                OnMainItemChanged();
                return false;
            }

            // メインの写真エリアがクリックされた
            if (y <= _canvasHeight)
            {
                OnMainItemClicked();
                return false;
            }

            // リスト周りのクリックは無視する
            if (y <= _listAreaTop)
            {
                return true;
            }

            // サムネイルリスト
            int clickedIndex = GetTouchIndexOfList((int)x);
            
            // リストの整合性チェック（整合性が取れていない場合、tapUpをかえす）
            if (_showingItemCount <= clickedIndex)
            {
                return true;
            }

            _mainPartsIndex = clickedIndex;

            OnMainItemChanged();
            return false;
        }
        
    }
}
