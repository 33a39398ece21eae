/*
 * Shows one image at a time from a list of part records. The user moves between them with a
 * horizontal fling or by tapping chevrons drawn at the left and right edges, and a long press
 * shows a magnified popup. SetItemsSource and UpdateParameter fill and prune the list. Flings,
 * chevron taps and those two methods report the new current item to the renderer through
 * OnSelectedItemChanged. Touch events pass through a GestureDetector whose callbacks update the
 * current item and the long-press state, and OnTouchEvent invalidates after each event so OnDraw
 * repaints from that state. Layout metrics and chevron bitmaps are static, so all instances share
 * them and the size of the latest draw wins.
 */
using Android.Content;
using Android.Graphics;
using Android.Views;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using SoltaRen.Utils;
using System;
using System.Collections.Generic;
using System.Linq;
using SoltaRen;
using Bitmap = Android.Graphics.Bitmap;
using Color = Android.Graphics.Color;
using Math = System.Math;
using Path = Android.Graphics.Path;
using Xamarin.Forms.Platform.Android;
using SoltaRen.Droid.CustomRenderers;
using Util = SoltaRen.Utils.Util;

namespace SoltaRen.Droid.CustomViews
{
    // 既存parts画像view（cview用）
    public class NativeFlickableRemanPartsImageView : View, GestureDetector.IOnGestureListener
    {
        private static readonly bool IsDebugLog = (Consts.BuildConfig.IsDebug ? false : false);

        /// <summary>
        /// Reference width for the design sizes: a size s becomes w * s / 750, so on a
        /// 1500-pixel-wide view the 52-unit chevron margin becomes 104 pixels.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750f;

        /// <summary>
        /// Last view size the static metrics were computed for; OnDraw recomputes them only when
        /// Width or Height differs from it.
        /// </summary>
        private static int _width;
        private static int _height;

        private static int _centerHorizontal;
        private static int _centerVertical;

        private static int _chevronMargin;
        private static int _chevronWidth;
        private static int _chevronHeight;

        private SoltaRen.Models.RemanPartMaster _currentParts;

        private List<SoltaRen.Models.RemanPartMaster> _partsList = new List<SoltaRen.Models.RemanPartMaster>();

        private NativeFlickableRemanPartsImageViewRenderer Renderer { get; set; }

        private static Bitmap _bmpChevronLeft;
        private static Bitmap _bmpChevronRight;

        /// <summary>
        /// Long-press state: set by OnLongPress, moved by Move events and cleared on Up or Cancel.
        /// OnDraw shows the magnifier while it is set, and OnFling ignores flings.
        /// </summary>
        private GestureDetector _gesture;
        private bool _isLongPressing;
        private int _pressingX;
        private int _pressingY;
        private static int _circleSize;
        private static int _popupWidth;
        private static int _popupHeight;
        private static int _popupBoundaryY;

        /// <summary>
        /// Cache key for _curRotateImg: the rotated copy is rebuilt only when the image path or the
        /// rotation changes.
        /// </summary>
        private string _curPath;
        private int _curDegrees;
        private Bitmap _curRotateImg;

        /// <summary>
        /// Set from Dispose so that an image load finishing after disposal does not invalidate the
        /// view.
        /// </summary>
        private bool _disposing;

        /// <summary>
        /// Shared by all instances; SrcRect and DstRect are overwritten on every long-press draw.
        /// </summary>
        private static readonly Paint MaskPaint = new Paint();
        private static readonly Rect SrcRect = new Rect();
        private static readonly Rect DstRect = new Rect();

        private int ItemsSourceLastIndex => _partsList.Count - 1;

