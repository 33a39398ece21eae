/*
 * Implements an Android view for placing arrow markers on a photo, where the user can zoom and pan
 * the photo, drag markers out of a three-slot palette, move and rotate them, drop them on a trash
 * area, and export the result. A `ScaleGestureDetector` and a `GestureDetector` feed
 * `OnTouchEvent`, which routes each touch to `OnDown`, `OnScroll` and `OnUp`. Those methods switch
 * between `State.Palette`, `State.Rotate` and `State.Scroll` and update `TmpMarker`, `LastMarker`,
 * `MarkerList` and the photo pan. `OnDraw` then redraws everything from that state. Layout,
 * bitmaps, the photo and the marker list are static fields, so every instance shares them. `Save`
 * renders the photo and markers at image resolution and hands the bitmap to the renderer.
 */
using System.Collections.Generic;

using Android.Content;
using Android.Graphics;
using Android.Views;

using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.Utils;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeEditPictureView : View, GestureDetector.IOnGestureListener
    {
        private static readonly bool IsDebugLog = SoltaRen.Consts.BuildConfig.IsDebug && false;

        private const string TAG = "NativeEditPictureView";

        /// <summary>
        /// Layout sizes are written in units of a 750-wide design, and each is scaled by `width /
        /// BaseWidthOfDesignComp`.
        /// </summary>
        private const float BaseWidthOfDesignComp = 750f;
        /// <summary>
        /// Multiplier for a palette or trash icon while it is highlighted; a 167 px icon is drawn
        /// at (int)(167 * 1.25) = 208 px.
        /// </summary>
        private const float ExpantionRateOnSelected = 1.25f;

        /// <summary>
        /// Number of marker types; it sizes the bitmap array and the palette slot arrays, and
        /// bounds every palette loop.
        /// </summary>
        private static readonly int MarkerVariety = 3;

        private static Paint sPaint = new Paint();
        /// <summary>
        /// Indexed by `Marker.type` and by palette slot, so slot i always shows and creates the
        /// bitmap at index i.
        /// </summary>
        private static Bitmap[] MarkerBmpArray = new Bitmap[MarkerVariety];
        private static Bitmap DeleteBmp;
        private static Bitmap RotateGuidBmp;

        /// <summary>
        /// Static, so the photo, its pan (`DistanceX`/`DistanceY`) and its rotation are shared by
        /// all instances of the view.
        /// </summary>
        private static Photo TargetPhoto = new Photo();
        /// <summary>
        /// Placed markers, in insertion order; hit tests walk this order, so the earliest placed
        /// marker wins when several overlap.
        /// </summary>
        private static List<Marker> MarkerList = new List<Marker>();
        private static RectF MarkerBgRect = new RectF();
        private static RectF DeleteBgRect = new RectF();

        private SoltaRen.Droid.CustomRenderers.NativeEditPictureViewRenderer _Renderer = null;
        private ScaleListener _ScaleListener;
        private ScaleGestureDetector _ScaleGestureDetector;
        private GestureDetector Gesture;

        /// <summary>
        /// Marker under the finger during the current gesture: a new marker dragged from the
        /// palette, a placed marker being moved, or `LastMarker` being rotated.
        /// </summary>
        private Marker TmpMarker;
        /// <summary>
        /// Marker that was last dropped; `OnDraw` draws the rotate guide under it, and `OnDown`
        /// treats a touch near it as the start of a rotation.
        /// </summary>
        private Marker LastMarker;

        /// <summary>
        /// Cached view size and centre; `OnDraw` recomputes all layout values only when the size
        /// differs from these.
        /// </summary>
        private static int CanvasCx = 0;
        private static int CanvasCy = 0;
        private static int CanvasWidth = 0;
        private static int CanvasHeight = 0;

        private static int MarkerAreaWidth = 0;
        private static int MarkerAreaCenterVertical = 0;
        private static int MarkerAreaTop = 0;
        private static int MarkerAreaBottom = 0;
        private static int[] MarkerAreaCenterHorizontal = new int[MarkerVariety];
        private static int[] MarkerAreaLeft = new int[MarkerVariety];
        private static int[] MarkerAreaRight = new int[MarkerVariety];
        private static int CornerRadius = 0;
        private static int MarkerSize = 0;
        private static int GuideWSize = 0;
        private static int GuideHSize = 0;
        /// <summary>
        /// Marker type that a marker newly dragged from the palette receives; it is set while the
        /// finger is inside a palette slot.
        /// </summary>
        private int SelectingMarkerIndex = 0;
        /// <summary>
        /// Palette slot drawn enlarged in `OnDraw`; -1 matches no slot.
        /// </summary>
        private int TouchingMarkerTypeIndex = -1;
        private static int MarkerRotatableMargin = 0;
        private static int MarkerSelectableMargin;

        private static int MarkerDeleteAreaWidth = 0;
        private static int MarkerDeleteAreaCenterHorizontal = 0;
        private static int MarkerDeleteAreaCenterVertical = 0;
        private static int MarkerDeleteAreaLeft = 0;
        private static int MarkerDeleteAreaTop = 0;
        private static int MarkerDeleteAreaRight = 0;
        private static int MarkerDeleteAreaBottom = 0;
        /// <summary>
        /// Set while a drag is over the trash area; it enlarges the trash icon and makes `OnUp`
        /// delete `TmpMarker`.
        /// </summary>
        private bool bReadyToDeleteMarer = false;

        private enum State
        {
            Palette,
            Rotate,
            Scroll,
        };
        private State CurrentState = State.Palette;

        /// <summary>
        /// The renderer receives the marker count and the saved bitmap. `InitParams` clears the
        /// shared marker list and photo state, so a new instance starts empty even though the
        /// bitmaps stay cached.
        /// </summary>
        public NativeEditPictureView(Context context, SoltaRen.Droid.CustomRenderers.NativeEditPictureViewRenderer renderer) : base(context)
        {
            _Renderer = renderer;

            loadImages();
            InitParams();

            Gesture = new GestureDetector(context, this);
            Gesture.IsLongpressEnabled = true;

            _ScaleListener = new ScaleListener();
            _ScaleGestureDetector = new ScaleGestureDetector(this.Context, _ScaleListener);
        }

        /// <summary>
        /// Base disposal runs first. The detectors and references are then released, the shared
        /// photo bitmap is recycled, and the shared marker list is cleared.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                _Renderer = null;
                _ScaleListener = null;
                if (_ScaleGestureDetector != null) _ScaleGestureDetector.Dispose();
                _ScaleGestureDetector = null;

                if (Gesture != null) Gesture.Dispose();
                Gesture = null;

                TmpMarker = null;
                LastMarker = null;

                if (TargetPhoto.img != null) TargetPhoto.img.Recycle();

                MarkerList.Clear();
            }
        }

        /// <summary>
        /// Each bitmap is decoded only while its static slot is null, so the resources are loaded
        /// once and then reused by later instances.
        /// </summary>
        private void loadImages()
        {
            var packageName = MainApplication.GetApplicationContext().PackageName;
            var res = MainApplication.GetApplicationContext().Resources;
            if (MarkerBmpArray[0] == null)
            {
                var res_id = MainApplication.GetApplicationContext().Resources.GetIdentifier("arrow_ur_red", "drawable", packageName);
                MarkerBmpArray[0] = BitmapFactory.DecodeResource(res, res_id);
            }

            if (MarkerBmpArray[1] == null)
            {
                var res_id = MainApplication.GetApplicationContext().Resources.GetIdentifier("arrow_ur_black", "drawable", packageName);
                MarkerBmpArray[1] = BitmapFactory.DecodeResource(res, res_id);
            }

            if (MarkerBmpArray[2] == null)
            {
                var res_id = MainApplication.GetApplicationContext().Resources.GetIdentifier("arrow_ur_white", "drawable", packageName);
                MarkerBmpArray[2] = BitmapFactory.DecodeResource(res, res_id);
            }

            if (DeleteBmp == null)
            {
                var res_id = MainApplication.GetApplicationContext().Resources.GetIdentifier("ic_trash_white", "drawable", packageName);
                DeleteBmp = BitmapFactory.DecodeResource(res, res_id);
            }

            if (RotateGuidBmp == null)
            {
                // The rotate guide is composed once from three drawables into a 196x216 ARGB_4444
                // bitmap. The three source bitmaps are recycled as soon as they have been drawn
                // into it.
                var id_frame = MainApplication.GetApplicationContext().Resources.GetIdentifier("arrow_frame", "drawable", packageName);
                var id_ccw = MainApplication.GetApplicationContext().Resources.GetIdentifier("arrow_rotate_90_ccw", "drawable", packageName);
                var id_cw = MainApplication.GetApplicationContext().Resources.GetIdentifier("arrow_rotate_90_cw", "drawable", packageName);

                var bmp_frame = BitmapFactory.DecodeResource(res, id_frame);
                var bmp_ccw = BitmapFactory.DecodeResource(res, id_ccw);
                var bmp_cw = BitmapFactory.DecodeResource(res, id_cw);

                var bmp_width = 196;
                var bmp_height = 216;

                var tmp = Bitmap.CreateBitmap(bmp_width, bmp_height, Bitmap.Config.Argb4444);
                var tmp_c = new Canvas(tmp);
                var tmp_cx = tmp_c.Width * 0.5f;
                var tmp_cy = tmp_c.Height * 0.5f;
                Drawer.DrawImage(tmp_c, bmp_frame, 256, tmp_cx, tmp_cy, 116f, 116f);
                Drawer.DrawImage(tmp_c, bmp_ccw, 274, 0, bmp_height, 80f, 80f);
                Drawer.DrawImage(tmp_c, bmp_cw, 289, bmp_width, 0, 80f, 80f);
                if (bmp_frame != null) bmp_frame.Recycle();
                if (bmp_ccw != null) bmp_ccw.Recycle();
                if (bmp_cw != null) bmp_cw.Recycle();

                RotateGuidBmp = tmp;
            }
        }

        /// <summary>
        /// Resets the editing state: the list is emptied, the photo is reset, and palette type 0 is
        /// preselected.
        /// </summary>
        private void InitParams()
        {
            MarkerList.Clear();
            TargetPhoto.Init();
            SelectingMarkerIndex = 0;

            TouchingMarkerTypeIndex = -1;
            bReadyToDeleteMarer = false;
        }

        /// <summary>
        /// Example for a width of 1080: the corner radius is (int)(1080 * 24 / 750) = 34, the
        /// marker size is (int)146.88 = 146, and the guide size is 423x466.
        /// </summary>
        private void InitLayoutParams(int width, int height)
        {
            CornerRadius = (int)(width * 24f / BaseWidthOfDesignComp);
            MarkerSize = (int)(width * 102f / BaseWidthOfDesignComp);
            GuideWSize = (int)(width * 294f / BaseWidthOfDesignComp);
            GuideHSize = (int)(width * 324f / BaseWidthOfDesignComp);
        }

        /// <summary>
        /// Lays the palette slots out left to right along the bottom edge. Example for 1080x1920:
        /// the slot width is 167, the margin is 74 and the half width is 83. The centre line is
        /// 1920 - 74 - 83 = 1763, the band runs from 1680 to 1846, and the slot centres are 157,
        /// 324 and 491.
        /// </summary>
        private void InitParamsMarkerArea(int width, int height)
        {
            MarkerAreaWidth = (int)(width * 116f / BaseWidthOfDesignComp);
            var right_margin = (int)(width * 52f / BaseWidthOfDesignComp);
            var MarkerAreaHalfWidth = (int)(MarkerAreaWidth * 0.5f);
            MarkerAreaCenterVertical = height - right_margin - MarkerAreaHalfWidth;
            MarkerAreaTop = MarkerAreaCenterVertical - MarkerAreaHalfWidth;
            MarkerAreaBottom = MarkerAreaCenterVertical + MarkerAreaHalfWidth;

            var n = MarkerVariety;
            var left = MarkerAreaHalfWidth + right_margin;
            for (var i = 0; i < n; i++)
            {
                var x = left + MarkerAreaWidth * i;
                MarkerAreaCenterHorizontal[i] = x;

                var minX = x - MarkerAreaHalfWidth;
                MarkerAreaLeft[i] = minX;

                var maxX = x + MarkerAreaHalfWidth;
                MarkerAreaRight[i] = maxX;
            }

            // Hit squares for rotating and for moving a marker extend a quarter and an eighth of
            // the view width from its centre; that is 270 and 135 px at a width of 1080.
            MarkerRotatableMargin = (int)(width * 0.25f);
            MarkerSelectableMargin = (int)(width * 0.125f);

            // The palette background is centred on the middle slot. For a width of 1080 this is
            // 167 * 3 / 2 + 74 = 324.5 px, with a half width of 285.12 px, which gives a span from
            // 39.38 to 609.62.
            var tmpCenterX = MarkerAreaWidth * n * 0.5f + right_margin;
            var left2 = tmpCenterX - width * 198f / BaseWidthOfDesignComp;
            var right2 = tmpCenterX + width * 198f / BaseWidthOfDesignComp;
            var top = MarkerAreaCenterVertical - (int)(width * 62f / BaseWidthOfDesignComp);
            var bottom = MarkerAreaCenterVertical + (int)(width * 62f / BaseWidthOfDesignComp);

            MarkerBgRect.Left = left2;
            MarkerBgRect.Top = top;
            MarkerBgRect.Right = right2;
            MarkerBgRect.Bottom = bottom;
        }

        /// <summary>
        /// Places the trash square in the bottom-right corner with the same margin as the palette.
        /// Example for 1080x1920: a width of 149 and a half width of 74 give a centre of (932,
        /// 1772) and a hit box from 858 to 1006 by 1698 to 1846.
        /// </summary>
        private void InitParamsDeleteArea(int width, int height)
        {
            MarkerDeleteAreaWidth = (int)(width * 104f / BaseWidthOfDesignComp);
            var right_margin = (int)(width * 52f / BaseWidthOfDesignComp);
            var HalfWidth = (int)(MarkerDeleteAreaWidth * 0.5f);
            MarkerDeleteAreaCenterHorizontal = width - right_margin - HalfWidth;
            MarkerDeleteAreaCenterVertical = height - right_margin - HalfWidth;
            MarkerDeleteAreaLeft = MarkerDeleteAreaCenterHorizontal - HalfWidth;
            MarkerDeleteAreaTop = MarkerDeleteAreaCenterVertical - HalfWidth;
            MarkerDeleteAreaRight = MarkerDeleteAreaCenterHorizontal + HalfWidth;
            MarkerDeleteAreaBottom = MarkerDeleteAreaCenterVertical + HalfWidth;

            var bgMargin = width * 62f / BaseWidthOfDesignComp;
            var l = MarkerDeleteAreaCenterHorizontal - bgMargin;
            var r = MarkerDeleteAreaCenterHorizontal + bgMargin;
            var t = MarkerDeleteAreaCenterVertical - bgMargin;
            var b = MarkerDeleteAreaCenterVertical + bgMargin;

            DeleteBgRect.Left = l;
            DeleteBgRect.Top = t;
            DeleteBgRect.Right = r;
            DeleteBgRect.Bottom = b;
        }

        /// <summary>
        /// Draws in order the photo, the trash area, the palette, the marker being dragged from the
        /// palette, and then the placed markers. Later items are drawn on top of earlier ones.
        /// </summary>
        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            var width_ = this.Width;
            var height = this.Height;
            if (CanvasWidth != width_ || CanvasHeight != height)
            {
                CanvasCx = width_ / 2;
                CanvasCy = height / 2;
                InitLayoutParams(width_, height);
                InitParamsMarkerArea(width_, height);
                InitParamsDeleteArea(width_, height);
                CanvasWidth = width_;
                CanvasHeight = height;
            }

            // Nothing but the layout update happens until `SetBitmap` has supplied a photo.
            if (TargetPhoto.img == null) return;

            // Runs only while a stored image dimension is 0, and sets the fit-to-view zoom as the
            // minimum and the current zoom. Example: a 1080x1920 view with a 4000x3000 image gives
            // min(0.27, 0.64) = 0.27.
            if (TargetPhoto.ImageWidth == 0 || TargetPhoto.ImageHeight == 0)
            {
                var img = TargetPhoto.img;
                TargetPhoto.ImageHeight = img.Height;
                TargetPhoto.ImageWidth = img.Width;

                var w = (float)Width / TargetPhoto.ImageWidth;
                var h = (float)Height / TargetPhoto.ImageHeight;
                ScaleListener.Min = System.Math.Min(w, h);
                _ScaleListener.ScaleFactor = ScaleListener.Min;
            }

            var scale = _ScaleListener.ScaleFactor;

            var baseScale = TargetPhoto.BaseScale * scale;
            var photo_cx = TargetPhoto.DistanceX + CanvasCx;
            var photo_cy = TargetPhoto.DistanceY + CanvasCy;
            Drawer.DrawImage(
                    canvas,
                    TargetPhoto.img,
                    0,
                    photo_cx, photo_cy,
                    baseScale, baseScale,
                    TargetPhoto.RotateDegrees
            );

            sPaint.Color = Color.Black;
            sPaint.Alpha = 196;
            canvas.DrawRoundRect(DeleteBgRect, (float)CornerRadius, (float)CornerRadius, sPaint);
            var deleteIconSize = MarkerDeleteAreaWidth;
            if (bReadyToDeleteMarer)
            {
                deleteIconSize = (int)(deleteIconSize * ExpantionRateOnSelected);
            }
            Drawer.DrawImage(canvas, DeleteBmp, 256, MarkerDeleteAreaCenterHorizontal, MarkerDeleteAreaCenterVertical, deleteIconSize, deleteIconSize);

            canvas.DrawRoundRect(MarkerBgRect, (float)CornerRadius, (float)CornerRadius, sPaint);
            var n = MarkerVariety;
            for (var i = 0; i < n; i++)
            {
                var isSelecting = (i == TouchingMarkerTypeIndex);
                var iconSize = MarkerAreaWidth;
                if (isSelecting)
                {
                    iconSize = (int)(iconSize * ExpantionRateOnSelected);
                }
                var bmp = MarkerBmpArray[i];
                Drawer.DrawImage(canvas, bmp, 256, MarkerAreaCenterHorizontal[i], MarkerAreaCenterVertical, iconSize, iconSize);
            }

            // Markers and the rotate guide are scaled by the current zoom, so they keep their size
            // relative to the photo.
            var mSize = (int)(MarkerSize * scale);
            // `TmpMarker` is drawn here only while it is not yet in `MarkerList`, such as a new
            // marker coming from the palette; placed markers are drawn in the loop below.
            if (TmpMarker != null)
            {
                var selectedIndex = TmpMarker.type;
                var degrees = TmpMarker.degrees;
                var x = TmpMarker.mx + CanvasCx + TargetPhoto.DistanceX;
                var y = TmpMarker.my + CanvasCy + TargetPhoto.DistanceY;
                var bmp = MarkerBmpArray[selectedIndex];
                Drawer.DrawImage(canvas, bmp, 256, x, y, mSize, mSize, degrees);
            }

            var gw = GuideWSize * scale;
            var gh = GuideHSize * scale;
            int cx = CanvasCx + TargetPhoto.DistanceX;
            int cy = CanvasCy + TargetPhoto.DistanceY;
            foreach (var m in MarkerList)
            {
                var selectedIndex = m.type;
                var degrees = m.degrees;
                var x = m.mx + cx;
                var y = m.my + cy;

                // The rotate guide is drawn before the marker so that the marker sits on top of
                // it, and it is turned by the same angle.
                if (m == LastMarker)
                {
                    Drawer.DrawImage(canvas, RotateGuidBmp, 256, x, y, gw, gh, degrees);
                }

                var bmp = MarkerBmpArray[selectedIndex];
                Drawer.DrawImage(canvas, bmp, 256, x, y, mSize, mSize, degrees);
            }
        }

        /// <summary>
        /// Only the bitmap is replaced; the fit zoom is recomputed in `OnDraw` only if the stored
        /// image dimensions are 0.
        /// </summary>
        public void SetBitmap(Bitmap bmp)
        {
            TargetPhoto.img = bmp;
            Invalidate();
        }

        /// <summary>
        /// The photo rotation is used both for drawing and by `Save`, which rotates the marker
        /// positions back by this angle.
        /// </summary>
        public void UpdateImageRotateDegrees(int degrees)
        {
            TargetPhoto.RotateDegrees = degrees;
            Invalidate();
        }

        /// <summary>
        /// The pinch detector sees every event first. While a pinch is active the pan is re-clamped
        /// to the new zoom and the gesture detector is skipped, so no marker moves during a zoom.
        /// </summary>
        public override bool OnTouchEvent(MotionEvent e)
        {
            _ScaleGestureDetector.OnTouchEvent(e);
            if (_ScaleListener.IsScaling)
            {
                AdjustDisplayPosition(0, 0);
                Invalidate();
                return true;
            }

            bool ret = Gesture.OnTouchEvent(e);

            var degug_log = IsDebugLog;
            var action = e.Action;
            switch (action)
            {
                // `GestureDetector` has no release callback that is used here, so releases and
                // cancels are routed to `OnUp` directly.
                case MotionEventActions.Up:
                case MotionEventActions.Cancel:
                    OnUp(e);
                    break;
            }
            Invalidate();

            if (ret) return true;
            return base.OnTouchEvent(e);
        }

        /// <summary>
        /// Decides the mode for the new gesture. A touch near `LastMarker` rotates it. Otherwise,
        /// if no marker was selected, a placed marker under the finger becomes `TmpMarker` to be
        /// moved; if one was selected, the first touch elsewhere only deselects it. Touches in a
        /// palette slot start `Palette`, and all others start `Scroll`.
        /// </summary>
        public bool OnDown(MotionEvent e)
        {
            var degug_log = IsDebugLog;
            var x = e.GetX();
            var y = e.GetY();

            if (HasRotateMarker(LastMarker, x, y))
            {
                CurrentState = State.Rotate;
                TmpMarker = LastMarker;
                return true;
            }

            if (LastMarker == null)
            {
                TmpMarker = GetTransportableMarker(x, y);
            }
            else
            {
                LastMarker = null;
            }
            var i = GetTouchingMarkerIndex(x, y);
            var bChooseMarkers = (0 <= i);
            CurrentState = bChooseMarkers ? State.Palette : State.Scroll;
            return true;
        }

        /// <summary>
        /// Finishes the gesture. A marker over the trash is removed, and a palette drag commits
        /// `TmpMarker` to the list and reports the new count. After a rotation the selection is
        /// cleared; otherwise the marker just handled becomes `LastMarker` and gets the rotate
        /// guide.
        /// </summary>
        private void OnUp(MotionEvent e)
        {
            var degug_log = IsDebugLog;
            if (bReadyToDeleteMarer) { DeleteMarker(TmpMarker); TmpMarker = null; }
            if (CurrentState == State.Palette && TmpMarker != null)
            {
                MarkerList.Add(TmpMarker);
                var count = MarkerList.Count;
                _Renderer.UpdateMarkerCount(count);
            }

            if (CurrentState == State.Rotate) LastMarker = null;
            else LastMarker = TmpMarker;

            TmpMarker = null;

            bReadyToDeleteMarer = false;
        }

        public bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY)
        {
            var degug_log = IsDebugLog;
            return true;
        }

        public void OnLongPress(MotionEvent e)
        {
            var degug_log = IsDebugLog;
        }

        /// <summary>
        /// Called for every drag step with the current point in `e2`; the trash highlight is
        /// recomputed on each step.
        /// </summary>
        public bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY)
        {
            var degug_log = IsDebugLog;
            var x = e2.GetX();
            var y = e2.GetY();

            bReadyToDeleteMarer = IsInDeleteArea(x, y);

            // `TmpMarker` was set to `LastMarker` in `OnDown`, so a rotation always has a marker
            // to turn.
            if (CurrentState == State.Rotate)
            {
                TmpMarker.degrees = CalcRotateDegrees(TmpMarker, x, y);
                return true;
            }

            if (CurrentState == State.Palette)
            {
                // While the finger stays inside a palette slot, dragging across slots only changes
                // the selected type; a marker is created once the finger leaves the palette.
                var i = GetTouchingMarkerIndex(x, y);
                if (0 <= i)
                {
                    SelectingMarkerIndex = i;
                    TmpMarker = null;
                    return true;
                }

                if (TmpMarker == null)
                {
                    TmpMarker = new Marker();
                    TmpMarker.type = SelectingMarkerIndex;
                    TmpMarker.degrees = 0;
                }
            }

            // The dragged marker is stored relative to the photo centre: the pan is taken off
            // here, and OnDraw adds it back.
            var mx = x - CanvasCx - TargetPhoto.DistanceX;
            var my = y - CanvasCy - TargetPhoto.DistanceY;
            if (TmpMarker != null)
            {
                TmpMarker.mx = mx;
                TmpMarker.my = my;
            }
            else
            {
                // With no marker under the finger, the drag pans the photo instead.
                AdjustDisplayPosition(distanceX, distanceY);
            }

            return true;
        }

        /// <summary>
        /// Moves the photo by the gesture deltas and clamps each axis to the absolute value of
        /// (half the scaled image size - half the view size). The deltas are previous minus
        /// current, so subtracting them makes the photo follow the finger. Example: ImageWidth
        /// 2000, zoom 1.08 and CanvasCx 540 give a limit of |1080 - 540| = 540, so DistanceX stays
        /// within ±540.
        /// </summary>
        private void AdjustDisplayPosition(float distanceX, float distanceY)
        {
            var max1 = System.Math.Abs(TargetPhoto.ImageWidth * _ScaleListener.ScaleFactor * 0.5f - CanvasCx);
            TargetPhoto.DistanceX -= (int)distanceX;
            var dx = System.Math.Abs(TargetPhoto.DistanceX);
            if (max1 < dx)
            {
                if (TargetPhoto.DistanceX < 0) TargetPhoto.DistanceX = -(int)max1;
                else TargetPhoto.DistanceX = (int)max1;
            }

            var max2 = System.Math.Abs(TargetPhoto.ImageHeight * _ScaleListener.ScaleFactor * 0.5f - CanvasCy);
            TargetPhoto.DistanceY -= (int)distanceY;
            var dy = System.Math.Abs(TargetPhoto.DistanceY);
            if (max2 < dy)
            {
                if (TargetPhoto.DistanceY < 0) TargetPhoto.DistanceY = -(int)max2;
                else TargetPhoto.DistanceY = (int)max2;
            }

            // The clamped pan is copied into `Marker`'s static fields.
            Marker.PhotoDx = TargetPhoto.DistanceX;
            Marker.PhotoDy = TargetPhoto.DistanceY;
        }

        public void OnShowPress(MotionEvent e)
        {
            var degug_log = IsDebugLog;
        }

        public bool OnSingleTapUp(MotionEvent e)
        {
            var degug_log = IsDebugLog;
            return true;
        }

        /// <summary>
        /// Returns the first placed marker whose centre lies strictly within
        /// `MarkerSelectableMargin` of the touch on both axes, or null. The centre is computed as
        /// offset + view centre + pan.
        /// </summary>
        private Marker GetTransportableMarker(float x, float y)
        {
            foreach (var e in MarkerList)
            {
                var minX = e.mx + CanvasCx + TargetPhoto.DistanceX - MarkerSelectableMargin;
                var maxX = e.mx + CanvasCx + TargetPhoto.DistanceX + MarkerSelectableMargin;
                if (minX < x && x < maxX)
                {
                    var minY = e.my + CanvasCy + TargetPhoto.DistanceY - MarkerSelectableMargin;
                    var maxY = e.my + CanvasCy + TargetPhoto.DistanceY + MarkerSelectableMargin;
                    if (minY < y && y < maxY)
                    {
                        return e;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Same test as `GetTransportableMarker` but with the larger `MarkerRotatableMargin`.
        /// </summary>
        private Marker GetRotatableMarker(float x, float y)
        {
            foreach (var e in MarkerList)
            {
                var minX = e.mx + CanvasCx + TargetPhoto.DistanceX - MarkerRotatableMargin;
                var maxX = e.mx + CanvasCx + TargetPhoto.DistanceX + MarkerRotatableMargin;
                if (minX < x && x < maxX)
                {
                    var minY = e.my + CanvasCy + TargetPhoto.DistanceY - MarkerRotatableMargin;
                    var maxY = e.my + CanvasCy + TargetPhoto.DistanceY + MarkerRotatableMargin;
                    if (minY < y && y < maxY)
                    {
                        return e;
                    }
                }
            }
            return null;
        }

        /// <summary>
        /// Tests only the given marker against the rotate margin, and is false for null.
        /// </summary>
        private bool HasRotateMarker(Marker m, float x, float y)
        {
            if (m == null) return false;

            var minX = m.mx + CanvasCx + TargetPhoto.DistanceX - MarkerRotatableMargin;
            var maxX = m.mx + CanvasCx + TargetPhoto.DistanceX + MarkerRotatableMargin;
            if (minX < x && x < maxX)
            {
                var minY = m.my + CanvasCy + TargetPhoto.DistanceY - MarkerRotatableMargin;
                var maxY = m.my + CanvasCy + TargetPhoto.DistanceY + MarkerRotatableMargin;
                if (minY < y && y < maxY)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// `List.Remove` returns false when the marker is not in the list, such as a palette marker
        /// dropped on the trash before it was committed. The count is reported to the renderer in
        /// either case.
        /// </summary>
        private bool DeleteMarker(Marker m)
        {
            var b = MarkerList.Remove(m);
            var count = MarkerList.Count;
            _Renderer.UpdateMarkerCount(count);
            return b;
        }

        /// <summary>
        /// Angle from the marker centre to the touch, in whole degrees truncated toward zero.
        /// Screen y grows downward, so a touch 50 px straight below the centre gives Atan2(50, 0) =
        /// 90.
        /// </summary>
        private int CalcRotateDegrees(Marker m, float x, float y)
        {
            var _x = m.mx + CanvasCx + TargetPhoto.DistanceX;
            var _y = m.my + CanvasCy + TargetPhoto.DistanceY;
            var dx = x - _x;
            var dy = y - _y;
            var angle = System.Math.Atan2(dy, dx) * 180.0 / System.Math.PI;
            return (int)angle;
        }

        private int GetTouchingMarkerIndex(float x, float y)
        {
            var minY = MarkerAreaTop;
            var maxY = MarkerAreaBottom;
            if (minY < y && y < maxY)
            {
                var n = MarkerVariety;
                for (var i = 0; i < n; i++)
                {
                    var minX = MarkerAreaLeft[i];
                    var maxX = MarkerAreaRight[i];
                    if (minX < x && x < maxX)
                    {
                        return i;
                    }
                }
            }
            return -1;
        }

        private bool IsInDeleteArea(float x, float y)
        {
            var l = MarkerDeleteAreaLeft;
            var r = MarkerDeleteAreaRight;
            if (l < x && x < r)
            {
                var t = MarkerDeleteAreaTop;
                var b = MarkerDeleteAreaBottom;
                if (t < y && y < b)
                {
                    return true;
                }
            }
            return false;
        }

        /// <summary>
        /// Rotates the point (x, y) about the centre by `degree`. In screen coordinates, 90 turns
        /// (cx + 10, cy) into (cx, cy + 10).
        /// </summary>
        private PointF GetRotatedVector(float x, float y, float centerX, float centerY, float degree)
        {
            var d = (degree / 180f) * System.Math.PI;
            var xx = x - centerX;
            var yy = y - centerY;

            var cos = System.Math.Cos(d);
            var sin = System.Math.Sin(d);
            var x2 = xx * cos - yy * sin;
            var y2 = xx * sin + yy * cos;
            x2 += centerX;
            y2 += centerY;

            return new PointF((float)x2, (float)y2);
        }

        /// <summary>
        /// Renders at the photo's own pixel size in RGB_565. Each marker offset is divided by the
        /// current zoom to bring it back to the fit zoom, then shifted by the view centre and
        /// multiplied by imageWidth / viewWidth to reach image pixels. Finally it is
        /// counter-rotated about the image centre by the photo rotation.
        /// </summary>
        public void Save()
        {
            var img = TargetPhoto.img;
            var canvasWidth = TargetPhoto.ImageWidth;
            var canvasHeight = TargetPhoto.ImageHeight;

            var tmpBmp = Bitmap.CreateBitmap(canvasWidth, canvasHeight, Bitmap.Config.Rgb565);
            var c = new Canvas(tmpBmp);

            var cx = canvasWidth / 2;
            var cy = canvasHeight / 2;
            Drawer.DrawImage(c, img, 0, cx, cy, 1, 1, 0); // Photo
            var ratio_height = (float)canvasHeight / canvasWidth;

            foreach (var m in MarkerList)
            {
                var selectedIndex = m.type;
                var bmp = MarkerBmpArray[selectedIndex];
                // Example with a 4000-wide image, a 1080-wide view, Min 0.27, zoom 0.54 and mx
                // 100: 100 / 0.54 = 185.19, then 540 + 185.19 * 0.27 = 590, then 590 * 3.7037 ≈
                // 2185 px.
                var mx = m.mx / _ScaleListener.ScaleFactor;
                var my = m.my / _ScaleListener.ScaleFactor;

                var l = CanvasCx + mx * ScaleListener.Min;
                var t = CanvasCx * ratio_height + my * ScaleListener.Min;

                var ratio = (float)canvasWidth / Width;
                var x = l * ratio;
                var y = t * ratio;

                var degrees = m.degrees + (-TargetPhoto.RotateDegrees);
                var rotatedCoordinate = GetRotatedVector(x, y, cx, cy, -TargetPhoto.RotateDegrees);
                // When Min equals view width / image width, Min * ratio is 1, so a marker keeps
                // `MarkerSize` pixels in the output.
                var w = MarkerSize * ScaleListener.Min * ratio;

                Drawer.DrawImage(c, bmp, 256, rotatedCoordinate.X, rotatedCoordinate.Y, w, w, degrees); // Marker
            }

            // `tmpBmp` is recycled as soon as `OnSaved` returns, so anything the renderer keeps
            // from it must be taken during that call.
            _Renderer.OnSaved(tmpBmp);

            c.SetBitmap(null);
            c = null;
            if (tmpBmp != null) tmpBmp.Recycle();
        }

        /// <summary>
        /// Tracks whether a pinch is active and accumulates the zoom factor, clamped to the range
        /// from `Min` to 3.
        /// </summary>
        private class ScaleListener : ScaleGestureDetector.SimpleOnScaleGestureListener
        {
            public bool IsScaling { get; set; }
            /// <summary>
            /// The initializer reads `Min` when the listener is created, which is before `OnDraw`
            /// sets the fit zoom; `OnDraw` then assigns both values.
            /// </summary>
            public float ScaleFactor { get; set; } = Min;

            private static readonly float Max = 3f;
            /// <summary>
            /// Static and written by `OnDraw` as the fit-to-view zoom, so it is shared by all
            /// listeners.
            /// </summary>
            public static float Min = 1f;

            public override bool OnScaleBegin(ScaleGestureDetector detector)
            {
                IsScaling = true;
                return base.OnScaleBegin(detector);
            }

            public override void OnScaleEnd(ScaleGestureDetector detector)
            {
                IsScaling = false;
                base.OnScaleEnd(detector);
            }

            public override bool OnScale(ScaleGestureDetector detector)
            {
                if (!IsScaling) return false;

                // The detector's factor is relative to the previous event, so the values are
                // multiplied together. Example: 0.27 * 1.1 = 0.297, and the product never goes
                // below Min or above 3.
                ScaleFactor *= detector.ScaleFactor;
                ScaleFactor = System.Math.Max(Min, ScaleFactor);
                ScaleFactor = System.Math.Min(ScaleFactor, Max);

                // Handled, so the detector's next factor is relative to this event's span.
                return true;
            }
        }
    }

}
