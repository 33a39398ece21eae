/*
 * Static helpers for images, views, the soft keyboard, drawables and network state. The image
 * helpers work on files directly: ResizeImage rewrites a JPEG in place at a bounded size, and
 * CreateThumbnail writes a square, center-cropped copy. GetExifOrientationAsDegrees turns an Exif
 * orientation tag into degrees. CleanupView walks a view tree and disposes the views, backgrounds
 * and animations in it, so none of them may be used afterwards.
 */
using Android.Graphics;
using Android.Views;
using SoltaRen.Consts;
using SoltaRen.Logger;
using System;
using System.IO;
using Android.Net;
using Android.Views.InputMethods;
using Android.Views.Animations;
using Android.Graphics.Drawables;
using Android.App;
using Android.Media;
using Android.Widget;
using Android.Content;
using Android.Content.Res;

namespace SoltaRen.Droid.Utils
{
    public sealed class Util
    {
        /// <summary>
        /// Upper limit, in pixels, for the longer side after ResizeImage.
        /// </summary>
        private const float BaseImageSize = 1280f;
        /// <summary>
        /// Debug logging is chosen by build type from the two BuildConfig flags.
        /// </summary>
        private static readonly bool IsDebugLog = BuildConfig.IsDebug? BuildConfig.IsShowAdapterDebugLog : BuildConfig.IsAdapterReleaseDebugLog;


        public static Android.Graphics.Bitmap GetBitmapFromResources(int resId)
        {
            return BitmapFactory.DecodeResource(MainApplication.GetApplicationContext().Resources, resId);
        }

        public static void ResizeImage(string path)
        {
            // The whole file is decoded at full size before scaling. The bitmap stays in memory,
            // so the same path can be overwritten below.
            using (var bitmap = BitmapFactory.DecodeFile(path))
            {
                float width = bitmap.Width;
                float height = bitmap.Height;

                if (IsDebugLog) DeviceLogger.Debug("Resize", $"Original Width({width}) Height({height})");

                //リサイズ
                if (width < height)
                {
                    //高さを基準に幅をリサイズ
                    if (BaseImageSize < height)
                    {
                        // Example: 3000 x 4000 gives rate 0.75, so the result is 960 x 1280.
                        var rate = width / height;
                        height = BaseImageSize;
                        width = BaseImageSize * rate;
                    }
                }
                else
                {
                    //幅を基準にリサイズ
                    if (BaseImageSize < width)
                    {
                        // Example: 4000 x 3000 gives rate 0.75, so the result is 1280 x 960.
                        // Images already within 1280 on the long side keep their size.
                        var rate = height / width;
                        height = BaseImageSize * rate;
                        width = BaseImageSize;
                    }
                }

                // Quality follows the final long side: up to 640 gives 100, up to 960 gives 90,
                // anything larger gives 85. For 1280 x 960 that is 85.
                var length = Math.Max(width, height);
                var quarity = 100;
                if (length <= 640)
                {
                    quarity = 100;
                }
                else if (length <= 960)
                {
                    quarity = 90;
                }
                else
                {
                    quarity = 85;
                }

                // FileMode.Create truncates the source file, so the original is replaced by the
                // resized JPEG.
                using (var resized = Bitmap.CreateScaledBitmap(bitmap, (int)width, (int)height, true))
                using (var fs = new FileStream(path, FileMode.Create))
                {
                    resized.Compress(Bitmap.CompressFormat.Jpeg, quarity, fs);
                }
            }
        }

        public static void CreateThumbnail(string fromPath, string toPath, int reqsize)
        {
            using (var option = new BitmapFactory.Options { InPreferredConfig = Bitmap.Config.Rgb565 })
            using (var src = BitmapFactory.DecodeFile(fromPath, option))
            using (var thumb = Bitmap.CreateBitmap(reqsize, reqsize, Bitmap.Config.Rgb565))
            using (var fs = new FileStream(toPath, FileMode.Create))
            {
                var canvas = new Canvas(thumb);
                var srcWidth = (float)src.Width;
                var srcHeight = (float)src.Height;
                var destSize = (float)reqsize;
                var widthRatio = destSize / srcWidth;
                var heightRatio = destSize / srcHeight;
                // The larger ratio scales the shorter side to exactly reqsize, so the image covers
                // the square and the overflow on the longer side is cropped.
                var maxRatio = Math.Max(widthRatio, heightRatio);

                if (IsDebugLog) DeviceLogger.Debug("CreateThumbnail", "Sim:" + maxRatio);

                // The offsets center the scaled image. For a 400 x 200 source and reqsize 100, the
                // ratio is 0.5 and the scaled size 200 x 100. X is then 50 - 100 = -50 and Y is 0,
                // trimming 50 pixels from each side.
                var calucX = (float)(destSize * 0.5f - srcWidth * maxRatio * 0.5f);
                var calucY = (float)(destSize * 0.5f - srcHeight * maxRatio * 0.5f);
                var matrix = new Matrix();
                matrix.SetScale(maxRatio, maxRatio);
                matrix.PostTranslate(calucX, calucY);

                canvas.DrawBitmap(src, matrix, null);
                thumb.Compress(Bitmap.CompressFormat.Jpeg, 80, fs);
            }
        }