        public NativeFlickableRemanPartsImageView(Android.Content.Context context, SoltaRen.Droid.CustomRenderers.NativeFlickableRemanPartsImageViewRenderer renderer) : base(context)
        {
            this.Renderer = renderer;

            // The chevron bitmaps are static, so they are looked up by drawable name and decoded
            // only for the first instance, then reused.
            if (_bmpChevronLeft == null || _bmpChevronRight == null)
            {
                var packName = MainApplication.GetApplicationContext().PackageName;
                var resources = MainApplication.GetApplicationContext().Resources;
                if (_bmpChevronLeft == null)
                {
                    int id = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_left", "drawable", packName);
                    _bmpChevronLeft = BitmapFactory.DecodeResource(resources, id);
                }
                if (_bmpChevronRight == null)
                {
                    int id = MainApplication.GetApplicationContext().Resources.GetIdentifier("chevron_right", "drawable", packName);
                    _bmpChevronRight = BitmapFactory.DecodeResource(resources, id);
                }
            }
            this._gesture = new GestureDetector(context, this);
            this._gesture.IsLongpressEnabled = true;
            // Half-transparent black, used to dim everything outside the magnifier circle.
            MaskPaint.Color = Color.Argb(128, 0, 0, 0);
        }

        public void SetItemsSource(IList<SoltaRen.Models.RemanPartMaster> partsList)
        {
            if (partsList == null)
                return;

            // Items are appended to the existing contents rather than replacing them, and deleted
            // ones are then dropped.
            foreach (var e in partsList)
            {
                _partsList.Add(e);
            }
            _partsList.RemoveAll(x => x.IsDeleted);

            if (0 < _partsList.Count)
            {
                // Keeps the current item if it survived the filter. IndexOf gives -1 when the item
                // is absent, and Math.Max turns that into 0, the first item.
                var startNo = _currentParts == null ? 0 : Math.Max(0, _partsList.IndexOf(_currentParts));
                _currentParts = _partsList[startNo];
                Renderer.OnSelectedItemChanged(_currentParts);
            }
        }

        public void SetSelectedItem(SoltaRen.Models.RemanPartMaster item)
        {
            // Only sets the field; unlike the navigation paths, it neither notifies the renderer
            // nor redraws.
            _currentParts = item;
        }

