/*
 * Draws one image from the shared ImageCache in the center of the view, scaled to fit and rotated
 * by a set angle. The setters store the path or the angle and invalidate the view. OnDraw reads
 * the cached bitmap for the path and, when it is not cached yet, starts a load that redraws the
 * view once done. Nothing is drawn while the path is null or empty.
 */
using System;
using Android.Content;
using Android.Graphics;
using Android.Util;
using Android.Views;
using SoltaRen.Consts;
using SoltaRen.Droid.Utils;
using SoltaRen.Utils;
using Util = SoltaRen.Utils.Util;

namespace SoltaRen.Droid.CustomViews
{
    public class NativeRotatableImageView : View
    {
        /// <summary>
        /// The size and the center are static, so all instances share them, and they are
        /// recalculated whenever a view of a different size draws.
        /// </summary>
        private static int _width;

        private static int _height;

        private static int _canvasCenterHorizontal;

        private static int _canvasCenterVertical;

        // Path
        private string _path;

        // Rotate
        private int _rotateDegrees = 0;

        // dispose
        private bool _disposing;

        public NativeRotatableImageView(Context context) : base(context)
        {
        }

        public NativeRotatableImageView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        public void SetImagePath(string path, int degrees)
        {
            _path = path;
            _rotateDegrees = degrees;

            Invalidate();
        }

        public void SetImagePath(string path)
        {
            _path = path;

            Invalidate();
        }

        public void SetRotateDegrees(int degrees)
        {
            _rotateDegrees = degrees;

            Invalidate();
        }

        protected override void OnDraw(Canvas canvas)
        {
            base.OnDraw(canvas);

            string path = _path;

            if (String.IsNullOrEmpty(path))
            {
                return;
            }

            int width = Width;
            int height = Height;

            if (_width != width || _height != height)
            {
                _canvasCenterHorizontal = (int) (width * 0.5f);
                _canvasCenterVertical = (int) (height * 0.5f);
                _width = width;
                _height = height;
            }

            Bitmap bitmap = ImageCache.GetInstance().GetImage(path);

            if (bitmap != null)
            {
                var imgWidth = bitmap.Width;
                var imgHeight = bitmap.Height;
                // At 90 or 270 degrees, width and height swap for fitting, so a 400x300 bitmap is
                // fitted as 300x400.
                if (_rotateDegrees == 90 || _rotateDegrees == 270)
                {
                    imgWidth = bitmap.Height;
                    imgHeight = bitmap.Width;
                }
                float scale = Util.GetFitScale(imgWidth, imgHeight, width, height);

                Drawer.DrawImage(canvas, bitmap, DrawParameters.Anchor.Center, _canvasCenterHorizontal,
                    _canvasCenterVertical, scale, scale, _rotateDegrees);
                return;
            }

            // A missing bitmap is loaded with resizing, and the view stays empty until LoadImage
            // redraws it.
            LoadImage(path);
        }

        private async void LoadImage(string path)
        {
            await ImageCache.GetInstance().CreateBitmapFromFile(path, true);

            // Skips the redraw when the view was disposed while the load was pending.
            if (_disposing)
            {
                return;
            }

            Invalidate();
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            _disposing = disposing;

            if (disposing)
            {
                _path = null;
            }
        }
    }
}