        public static void CopyFile(string fromPath, string toPath)
        {
            // Overwrites toPath if it already exists.
            File.Copy(fromPath, toPath, true);
        }

        public static void CleanupView(View v)
        {
            if (IsDebugLog) DeviceLogger.Debug("CleanupView", v == null ? "View is null" : "View is " + v.ToString());

            if(v == null)
            {
                return;
            }

            // Children are cleaned before RemoveAllViewsInLayout. The count is read first and the
            // children stay attached during the loop, so the indexes remain valid.
            if (v is ViewGroup)
            {
                var viewGroup = v as ViewGroup;
                var count = viewGroup.ChildCount;
                for (var i = 0; i < count; i++)
                {
                    // 子要素に対して再帰処理
                    CleanupView(viewGroup.GetChildAt(i));
                }
                viewGroup.RemoveAllViewsInLayout();
                viewGroup.ClearFocus();
                if (viewGroup.Background != null)
                {
                    var bg = viewGroup.Background;
                    bg?.Dispose();
                    viewGroup.Background = null;
                }
                if (viewGroup.Animation != null)
                {
                    var an = viewGroup.Animation;
                    an?.Dispose();
                    viewGroup.Animation = null;
                }
                // Dispose releases the managed wrapper, so the view must not be used after this
                // call.
                viewGroup.Dispose();
                viewGroup = null;
            }
            else
            {
                v.ClearFocus();
                if (v.Background != null)
                {
                    var bg = v.Background;
                    bg?.Dispose();
                    v.Background = null;
                }
                if (v.Animation != null)
                {
                    var an = v.Animation;
                    an?.Dispose();
                    v.Animation = null;
                }
                v.Dispose();
                v = null;
            }
        }

        public static void HideSoftInput(Context context, View v)
        {
            var imm = (InputMethodManager)context.GetSystemService(Context.InputMethodService);
            // Hides the keyboard tied to v's window, with no flags.
            imm.HideSoftInputFromWindow(v.WindowToken, 0);
            if (v.IsFocused)
            {
                v.ClearFocus();
            }
        }

        public static GradientDrawable CreateGradientDrawable(double radius, Android.Graphics.Color color)
        {
            var r = (float)radius;
            // SetCornerRadii takes an x and a y radius for each of the four corners, so eight
            // equal values round every corner alike. The radius is used as given, in pixels.
            var radii = new float[8] { r, r, r, r, r, r, r, r };
            var gd = new GradientDrawable();
            gd.SetCornerRadii(radii);
            gd.SetColor(color);
            return gd;
        }

        public static int GetExifOrientationAsDegrees(string path)
        {
            try
            {
                // 一時ファイルからExif情報を読み込み
                var exif = new ExifInterface(path);
                var rot = exif.GetAttribute(ExifInterface.TagOrientation);
                if (string.IsNullOrEmpty(rot))
                {
                    rot = "0";
                }
                // A non-numeric tag makes int.Parse throw; only IOException is caught and turned
                // into 0.
                var result = int.Parse(rot);

                // Same mapping as ImageCache.GetOrientation but without caching: 90, 180 and 270
                // for the rotate codes, 0 for everything else.
                switch (result)
                {
                    case (int)Android.Media.Orientation.Rotate180:
                        return 180;
                    case (int)Android.Media.Orientation.Rotate90:
                        return 90;
                    case (int)Android.Media.Orientation.Rotate270:
                        return 270;
                    default:
                        return 0;
                }

            }
            catch (System.IO.IOException e)
            {
            }
            return 0;
        }

        public static NetworkInfo GetNetworkInfo(Context context)
        {
            // Null when context is null, the service is not a ConnectivityManager, or there is no
            // active network.
            var info = (context?.GetSystemService(Context.ConnectivityService) as ConnectivityManager)?.ActiveNetworkInfo;

            return info;
        }
    }
}