        public void UpdateParameter()
        {
            // The index is taken before deleted items are removed, so if the current item was
            // itself removed, the item that slid into its place becomes current. Example: with
            // three items and the current one at index 2 deleted, index is 2 and the last index
            // becomes 1, so item 1 is chosen. If the current item was absent (-1) or the list is
            // now empty, nothing changes.
            var index = _partsList.IndexOf(_currentParts);
            _partsList.RemoveAll(x => x.IsDeleted);
            var itemsSourceLastIndex = _partsList.Count - 1;

            var curNo = Math.Min(index, itemsSourceLastIndex);
            if (curNo < 0)
                return;

            _currentParts = _partsList[curNo];
            Renderer.OnSelectedItemChanged(_currentParts);
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            int w = Width;
            int h = Height;
            // The chevron sizes scale from the design width, the magnifier circle radius is an
            // eighth of the width, and the popup is half the width and half the height.
            if (_width != w || _height != h)
            {
                _centerHorizontal = (int)(w * 0.5f);
                _centerVertical = (int)(h * 0.5f);
                _chevronMargin = (int)(w * 52f / BaseWidthOfDesignComp);
                _chevronWidth = (int)(w * 40f / BaseWidthOfDesignComp);
                _chevronHeight = (int)(w * 60f / BaseWidthOfDesignComp);
                _circleSize = (int)(w * 0.125f);
                _popupWidth = (int)(w * 0.5f);
                _popupHeight = (int)(h * 0.5f);
                _popupBoundaryY = (int)(h * 0.25f);

                _width = w;
                _height = h;
            }

            var parts = this._currentParts;
            if (parts == null)
                return;

            Bitmap bmp = ImageCache.GetInstance().GetImage(parts.ImgPathMain);
            float imgScale = 1;

            if (bmp != null)
            {
                int rotateDegree = parts.RotateDegrees;
                // imgScale is kept for the magnifier below, which uses it to convert between
                // screen pixels and bitmap pixels.
                imgScale = Util.GetFitScale(bmp.Width, bmp.Height, w, h);
                SoltaRen.Droid.Utils.Drawer.DrawImage(canvas, bmp, 512,
                    _centerHorizontal,
                    _centerVertical,
                    imgScale,
                    imgScale,
                    rotateDegree);
            }
            else
            {
                // On a cache miss, the image is requested asynchronously and this frame draws only
                // the chevrons; the Invalidate after the load triggers another OnDraw.
                LoadImage(parts.ImgPathMain);
            }

            // The current position is found by OrderNumber rather than by reference. The last
            // match wins, and 0 is used when nothing matches.
            int curNo = 0;
            for (int i = 0; i < _partsList.Count; i++)
            {
                if (Equals(_partsList[i].OrderNumber, parts.OrderNumber))
                {
                    curNo = i;
                }
            }

            //前へボタンドロー
            if (curNo > 0)
            {
                SoltaRen.Droid.Utils.Drawer.DrawImage(canvas, _bmpChevronLeft, 256,
                    _chevronMargin, _centerVertical, _chevronWidth, _chevronHeight);
            }

            //次へボタンドロー
            if (curNo != ItemsSourceLastIndex && _partsList.Count > 1)
            {
                SoltaRen.Droid.Utils.Drawer.DrawImage(canvas, _bmpChevronRight, 256,
                    w - _chevronMargin, _centerVertical, _chevronWidth, _chevronHeight);
            }

            // Everything below draws only the long-press magnifier.
            if (!_isLongPressing)
                return;
            if (bmp == null)
                return;

            //拡大表示用
            if (!string.Equals(parts.ImgPathMain, _curPath) || parts.RotateDegrees != _curDegrees)
            {
                // The rotated copy is cached, so the bitmap is rotated once per image and angle
                // rather than on every finger move.
                Matrix m = new Matrix();
                m.SetRotate(parts.RotateDegrees, bmp.Width * 0.5f, bmp.Height * 0.5f);
                _curRotateImg = Bitmap.CreateBitmap(bmp, 0, 0, bmp.Width, bmp.Height, m, true);
                _curPath = parts.ImgPathMain;
                _curDegrees = parts.RotateDegrees;
            }

            // The press point is converted into coordinates inside the scaled, centred image and
            // clamped so the source window stays inside the image. Example: w=1000 gives margin
            // 100, so with imgW 800 the centre is held between 100 and 700.
            int imgW = (int)(_curRotateImg.Width * imgScale);
            int imgWHalf = (int)(imgW * 0.5f);
            int imgLeft = _centerHorizontal - imgWHalf;
            int srcCenterX = _pressingX - imgLeft;
            int margin = (int)(w * 0.1f);
            int marginX = margin;
            if (srcCenterX < marginX)
                srcCenterX = marginX;
            int boundaryX = imgW - margin;
            if (boundaryX < srcCenterX)
                srcCenterX = boundaryX;

            int imgH = (int)(_curRotateImg.Height * imgScale);
            int imgHHalf = (int)(imgH * 0.5f);
            int imgTop = _centerVertical - imgHHalf;
            int srcCenterY = _pressingY - imgTop;
            int marginY = (int)(h * 0.1f);
            if (srcCenterY < marginY)
                srcCenterY = marginY;
            int boundaryY = imgH - marginY;
            if (boundaryY < srcCenterY)
                srcCenterY = boundaryY;

            // The rectangle is wound clockwise and the circle counter-clockwise, so with the
            // default winding fill the circle becomes a hole and only the area outside it is
            // dimmed.
            Path circle = new Path();
            circle.AddRect(0, 0, _width, _height, Path.Direction.Cw);
            circle.AddCircle(_pressingX, _pressingY, _circleSize, Path.Direction.Ccw);
            canvas.DrawPath(circle, MaskPaint);

            // Dividing by imgScale maps the screen window back to rotated-bitmap pixels. The
            // window spans 0.2 of the view on each axis and the popup spans 0.5, so the popup
            // shows it magnified 2.5 times.
            SrcRect.Left = (int)((srcCenterX - margin) / imgScale);
            SrcRect.Right = (int)((srcCenterX + margin) / imgScale);
            SrcRect.Top = (int)((srcCenterY - marginY) / imgScale);
            SrcRect.Bottom = (int)((srcCenterY + marginY) / imgScale);

            // DstRect is static and shared, so it is reset to the popup size at the origin before
            // each Offset.
            DstRect.Left = 0;
            DstRect.Right = _popupWidth;
            DstRect.Top = 0;
            DstRect.Bottom = _popupHeight;
            // The popup sits above and to the left of the finger, clamped to the left and top
            // edges. When x ends at 0 (finger in the left half) and the finger is in the top
            // quarter, the popup moves below the finger instead. Example: h=1000 gives popupHeight
            // 500 and boundary 250. A press at y=200 gives -300 < -250, so the top becomes 200; a
            // press at y=300 gives -200, which is clamped to 0.
            int x = _pressingX - _popupWidth;
            if (x < 0)
            {
                x = 0;
            }
            int y = _pressingY - _popupHeight;
            if (y < 0)
            {
                if (x == 0)
                {
                    if (y < -_popupBoundaryY)
                    {
                        y = _pressingY;
                    }
                }
                if (y < 0)
                {
                    y = 0;
                }
            }

            DstRect.Offset(x, y);

            canvas.DrawBitmap(_curRotateImg, SrcRect, DstRect, null);
        }        

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // Recorded after base.Dispose; LoadImage reads it to skip the redraw.
            _disposing = disposing;
            if (disposing)
            {
                _currentParts = null;
                _partsList?.Clear();
                _partsList = null;

                _gesture?.Dispose();
                _gesture = null;

                Renderer = null;
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // The detector sees every event first so it can recognise taps, flings and long
            // presses; the switch then tracks the finger and ends a long press.
            var consumed = this._gesture.OnTouchEvent(e);
            switch (e.Action)
            {
                case MotionEventActions.Move:
                    {
                        // The finger position moves the magnifier only during a long press.
                        if (this._isLongPressing)
                        {
                            this._pressingX = (int)e.GetX();
                            this._pressingY = (int)e.GetY();
                        }
                    }
                    break;
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    {
                        // Lifting or cancelling always ends the long press and sends false to the
                        // renderer, pairing with the true sent from OnLongPress.
                        Renderer.UpdateScrollingState(false);
                        this._isLongPressing = false;
                    }
                    break;
            }
            // UI更新
            Invalidate();

            // Because OnDown returns true, ACTION_DOWN is reported as consumed, which Android
            // requires before it delivers the rest of the gesture to this view.
            if (consumed)
            {
                return true;
            }
            return base.OnTouchEvent(e);
        }

