/*
 * Static helpers that draw bitmaps and single-line text on a Canvas, positioned by an int flag
 * word. The low nibble picks the vertical anchor (0 centre, 1 top, 2 bottom, 3 text baseline), the
 * next nibble picks the horizontal anchor (0 centre, 1 left, 2 right), and higher bits choose
 * image sizing modes. Public overloads turn the flags into an anchor point in source units, and
 * private overloads shift the drawing so that point lands on (x, y). The Matrix, Paint and
 * StringBuilder instances are static and reused by every call.
 */
using Android.Graphics;
using System;
using System.Text;

namespace SoltaRen.Droid.Utils
{
    public class Drawer : IDrawer
    {
        //中心(指定座標を中心値とする)
        public const int PivotHorizontalCenter = 0x00;
        //左端(指定座標を左端とする)
        public const int PivotHorizontalLeft = 0x10;
        //右端(指定座標を右端とする)
        public const int PivotHorizontalRight = 0x20;
        //中央(指定座標を中間とする)
        public const int PivotVerticalCenter = 0x00;
        //上端(指定座標を上辺とする)
        public const int PivotVerticalTop = 0x01;
        //下端(指定座標を下辺とする)
        public const int PivotVerticalBottom = 0x02;
        //ベース
        public const int PivotVerticalBaseLine = 0x03;
        //指定サイズにして描画
        public const int TargetSize = 0x0100;
        //アスペクを維持して描画
        public const int KeepAspect = 0x0200;
        //拡大率を一時的に1に
        public const int CancelDisplayScale = 0x0400;
        //画像を切取って埋める
        public const int KeepAspectFill = 0x0800;
        //左上指定(指定座標を画像の左上とした位置に画像を描画)
        public const int PivotLeftTop = PivotHorizontalLeft | PivotVerticalTop;
        //中上指定(指定座標を画像の中央上とした位置に画像を描画)
        public const int PivotCenterTop = PivotHorizontalCenter | PivotVerticalTop;
        //右上指定(指定座標を画像の右上とした位置に画像を描画)
        public const int PivotRightTop = PivotHorizontalRight | PivotVerticalTop;

        //左中指定(指定座標を画像の左中とした位置に画像を描画)
        public const int PivotLeftCenter = PivotHorizontalLeft | PivotVerticalCenter;
        //中央指定(指定座標を画像の中央とした位置に画像を描画)
        public const int PivotCenter = PivotHorizontalCenter | PivotVerticalCenter;
        //右中指定(指定座標を画像の右中とした位置に画像を描画)
        public const int PivotRightCenter = PivotHorizontalRight | PivotVerticalCenter;

        //左下指定(指定座標を画像の左下とした位置に画像を描画)
        public const int PivotLeftBottom = PivotHorizontalLeft | PivotVerticalBottom;
        //中下指定(指定座標を画像の中央下とした位置に画像を描画)
        public const int PivotCenterBottom = PivotHorizontalCenter | PivotVerticalBottom;
        //右下指定(指定座標を画像の右下とした位置に画像を描画)
        public const int PivotRightBottom = PivotHorizontalRight | PivotVerticalBottom;

        //左ベース指定(指定座標をテキストの左下とした位置に文字列を描画)
        public const int PivotLeftBaseLine = PivotHorizontalLeft | PivotVerticalBaseLine;
        //中ベース指定(指定座標をテキストの中央下とした位置に文字列を描画)
        public const int PivotCenterBaseLine = PivotHorizontalCenter | PivotVerticalBaseLine;
        //右ベース指定(指定座標をテキストの右下とした位置に文字列を描画)
        public const int PivotRightBaseLine = PivotHorizontalRight | PivotVerticalBaseLine;

