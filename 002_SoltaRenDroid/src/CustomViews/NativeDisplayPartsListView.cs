/*
 * Draws a horizontal strip of square thumbnails along the bottom of the view, one per non-deleted
 * Parts item, and lets the user scroll it sideways and tap a thumbnail to make it the main item.
 * SetItemsSource attaches the collection and selects its first live item; collection changes and
 * property changes on the current item only trigger a redraw. OnDraw recomputes the layout when
 * the size changes, draws cached thumbnails and starts background loads for missing ones, which
 * redraw the view when done. Touches go through a GestureDetector that calls back into OnDown,
 * OnScroll, OnFling and OnSingleTapUp, and these report scrolling state and selection to the
 * renderer. Initialize creates the detector, so it has to run before touches reach a non-empty
 * strip.
 */
using System;
using Android.App;
using Android.Content;
using Android.Views;
using Android.Widget;
using Android.OS;
using Android.Graphics;
using Android.Util;
using SoltaRen.Consts;
using System.Threading.Tasks;
using System.Collections.ObjectModel;
using System.Collections.Specialized;
using System.Linq;
using SoltaRen.Models;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;
using SoltaRen.Utils;
using SoltaRen.Controls;
using System.ComponentModel;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeDisplayPartsListView : View, GestureDetector.IOnGestureListener
    {
        private const float BaseWidthOfDesignComp = 750f;

        /// <summary>
        /// Distance in pixels the finger must move along either axis from touch-down before
        /// OnScroll decides the gesture's direction.
        /// </summary>
        private const float ScrollBoundary = 5.0f;

        private static readonly bool IsDebugLog = Consts.BuildConfig.IsDebug && false;

        private static readonly Color ListAreaBgColor = Color.Rgb(45, 45, 45);

        /*
         * 描画系パラメータ
         */
        private ObservableCollection<Parts> ObservablePartsList { get; set; }

        private Parts CurrentParts { get; set; }

        /// <summary>
        /// The paint, rectangles, bitmaps and layout sizes below are static, so one value is shared
        /// by every instance of this view.
        /// </summary>
        private static readonly Paint Pnt = new Paint();

        private static readonly Rect ListAreaRect = new Rect();

        private static readonly Rect FrameRect = new Rect();

        private static Bitmap _bmpChevronLeft;

        private static Bitmap _bmpChevronRight;

        private static int _canvasWidth;

        private static int _canvasHeight;

        private static int _listCellSize;

        private static int _listAreaTop;

        private static int _strokeWidth;

        private static int _halfStrokeWidth;

        /// <summary>
        /// Counts image loads started by LoadImage that have not finished yet; the view redraws
        /// only when the count falls back to zero, so a batch of loads gives a single redraw.
        /// </summary>
        private static int _loadingImageCnt;

        /// <summary>
        /// Index of the main item among the non-deleted items; OnDraw clamps it to the current item
        /// count.
        /// </summary>
        private int _mainPartsIndex;

        private int _showingItemCount;

        /// <summary>
        /// Strip content width minus view width; it is negative when all thumbnails fit, and
        /// OnScroll then does not scroll.
        /// </summary>
        private int _maxScrollWidth;

        private int _currentScrollX;

        /// <summary>
        /// Set on the first move beyond ScrollBoundary, so the direction check in OnScroll runs
        /// only once per gesture.
        /// </summary>
        private bool _scrollDirectionFixed;

        private float _touchDownX;

        private float _touchDownY;

        /// <summary>
        /// Records the Dispose argument so the async continuations in SetItemsSource and LoadImage
        /// can stop once the view has been disposed.
        /// </summary>
        private bool _disposing;

        private NativeDisplayPartsListViewRenderer _renderer;

        private GestureDetector _gesture;

        public NativeDisplayPartsListView(Context context, NativeDisplayPartsListViewRenderer renderer) : base(context)
        {
            _renderer = renderer;

            // The chevron bitmaps are static, so they are decoded once and reused by later
            // instances.
            if (_bmpChevronLeft != null && _bmpChevronRight != null)
            {
                return;
            }

            string packageName = MainApplication.GetApplicationContext().PackageName;
            Android.Content.Res.Resources res = MainApplication.GetApplicationContext().Resources;

            if (_bmpChevronLeft == null)
            {
                // アセットフォルダからの制作が出来ないため、上記の方法で制作。
                int drawableId = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_left", "drawable", packageName);
                _bmpChevronLeft = BitmapFactory.DecodeResource(res, drawableId);
            }

            if (_bmpChevronRight == null)
            {
                // アセットフォルダからの制作が出来ないため、上記の方法で制作。
                int drawableId = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_right", "drawable", packageName);
                _bmpChevronRight = BitmapFactory.DecodeResource(res, drawableId);
            }
        }

        public void Initialize()
        {
            _mainPartsIndex = 0;

            _gesture = new GestureDetector(Context, this)
            {
                IsLongpressEnabled = true
            };

            LongClickable = true;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _disposing = disposing;

            if (!disposing)
            {
                return;
            }

            // Handlers are removed from the current item and from the collection so those objects
            // no longer redraw this view after disposal.
            if (CurrentParts != null)
            {
                CurrentParts.PropertyChanged -= OnPropertyChanged;
                CurrentParts = null;
            }

            if (ObservablePartsList != null)
            {
                ObservablePartsList.CollectionChanged -= OnCollectionChanged;
                ObservablePartsList = null;
            }

            _renderer = null;

            _gesture?.Dispose();
            _gesture = null;
        }

        public async void SetItemsSource(ObservableCollection<Parts> list)
        {
            if (list == null)
            {
                return;
            }

            // The handler swap runs on a worker thread; the previous collection is unhooked first,
            // so only one collection at a time redraws this view.
            await Task.Run(() =>
            {
                if (ObservablePartsList != null)
                {
                    ObservablePartsList.CollectionChanged -= OnCollectionChanged;
                }

                ObservablePartsList = list;
                ObservablePartsList.CollectionChanged += OnCollectionChanged;
            });

            // If the view was disposed during the await, the subscription that was just made is
            // undone.
            if (_disposing)
            {
                list.CollectionChanged -= OnCollectionChanged;
                ObservablePartsList = null;
                return;
            }

            // Selects the first non-deleted item, or clears the current item when no live item is
            // left.
            Parts first = list.FirstOrDefault(x => !x.IsDeleted);
            SetCurrentParts(first);
            Invalidate();
        }

        private void OnCollectionChanged(object sender, NotifyCollectionChangedEventArgs e)
        {
            Invalidate();
        }

        public void SetCurrentParts(Parts parts)
        {
            if (CurrentParts != null)
            {
                CurrentParts.PropertyChanged -= OnPropertyChanged;
                CurrentParts = null;
            }

            // Only the current item is watched for property changes; the old one is unhooked first
            // so its changes stop redrawing the view.
            CurrentParts = parts;

            if (CurrentParts != null)
            {
                CurrentParts.PropertyChanged += OnPropertyChanged;
            }
        }

        private void OnPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var width = this.Width;
            var height = this.Height;

            // The layout is recomputed only when the size differs from the last size seen by any
            // instance.
            if (_canvasWidth != width || _canvasHeight != height)
            {
                _canvasWidth = width;
                _canvasHeight = height;
                InitParamsListArea(width, height);
            }

            canvas.DrawColor(Color.DarkGray);

            if (ObservablePartsList == null)
            {
                return;
            }

            Pnt.SetStyle(Paint.Style.Fill);

            // 削除されたアイテムを除いてステップ装置ごとに表示を行う
            var items = ObservablePartsList.Where(x => !x.IsDeleted).ToArray();
            _showingItemCount = items.Length;

            if (_showingItemCount == 0)
            {
                Pnt.Color = ListAreaBgColor;
                canvas.DrawRect(ListAreaRect, Pnt);
                return;
            }

            // Example: a 1000 px wide view has 400 px cells, so 3 items give 1200 - 1000 = 200 px
            // of scroll, and 2 items give -200, which means no scrolling.
            _maxScrollWidth = _showingItemCount * _listCellSize - _canvasWidth;
            // メインインデックスの範囲を0~(_showingItemCount - 1)に制限
            _mainPartsIndex = Math.Min(_mainPartsIndex, _showingItemCount - 1);
            _mainPartsIndex = Math.Max(0, _mainPartsIndex);

            /*
             * 描画
             */
            Pnt.Color = ListAreaBgColor;
            canvas.DrawRect(ListAreaRect, Pnt);

            int baseX = _listCellSize;
            int baseY = _canvasHeight - _listCellSize;

            for (int i = 0; i < _showingItemCount; i++)
            {
                // Cells sit side by side from x = 0 and shift left by the scroll offset; with a
                // cell size of 400 and a scroll of 150, item 1 is drawn at 250.
                int drawLeft = i * _listCellSize - _currentScrollX;
                int drawTop = _listAreaTop;

                Parts part = items[i];

                Bitmap bitmap = ImageCache.GetInstance().GetImage(part.ImgPathThumbnail);

                if (bitmap == null)
                {
                    // A missing thumbnail is loaded in the background without resizing, and its
                    // cell stays empty until LoadImage redraws.
                    LoadImage(part.ImgPathThumbnail, false);
                }
                else
                {
                    var rotateDegrees = part.RotateDegrees;
                    Drawer.DrawImage(canvas, bitmap, DrawParameters.Anchor.TopLeft, drawLeft, drawTop, _listCellSize,
                        _listCellSize, rotateDegrees);
                }
            }
        }

        private static void InitParamsListArea(int width, int height)
        {
            // The cell is 40% of the width and fills the bottom of the view; for example, width
            // 1000 gives cell 400 and a strip top of height - 400.
            _listCellSize = (int)Math.Round(width * 0.4f);
            // Scaled from a 750 px design width: width 1000 gives 1000 * 10 / 750 = 13 after
            // truncation, and half of that is 6.
            _strokeWidth = (int)(width * 10f / BaseWidthOfDesignComp); // 太さ12、微調整して10に。
            _halfStrokeWidth = (int)(_strokeWidth * 0.5f);

            _listAreaTop = height - _listCellSize;
            
            var vLeft = 0;
            var vRight = width;
            var vBottom = height;
            
            ListAreaRect.Left = vLeft;
            ListAreaRect.Top = _listAreaTop;
            ListAreaRect.Right = vRight;
            ListAreaRect.Bottom = vBottom;
        }

        #region <<  Event  >>

        public override bool OnTouchEvent(MotionEvent e)
        {
            // With nothing shown, the touch is declined before the gesture detector sees it.
            if (_showingItemCount == 0)
            {
                return false;
            }

            bool ret = _gesture.OnTouchEvent(e);

            var action = e.Action;

            // The end of a gesture clears the renderer's scrolling flag and the stored touch-down
            // point.
            if (MotionEventActions.Up == action || MotionEventActions.Cancel == action)
            {
                _renderer.UpdatePartsScrollingState(false);
                _touchDownX = 0;
                _touchDownY = 0;
            }

            return ret || base.OnTouchEvent(e);
        }

        /// <summary>
        /// Walks the cells with the same layout as OnDraw and returns the first cell whose span
        /// holds x; shared edges go to the left cell. Example: cell 400, scroll 100, x 350: cell 0
        /// spans -100..300 and cell 1 spans 300..700, so the result is 1. Returns 0 when no cell
        /// matches.
        /// </summary>
        private int GetTouchIndexOfList(int touchx)
        {
            int showingItemCount = _showingItemCount;
            int listCellSize = _listCellSize;
            int currentScrollX = _currentScrollX;

            for (int i = 0; i < showingItemCount; i++)
            {
                int drawLeft = listCellSize * i - currentScrollX;

                if (touchx >= drawLeft && drawLeft + listCellSize >= touchx)
                {
                    return i;
                }
            }

            return 0;
        }

        /// <summary>
        /// The redraw waits until every pending load has finished, and it is skipped after
        /// disposal.
        /// </summary>
        private async void LoadImage(string path, bool isResizing = true)
        {
            _loadingImageCnt++;
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing);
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
        /// Rebuilds the same non-deleted list as OnDraw so the index picks the item drawn at that
        /// position. It then makes that item current here and in the renderer, and reports a
        /// MainItemChange with the index.
        /// </summary>
        private void OnMainItemChanged()
        {
            int index = _mainPartsIndex;
            var items = ObservablePartsList.Where(x => !x.IsDeleted).ToArray();
            Parts part = items[index];

            SetCurrentParts(part);

            _renderer.SetCurrentParts(part);

            DisplayPartsListView.ClickResult result = new DisplayPartsListView.ClickResult(DisplayPartsListView.CommandType.MainItemChange, index);
            _renderer.OnItemClicked(result);
        }

        public bool OnDown(MotionEvent e)
        {
            _scrollDirectionFixed = false;

            // Presses at or above the strip top are accepted but not recorded, and the renderer is
            // not told that scrolling started.
            if (e.GetY() <= _listAreaTop)
            {
                return true;
            }

            _touchDownX = e.GetX();
            _touchDownY = e.GetY();

            _renderer.UpdatePartsScrollingState(true);

            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // A leftward fling, with negative velocity, moves the main index to the next item, and
            // a rightward fling moves it to the previous one, stopping at either end; only the
            // index changes here.
            bool isLeft = velocityX < 0;
            if (isLeft)
            {
                if (_mainPartsIndex == _showingItemCount - 1)
                {
                    return false;
                }

                _mainPartsIndex += 1;
            }
            else
            {
                if (_mainPartsIndex == 0)
                {
                    return false;
                }

                _mainPartsIndex -= 1;
            }

            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // e1 is the down event, so a drag that started above the strip never scrolls it.
            if (e1.GetY() <= _listAreaTop)
            {
                return true;
            }

            // scroll direction
            float touchMoveX = e2.GetX();
            float touchMoveY = e2.GetY();

            float moveDistanceX = Math.Abs(touchMoveX - _touchDownX);
            float moveDistanceY = Math.Abs(touchMoveY - _touchDownY);

            bool isSignificantX = ScrollBoundary < moveDistanceX;
            bool isSignificantY = ScrollBoundary < moveDistanceY;

            // Decided once per gesture: unless horizontal movement is at least twice the vertical
            // movement, the renderer's scrolling flag is cleared. Example: dx 6 and dy 4 give 1.5
            // and clear it; dx 12 and dy 4 give 3 and keep it; dy 0 gives infinity and keeps it.
            if ((isSignificantX || isSignificantY) && _scrollDirectionFixed == false)
            {
                var ratio = moveDistanceX / moveDistanceY;
                if (ratio < 2.0f)
                {
                    _renderer.UpdatePartsScrollingState(false);
                }

                _scrollDirectionFixed = true;
            }

            if (_maxScrollWidth < 0)
            {
                return false;
            }

            // distanceX is the movement since the previous scroll event and is positive when the
            // finger moves left, so the content follows the finger; fractions are truncated, and
            // the result is clamped to the range 0 to _maxScrollWidth.
            _currentScrollX += (int) distanceX;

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
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            // A tap ends any scrolling state, then makes the thumbnail under the touch x position
            // the main item.
            _renderer.UpdatePartsScrollingState(false);

            var touchX = e.GetX();
            var touchY = e.GetY();
            var touchedIndex = GetTouchIndexOfList((int) touchX);

            if (_showingItemCount <= touchedIndex)
            {
                return true;
            }

            _mainPartsIndex = touchedIndex;
            OnMainItemChanged();

            return false;
        }

        #endregion
    }
}