        // 左chevron押下判定
        private static bool IsLeftChevronClicked(int x, int y)
        {
            // The left hit box extends chevronWidth on either side of chevronMargin and
            // chevronHeight above and below the vertical centre. Example: on a 750 by 1000 view
            // this is x 12..92 and y 440..560.
            var topLimit = _centerVertical - _chevronHeight;
            var bottomLimit = _centerVertical + _chevronHeight;
            if (topLimit <= y && y <= bottomLimit)
            {
                var leftLimit = _chevronMargin - _chevronWidth;
                var rightLimit = _chevronMargin + _chevronWidth;
                if (leftLimit <= x && x <= rightLimit)
                {
                    return true;
                }
            }
            return false;
        }

        // 右chevron押下判定
        private static bool IsRightChevronClicked(int x, int y)
        {
            var topLimit = _centerVertical - _chevronHeight;
            var bottomLimit = _centerVertical + _chevronHeight;
            if (topLimit <= y && y <= bottomLimit)
            {
                // Mirrors the left box, centred at _width - _chevronMargin; like the left box, it
                // uses the metrics from the latest OnDraw.
                var leftLimit = _width - _chevronMargin - _chevronWidth;
                var rightLimit = _width - _chevronMargin + _chevronWidth;
                if (leftLimit <= x && x <= rightLimit)
                {
                    return true;
                }
            }
            return false;
        }

        // 画像読み込み中
        private async void LoadImage(string path)
        {
            // Waits for the cache to load the file with resizingSize 640, then redraws unless the
            // view was disposed; the next OnDraw finds the bitmap through GetImage.
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing: true, resizingSize: 640);
            if (!_disposing)
            {
                Invalidate();
            }
        }