        private const float Half = 0.5f;
        /// <summary>
        /// Indexed by an anchor nibble: 0 gives the middle, 1 the left or top edge, 2 the right or
        /// bottom edge. With only three entries, image flags must use vertical values 0 to 2;
        /// baseline 3 is handled only on the text path.
        /// </summary>
        private static readonly float[] PivotRate = new[] { Half, 0.0f, 1.0f };
        private static readonly StringBuilder StrBuilder = new StringBuilder();
        private static readonly Matrix ImgMatrix = new Matrix();
        private static readonly Paint ImgPaint = new Paint(PaintFlags.FilterBitmap | PaintFlags.AntiAlias);
        private static readonly Paint TxtPaint = new Paint(PaintFlags.AntiAlias);

        //--------------------------------------------------
        //画像
        //--------------------------------------------------
        public static void DrawImage(Canvas c, Bitmap bmp, int flag, float x, float y)
        {
            DrawImage(c, bmp, flag, x, y, 1.0f, 1.0f, 0);
        }

        //--------------------------------------------------
        //画像
        //--------------------------------------------------
        public static void DrawImage(Canvas c, Bitmap bmp, int flag, float x, float y, float scale)
        {
            DrawImage(c, bmp, flag, x, y, scale, scale, 0);
        }

        //--------------------------------------------------
        //画像
        //--------------------------------------------------
        public static void DrawImage(Canvas c, Bitmap bmp, int flag, float x, float y, float sx, float sy)
        {
            DrawImage(c, bmp, flag, x, y, sx, sy, 0);
        }

        /// <summary>
        /// sx and sy are scale factors unless TargetSize or KeepAspectFill is set, in which case
        /// they are target pixel sizes. degrees rotates clockwise about the centre of the drawn
        /// image.
        /// </summary>
        public static void DrawImage(Canvas c, Bitmap bmp, int flag, float x, float y, float sx, float sy, int degrees)
        {
            if (bmp == null)
            {
                return;
            }
            var imgFullW = (float)bmp.Width;
            var imgFullH = (float)bmp.Height;

            //--------------------------------------------------
            //*** targetSize がある場合は拡大率をアンチスケール ***
            //--------------------------------------------------
            if ((flag & TargetSize) > 0)
            {
                // Converts a target size into a scale: a 200x100 bitmap with sx = sy = 100 gives
                // sx 0.5 and sy 1.0.
                sx = sx / imgFullW;
                sy = sy / imgFullH;
            }

            //--------------------------------------------------
            //*** keepAspect がある場合の調整 ***
            //--------------------------------------------------
            if ((flag & KeepAspect) > 0)
            {
                // 最終的な幅と高さから、アスペクト調整済みの拡大率を算出する
                var imgOrgAspect = imgFullW / imgFullH;
                var finalW = sx * imgFullW;
                var finalH = sy * imgFullH;
                var imgFinalAspect = finalW / finalH;
                // Shrinks whichever axis would stretch the image, so it fits inside the box. In
                // the example, aspect 2 against a 1:1 box keeps sx at 0.5 and sets sy to (100 / 2)
                // / 100 = 0.5, drawing 100x50.
                if (imgOrgAspect < imgFinalAspect)
                {
                    sx = (finalH * imgOrgAspect) / imgFullW;
                }
                else
                {
                    sy = (finalW / imgOrgAspect) / imgFullH;
                }
            }
            if ((flag & KeepAspectFill) > 0)
            {
                // Divides by the image size itself, so it expects target pixel sizes, and it takes
                // the larger ratio so the image covers the box. 200x100 into 100x100 gives 0.5 and
                // 1.0, so both become 1.0 and the image is drawn 200x100.
                var h1 = sx / imgFullW;
                var h2 = sy / imgFullH;

                if (h1 < h2)
                {
                    sx = h2;
                    sy = h2;
                }
                else
                {
                    sx = h1;
                    sy = h1;
                }
            }

            //--------------------------------------------------
            //*** 画像の縦、横 ***
            //--------------------------------------------------
            var intFlagX = (flag & 0x00F0) >> 4;
            var intFlagY = (flag & 0x000F);

            var counter_x = imgFullW * PivotRate[intFlagX];
            var counter_y = imgFullH * PivotRate[intFlagY];

            DrawImage(c, bmp, counter_x, counter_y, x, y, sx, sy, degrees);
        }

