/*
 * Shows one inspection photo at a time, fitted to the view, with left and right chevrons for
 * moving between photos. Touches go to a GestureDetector: a fling or a chevron tap moves the
 * selection and reports it to the renderer. A long press darkens the view except for a circle
 * around the finger and draws an enlarged popup of the image under it, until the finger lifts.
 * Layout sizes and chevron bitmaps are static, so all instances share them, and the sizes are
 * recomputed whenever a draw sees a different view size. Bitmaps come from ImageCache and are
 * loaded asynchronously when missing.
 */
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Runtime;
using Android.Views;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using SoltaRen.Utils;
using System;
using System.Collections.Generic;
using System.Linq;

using CommonInspectionPhoto = SoltaRen.Models.CommonInspectionPhoto;
using Util = SoltaRen.Utils.Util;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeFlickablePhotosImageView : View, GestureDetector.IOnGestureListener
    {
        List<CommonInspectionPhoto> _photosList = new List<CommonInspectionPhoto>();

        /// <summary>
        /// Design width that chevron sizes are scaled from, so the chevrons keep their proportions
        /// on any view width.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750f;

        // Member variables

        static int               _width;
        /// <summary>
        /// Static metrics are written by OnDraw and read by the static hit tests, so taps are
        /// tested against the last drawn size.
        /// </summary>
        static int               _height;
        static int               _centerHorizontal;
        static int               _centerVertical;
        static int               _chevronMargin;
        static int               _chevronWidth;
        static int               _chevronHeight;

        CommonInspectionPhoto    _currentPhotos;

        PhotosImageFlipperRenderer Renderer { get; set; }

        #region Flick

        static Bitmap            _bmpChevronLeft;
        static Bitmap            _bmpChevronRight;

        GestureDetector          _gesture;
        bool                     _isLongPressing;
        int                      _pressingX;
        int                      _pressingY;

        static int               _circleSize;
        static int               _popupWidth;
        static int               _popupHeight;
        static int               _popupBoundaryY;

        /// <summary>
        /// Semi-transparent black used for the long-press mask; the constructor sets its alpha to
        /// 128.
        /// </summary>
        static readonly Paint    MaskPaint = new Paint();

        /// <summary>
        /// Reused on every long-press draw; SrcRect is in rotated-bitmap pixels and DstRect in view
        /// pixels.
        /// </summary>
        static readonly Rect     SrcRect = new Rect();
        static readonly Rect     DstRect = new Rect();

        #endregion Flick

        #region Clockwise image rotation

        /// <summary>
        /// Cache key for _curRotateImg: the rotated copy is rebuilt only when the photo path or its
        /// rotation changes.
        /// </summary>
        string                   _curPath;
        int                      _curDegrees;
        Bitmap                   _curRotateImg;

        #endregion Clockwise image rotation

        #region IDisposable

        bool                     _disposing;

        #endregion IDisposable

        /// <summary>
        /// Is -1 when the list is empty.
        /// </summary>
        private int ItemsSourceLastIndex { get { return _photosList.Count - 1; } }

        #region Constructor

        public NativeFlickablePhotosImageView(Context context, PhotosImageFlipperRenderer renderer) : base(context)
        {
            Renderer = renderer;

            // The chevron bitmaps are decoded only once for the whole process; later instances
            // reuse them.
            if (null == _bmpChevronLeft || null == _bmpChevronRight)
            {
                var packageName = MainApplication.GetApplicationContext().PackageName;
                Resources resources = MainApplication.GetApplicationContext().Resources;

                if (null == _bmpChevronLeft)
                {
                    var id = MainApplication.GetApplicationContext().Resources
                        .GetIdentifier("chevron_left", "drawable", packageName);
                    _bmpChevronLeft = BitmapFactory.DecodeResource(resources, id);
                }

                if (null == _bmpChevronRight)
                {
                    var id = MainApplication.GetApplicationContext().Resources
                        .GetIdentifier("chevron_right", "drawable", packageName);
                    _bmpChevronRight = BitmapFactory.DecodeResource(resources, id);
                }
            }

            _gesture = new GestureDetector(context, this);
            _gesture.IsLongpressEnabled = true;

            // This is set on every construction, always to the same value.
            MaskPaint.Color = Color.Argb(128, 0, 0, 0);
        }

        #endregion Constructor

        #region ICFlickablePhotosImageView Properties

        public void SetItemsSource(IList<CommonInspectionPhoto> photosList)
        {
            if (photosList == null)
            {
                return;
            }

            // New photos are appended to any already held, and deleted ones are then filtered out.
            foreach (var photos in photosList)
            {
                _photosList.Add(photos);
            }
            _photosList.RemoveAll(x => x.Deleted);

            // An empty list leaves the current photo unchanged.
            if (0 < _photosList.Count)
            {
                _currentPhotos = _photosList[0];
            }
        }

        public void SetSelectedItem(CommonInspectionPhoto item)
        {
            _currentPhotos = item;
        }

        public void UpdateParameter()
        {
            // The index is read before deleted photos are removed, so a deleted current photo
            // still has a position to fall back from.
            var index = _photosList.IndexOf(_currentPhotos);
            _photosList.RemoveAll(x => x.Deleted);
            var lastIndex = _photosList.Count - 1;

            // Clamps to the new last photo. For example, with three photos, the third selected and
            // one deleted, index 2 becomes Math.Min(2, 1) = 1.
            var newIndex = Math.Min(index, lastIndex);
            // Negative when the list is now empty or the current photo was not in it; the
            // selection and renderer are then left unchanged.
            if (newIndex < 0)
            {
                return;
            }
            _currentPhotos = _photosList[newIndex];
            Renderer.OnSelectedItemChanged(_currentPhotos);
        }

        #endregion ICFlickablePhotosImageView Properties

        #region Overrided methods

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var width = Width;
            var height = Height;

            // For example, a width of 1500 gives a chevron margin of 104, a width of 80 and a
            // height of 120, derived from 52, 40 and 60 on the 750 design width.
            if (_width != width || _height != height)
            {
                _centerHorizontal = (int)(width * 0.5f);
                _centerVertical = (int)(height * 0.5f);

                _chevronMargin = (int)(width * 52f / BaseWidthOfDesignComp);
                _chevronWidth = (int)(width * 40f / BaseWidthOfDesignComp);
                _chevronHeight = (int)(width * 60f / BaseWidthOfDesignComp);

                _circleSize = (int)(width * 0.125f);
                _popupWidth = (int)(width * 0.5f);
                _popupHeight = (int)(height * 0.5f);
                _popupBoundaryY = (int)(height * 0.25f);

                _width = width;
                _height = height;
            }

            var item = _currentPhotos;

            if (null == item)
            {
                return;
            }

            var bmp = ImageCache.GetInstance().GetImage(item.Path);
            var scale = 1f;

            if (null != bmp)
            {
                var rotation = item.RotateDegrees;
                scale = Util.GetFitScale(bmp.Width, bmp.Height, width, height);
                // The photo is fitted to the view, centred, and drawn with its own rotation.
                Drawer.DrawImage(canvas, bmp, 512, _centerHorizontal, _centerVertical, scale, scale, rotation);
            }
            else
            {
                // The image is loaded in the background; LoadImage invalidates the view when it
                // finishes, so this draw runs again with the bitmap.
                LoadImage(item.Path);
            }

            if (0 < _photosList.IndexOf(item))
            {
                Drawer.DrawImage(canvas, _bmpChevronLeft, 256, _chevronMargin, _centerVertical, _chevronWidth, _chevronHeight);
            }

            // The right chevron is hidden on the last photo; the count check also hides it when
            // there is one photo or none.
            if (!(_photosList.IndexOf(item) == ItemsSourceLastIndex) && _photosList.Count > 1)
            {
                Drawer.DrawImage(canvas, _bmpChevronRight, 256, width - _chevronMargin, _centerVertical, _chevronWidth, _chevronHeight);
            }

            #region Draw circle

            // The remaining steps draw the long-press magnifier and need a loaded bitmap.
            if (!_isLongPressing)
            {
                return;
            }

            if (null == bmp)
            {
                return;
            }

            if (!string.Equals(item.Path, _curPath) || item.RotateDegrees != _curDegrees)
            {
                var matrix = new Matrix();
                matrix.SetRotate(item.RotateDegrees, bmp.Width * 0.5f, bmp.Height * 0.5f);

                // The rotated copy lets the magnifier sample the image as it appears on screen.
                _curRotateImg = Bitmap.CreateBitmap(
                    bmp,
                    0,
                    0,
                    bmp.Width,
                    bmp.Height,
                    matrix,
                    true
                    );
                _curPath = item.Path;
                _curDegrees = item.RotateDegrees;
            }

            var width2 = (int)(_curRotateImg.Width * scale);
            var modWidth = (int)(width2 * 0.5f);
            // The image is centred in the view, so its left edge on screen is the centre minus
            // half its scaled width; newX becomes the press position measured from that edge.
            var originX = _centerHorizontal - modWidth;
            var newX = _pressingX - originX;

            var popupWidthMargin = (int)(width * 0.1f);

            // newX is kept at least 10% of the view width inside both image edges, so the sampled
            // window stays over the image.
            var marginLeft = popupWidthMargin;
            if (newX < marginLeft)
                newX = marginLeft;

            var marginRight = width2 - popupWidthMargin;
            if (marginRight < newX)
                newX = marginRight;


            var height2 = (int)(_curRotateImg.Height * scale);
            var modheight = (int)(height2 * 0.5f);
            var originY = _centerVertical - modheight;
            var newY = _pressingY - originY;

            var popupHeightMargin = (int)(height * 0.1f);

            // The vertical position is clamped the same way, using 10% of the view height.
            var marginTop = popupHeightMargin;
            if (newY < marginTop)
                newY = marginTop;

            var marginBottom = height2 - popupHeightMargin;
            if (marginBottom < newY)
                newY = marginBottom;


            // The full-view rectangle runs clockwise and the circle counter-clockwise, so under
            // the default winding fill the circle is left unpainted and only its outside is
            // darkened.
            var path = new Path();
            path.AddRect(0f, 0f, _width, _height, Path.Direction.Cw);
            path.AddCircle(_pressingX, _pressingY, _circleSize, Path.Direction.Ccw);
            canvas.DrawPath(path, MaskPaint);

            // The source window is 20% of the view's width and height, converted from screen
            // pixels into bitmap pixels by dividing by scale.
            SrcRect.Left = (int)((float)(newX - popupWidthMargin) / scale);
            SrcRect.Right = (int)((float)(newX + popupWidthMargin) / scale);
            SrcRect.Top = (int)((float)(newY - popupHeightMargin) / scale);
            SrcRect.Bottom = (int)((float)(newY + popupHeightMargin) / scale);

            // The popup is half the view in each direction, so the 20% window appears enlarged 2.5
            // times.
            DstRect.Left = 0;
            DstRect.Right = _popupWidth;
            DstRect.Top = 0;
            DstRect.Bottom = _popupHeight;

            // The popup is placed up and to the left of the finger and clamped at the view's left
            // edge.
            var dx = _pressingX - _popupWidth;
            if (dx < 0)
                dx = 0;

            var dy = _pressingY - _popupHeight;
            if (dy < 0)
            {
                // When the popup is pushed against the left edge and the finger is in the top
                // quarter, the popup is drawn below the finger instead. For example, with height
                // 1000 and a press at y 200, dy is -300, below -250, so the popup starts at y 200.
                if (dx == 0 && dy < -_popupBoundaryY)
                    dy = _pressingY;

                // Otherwise the popup is clamped to the top edge.
                if (dy < 0)
                    dy = 0;
            }

            DstRect.Offset(dx, dy);

            canvas.DrawBitmap(_curRotateImg, SrcRect, DstRect, null);
            #endregion Draw circle
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // LoadImage checks this after its await, so a view disposed during a load is not
            // invalidated.
            _disposing = disposing;

            if (disposing)
            {
                _currentPhotos = null;

                _photosList?.Clear();
                _photosList = null;

                _gesture?.Dispose();
                _gesture = null;

                Renderer = null;
            }
        }

        public override bool OnTouchEvent(MotionEvent e)
        {
            // generate gesture event
            var result = _gesture.OnTouchEvent(e);

            switch (e.Action)
            {
                case MotionEventActions.Move:
                    // While long-pressing, moving the finger moves the magnifier.
                    if (_isLongPressing)
                    {
                        _pressingX = (int)e.GetX();
                        _pressingY = (int)e.GetY();
                    }
                    break;

                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    // Ends the long-press state begun in OnLongPress and tells the renderer that
                    // scrolling is no longer held.
                    Renderer.UpdateScrollingState(false);
                    _isLongPressing = false;
                    break;
            }
            
            // Every touch event redraws, so the magnifier follows the finger and disappears when
            // the finger lifts.
            Invalidate();

            if (result)
            {
                return true;
            }

           return base.OnTouchEvent(e);
        }

        #endregion Overrided methods

        #region

        static bool IsLeftChevronClicked(int x, int y)
        {
            // The hit box extends one chevron width either side of the margin point and one
            // chevron height above and below the centre. For example, with width 1500 and height
            // 1000, x must be 24 to 184 and y 380 to 620.
            var chevY = _centerVertical;
            var chevTop = chevY - _chevronHeight;
            if (chevTop <= y && y <= chevY + _chevronHeight)
            {
                var chevLeft = _chevronMargin - _chevronWidth;
                var cherRight = _chevronMargin + _chevronWidth;
                if (chevLeft <= x && x <= cherRight)
                {
                    return true;
                }
            }
            return false;
        }

        static bool IsRightChevronClicked(int x, int y)
        {
            var chevY = _centerVertical;
            var chevTop = chevY - _chevronHeight;
            if (chevTop <= y && y <= chevY + _chevronHeight)
            {
                // This is the mirror of the left hit box, measured from the right edge.
                var chevLeft = _width - _chevronMargin - _chevronWidth;
                var cherRight = _width - _chevronMargin + _chevronWidth;
                if (chevLeft <= x && x <= cherRight)
                {
                    return true;
                }
            }
            return false;
        }

        private async void LoadImage(string path)
        {
            await ImageCache.GetInstance().CreateBitmapFromFile(path, true, 640);

            if (_disposing)
            {
                return;
            }

            Invalidate();
        }

        #endregion

        #region View.IOnGestureListener interfaces

        public bool OnDown(MotionEvent e)
        {
            // Returning true from OnDown lets the detector report the rest of the gesture, and
            // makes OnTouchEvent return true so the view keeps getting the touch stream.
            return true;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            // Flings are consumed but ignored while the magnifier is showing.
            if (_isLongPressing)
            {
                return true;
            }

            var index = _photosList.IndexOf(_currentPhotos);
            if (index < 0)
            {
                return false;  // 選択中のNoneだったときは、処理抜け
            }

            // A negative horizontal velocity moves the finger leftwards and shows the next photo;
            // any other velocity shows the previous one.
            if (velocityX < 0) // 左フリック
            {
                if (index != (_photosList.Count() - 1))
                {
                    var newIndex = index + 1;
                    _currentPhotos = _photosList[newIndex];
                    Renderer.OnSelectedItemChanged(_currentPhotos);
                    return true;
                }
            }
            else // 右フリック
            {
                if (index != 0)
                {
                    var newIndex = index - 1;
                    _currentPhotos = _photosList[newIndex];
                    Renderer.OnSelectedItemChanged(_currentPhotos);
                    return true;
                }
            }
            // A fling past either end of the list changes nothing.
            return false;
        }

        public void OnLongPress(MotionEvent e)
        {
            // Tells the renderer that scrolling is held; OnTouchEvent sends false again when the
            // finger lifts or the gesture is cancelled.
            Renderer.UpdateScrollingState(true);

            _isLongPressing = true;
            _pressingX = (int)e.GetX();
            _pressingY = (int)e.GetY();
        }

        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            // Scrolls are consumed so they do not start a base-class action.
            return true;
        }

        public void OnShowPress(MotionEvent e)
        {
        }

        // タップ検出用 : 左右シェブロンタップ
        public bool OnSingleTapUp(MotionEvent e)
        {
            // The left hit box is tested first; a tap on it while the first photo is shown falls
            // through to the right hit box test.
            var x = (int)e.GetX();
            var y = (int)e.GetY();

            if (IsLeftChevronClicked(x, y))
            {
                var index = _photosList.IndexOf(_currentPhotos);
                if (0 < index)
                {
                    var newIndex = index - 1;
                    _currentPhotos = _photosList[newIndex];
                    Renderer.OnSelectedItemChanged(_currentPhotos);
                    return true;
                }
            }

            if (IsRightChevronClicked(x, y))
            {
                var index = _photosList.IndexOf(_currentPhotos);
                if (index != (_photosList.Count() - 1))
                {
                    var newIndex = index + 1;
                    _currentPhotos = _photosList[newIndex];
                    Renderer.OnSelectedItemChanged(_currentPhotos);
                    return true;
                }
            }
            return false;
        }

        #endregion View.IOnGestureListener interfaces
    }
}