        public bool OnDown(MotionEvent e)
        {
            if (IsDebugLog) System.Diagnostics.Debug.WriteLine(nameof(NativeFlickableRemanPartsImageView) + ":" + nameof(GestureDetector.IOnGestureListener.OnDown) + e);

            // Returning true claims the gesture, so the detector goes on to report flings, taps
            // and long presses.
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            if (IsDebugLog) System.Diagnostics.Debug.WriteLine(nameof(NativeFlickableRemanPartsImageView) + ":" + nameof(GestureDetector.IOnGestureListener.OnFling) + e1 + " " + e2 + " " + velocityX + " " + velocityY);

            // No paging while the magnifier is shown, but the fling is still reported as handled.
            if (this._isLongPressing)
            {
                return true;
            }

            int currentIndex = 0;
            for (int i = 0; i < _partsList.Count; i++)
            {
                if (Equals(_partsList[i].OrderNumber, _currentParts.OrderNumber))
                {
                    currentIndex = i;
                }
            }

            int curNo = currentIndex;
            if (curNo >= 0)
            {
                // A negative horizontal velocity (finger moving left) advances to the next item;
                // any other value, including zero, goes back. At either end of the list nothing
                // changes and false is returned.
                if (velocityX < 0)
                {
                    if (curNo < _partsList.Count() - 1)
                    {
                        var next = curNo + 1;
                        _currentParts = _partsList[next];
                        Renderer.OnSelectedItemChanged(_currentParts);
                        return true;
                    }
                }
                else
                {
                    if (curNo != 0)
                    {
                        var next = curNo - 1;
                        _currentParts = _partsList[next];
                        Renderer.OnSelectedItemChanged(_currentParts);
                        return true;
                    }
                }
            }

            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            if (IsDebugLog) System.Diagnostics.Debug.WriteLine(nameof(NativeFlickableRemanPartsImageView) + ":" + nameof(GestureDetector.IOnGestureListener.OnLongPress) + e);

            // Tells the renderer a long press began; OnTouchEvent sends false on Up or Cancel.
            Renderer.UpdateScrollingState(true);
            this._isLongPressing = true;
            this._pressingX = (int)e.GetX();
            this._pressingY = (int)e.GetY();
        }


        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            if (IsDebugLog) System.Diagnostics.Debug.WriteLine(nameof(NativeFlickableRemanPartsImageView) + ":" + nameof(GestureDetector.IOnGestureListener.OnScroll) + e1 + " " + e2 + " " + distanceX + " " + distanceY);

            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
            if (IsDebugLog) System.Diagnostics.Debug.WriteLine(nameof(NativeFlickableRemanPartsImageView) + ":" + nameof(GestureDetector.IOnGestureListener.OnShowPress) + e);
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            if (IsDebugLog) System.Diagnostics.Debug.WriteLine(nameof(NativeFlickableRemanPartsImageView) + ":" + nameof(GestureDetector.IOnGestureListener.OnSingleTapUp) + e);

            var x = (int)e.GetX();
            var y = (int)e.GetY();

            // A tap inside the left chevron box moves to the previous item unless the first item
            // is already current.
            if (IsLeftChevronClicked(x, y))
            {
                int currentIndex = 0;
                for (int i = 0; i < _partsList.Count; i++)
                {
                    if (Equals(_partsList[i].OrderNumber, _currentParts.OrderNumber))
                    {
                        currentIndex = i;
                    }
                }

                var curNo = currentIndex;
                if (0 < curNo)
                {
                    var prev = curNo - 1;
                    _currentParts = _partsList[prev];
                    Renderer.OnSelectedItemChanged(_currentParts);
                    return true;
                }
            }

            // A tap inside the right chevron box moves to the next item unless the last item is
            // already current; a tap that changes nothing returns false.
            if (IsRightChevronClicked(x, y))
            {
                int currentIndex = 0;
                for (int i = 0; i < _partsList.Count; i++)
                {
                    if (Equals(_partsList[i].OrderNumber, _currentParts.OrderNumber))
                    {
                        currentIndex = i;
                    }
                }

                var curNo = currentIndex;
                if (curNo < _partsList.Count() - 1)
                {
                    var next = curNo + 1;
                    _currentParts = _partsList[next];
                    Renderer.OnSelectedItemChanged(_currentParts);
                    return true;
                }
            }
            return false;
        }
    }
}