        private static void DrawImage(Canvas c, Bitmap bmp, float cx, float cy, float x, float y, float sx, float sy, int degrees)
        {
            if (bmp == null)
            {
                return;
            }

            // Moves the origin so the scaled anchor lands on (x, y): a 200x100 bitmap at scale 1,
            // anchored at its centre and drawn at (50, 50), starts at (-50, 0).
            x += -cx * sx;
            y += -cy * sy;

            var halfX = x + bmp.Width * sx * Half;
            var halfY = y + bmp.Height * sy * Half;

            // Reset clears the shared matrix. The order is scale, then translate, then rotate
            // about the centre of the placed image, so rotation does not move that centre.
            ImgMatrix.Reset();
            ImgMatrix.SetScale(sx, sy);
            ImgMatrix.PostTranslate(x, y);
            ImgMatrix.PostRotate(degrees, halfX, halfY);
            // Drawing happens under a lock on the bitmap and is skipped if the bitmap is already
            // recycled. This excludes a concurrent recycle only if that code locks the same
            // object.
            lock (bmp)
            {
                if (bmp.IsRecycled)
                {
                    return;
                }
                c.DrawBitmap(bmp, ImgMatrix, ImgPaint);
            }
        }
        //--------------------------------------------------
        //文字列の幅を指定文字までで打ち切り
        //--------------------------------------------------
        public static void DrawText(Canvas canvas, string msg, int flag, float x, float y, float size, Color color, int limit)
        {
            if (msg == null)
            {
                return;
            }

            var txtLen = msg.Length;

            //文字列を制限文字里で切る
            StrBuilder.Length = 0;
            StrBuilder.Append(msg);
            // Longer messages are cut to limit - 3 characters plus an ellipsis, giving exactly
            // limit characters, so Hello World with limit 8 becomes Hello.... When cutting
            // happens, limit must be at least 3 or the Length is negative.
            if (limit < txtLen)
            {
                StrBuilder.Length = limit - 3;
                StrBuilder.Append("...");
            }
            DrawText(canvas, StrBuilder.ToString(), flag, x, y, size, color);
        }

        //--------------------------------------------------
        //文字列
        //--------------------------------------------------
        public static void DrawText(Canvas canvas, string msg, int flag, float x, float y, float size, Color color)
        {
            if (msg == null)
            {
                return;
            }

            var intFlagX = (flag & 0x00F0) >> 4;
            var intFlagY = (flag & 0x000F);

            TxtPaint.TextSize = size;
            TxtPaint.Color = color;
            var metrics = TxtPaint.GetFontMetrics();
            var wOffset = TxtPaint.MeasureText(msg);
            var hOffset1 = metrics.Ascent;
            var hOffset2 = metrics.Descent;

            float counter_x = wOffset * PivotRate[intFlagX];
            float counter_y = 0.0f;
            // Ascent is negative and descent positive relative to the baseline. With ascent -30
            // and descent 8, centre gives -11 and puts the baseline 11 below y, top puts the
            // ascent line at y, bottom puts the descent line at y, and 3 leaves the baseline at y.
            switch (intFlagY)
            {
                case 0: counter_y = (hOffset1 + hOffset2) * Half; break;
                case 1: counter_y = hOffset1; break;
                case 2: counter_y = hOffset2; break;
                case 3: break;
            }

            DrawText(canvas, msg, counter_x, counter_y, x, y);
        }

        private static void DrawText(Canvas canvas, string msg, float cx, float cy, float x, float y)
        {
            // Canvas.DrawText places the text with its baseline starting at (x, y), so subtracting
            // the anchor offsets puts the chosen anchor there instead.
            x -= cx;
            y -= cy;
            canvas.DrawText(msg, x, y, TxtPaint);
        }
    }
}
