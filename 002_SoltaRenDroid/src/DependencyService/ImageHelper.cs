/*
 * Prepares camera and gallery images on Android: it shrinks files in place, makes square
 * thumbnails, builds Base64 from a rotated copy, and reads or writes the EXIF orientation, GPS
 * position and timestamp. Both bitmap paths decode twice with one BitmapFactory.Options object,
 * first for bounds only and then with a sample size. They then scale on a Canvas or with
 * CreateScaledBitmap and write the JPEG inside Task.Run. Rotation is either recorded in the EXIF
 * orientation tag or baked into the pixels of a copy. From API 24 on, gallery reads open the path
 * as a content URI through the application's ContentResolver instead of as a file.
 */
using Android.Content;
using Android.Graphics;
using Android.Media;
using Android.Net;
using Android.Runtime;
using SoltaRen.Consts;
using SoltaRen.Droid.DependencyService;
using SoltaRen.Droid.Utils;
using SoltaRen.Interfaces;
using SoltaRen.Models;
using SoltaRen.Utils;
using System;
using System.Globalization;
using System.IO;
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Internals;
using Debug = System.Diagnostics.Debug;

namespace SoltaRen.Droid.DependencyService
{
    /// <summary>
    /// 画像操作関連
    /// </summary>
    public class ImageHelper : IImageHelper
    {
        // ********************************************************************************
        // 共通定数
        // ********************************************************************************
        /// <summary>
        /// 出力ログを表示するオプション
        /// </summary>
        private static readonly bool IsDebugLog = BuildConfig.IsDebug && (false);

        // ********************************************************************************
        // 定数
        // ********************************************************************************
        //長辺サイズの最低値
        private const float BaseImageSize = 1280f;
        //長辺サイズの最低値
        private const float BaseThumbnailSize = 120f;

        //リサイズの調整用
        private const float ResizeImageSize1 = 1024f;
        /// <summary>
        /// Paired with ResizeImageSize1, this gives the fixed 1024x768 landscape or 768x1024
        /// portrait target that ResizeImage uses when the EditImageSize setting is on.
        /// </summary>
        private const float ResizeImageSize2 = 768f;

        /// <summary>
        /// サムネイルを作成
        /// </summary>
        /// <param name="originalpath">オリジナル</param>
        /// <param name="savepath">保存先</param>
        public async System.Threading.Tasks.Task CreateThumbnail(string originalpath, string savepath)
        {
            //---------------------------------------------
            //オプション生成
            //---------------------------------------------
            var options = new BitmapFactory.Options();
            // RGB_565 stores two bytes per pixel and no alpha, which is enough for JPEG output and
            // halves decode memory compared with ARGB_8888.
            options.InPreferredConfig = Bitmap.Config.Rgb565;
            options.InMutable = false;
            options.InPurgeable = true;
            // A 16 KB scratch buffer the decoder can use for this decode instead of allocating its
            // own.
            options.InTempStorage = new byte[16384];
            using (options)
            {
                //---------------------------------------------
                //ファイルからサイズを取得
                //---------------------------------------------
                options.InJustDecodeBounds = true;
                // With InJustDecodeBounds set, this decode allocates no pixels and only fills
                // OutWidth and OutHeight.
                await BitmapFactory.DecodeFileAsync(originalpath, options);
                var originalWidth = options.OutWidth;
                var originalHeight = options.OutHeight;

                // The short side divided by 120 gives the sample size. A 4000x3000 photo gives 25,
                // which the decoder rounds down to the power of two 16, for a bitmap of about
                // 250x188. A short side under 120 gives 0, which the decoder treats as 1.
                var tmpSampleSize = (int)(System.Math.Min(originalWidth, originalHeight) / BaseThumbnailSize);

                options.InJustDecodeBounds = false;
                options.InSampleSize = tmpSampleSize;

                using (var original = await BitmapFactory.DecodeFileAsync(originalpath, options))
                {
                    // The target is a fixed 120x120 RGB_565 bitmap that the scaled, centred source
                    // is drawn into.
                    using (var bmp = Bitmap.CreateBitmap((int)BaseThumbnailSize, (int)BaseThumbnailSize, Bitmap.Config.Rgb565))
                    {
                        //---------------------------------------------
                        //ファイル保管
                        //---------------------------------------------
                        using (FileStream os = new FileStream(savepath, FileMode.Create))
                        {
                            // Drawing and JPEG compression run on a pool thread. The using blocks
                            // dispose the stream and both bitmaps only after this task finishes.
                            await System.Threading.Tasks.Task.Run(() =>
                            {
                                //---------------------------------------------
                                //初期化
                                //---------------------------------------------
                                var canvas = new Canvas(bmp);
                                var w = (float)original.Width;
                                var h = (float)original.Height;

                                //---------------------------------------------
                                //スケールの算出
                                //---------------------------------------------
                                var scaleW = BaseThumbnailSize / w;
                                var scaleH = BaseThumbnailSize / h;
                                // Taking the larger scale makes the image cover the whole square.
                                // For a 250x188 decode, scaleW 0.48 and scaleH about 0.638 give
                                // 0.638, so the image is drawn about 160 wide and 120 high.
                                var scale = System.Math.Max(scaleW, scaleH);

                                var value = BaseThumbnailSize * 0.5f;

                                // The offsets centre the scaled image on the square. In the
                                // example offsetX is about 60 - 80 = -20 and offsetY is 0, so
                                // about 20 pixels fall outside on each side.
                                var offsetX = value - w * scale * 0.5f;
                                var offsetY = value - h * scale * 0.5f;

                                if (IsDebugLog)
                                {
                                    Debug.WriteLine("ImageHelper - CreateThumbnail - scale:" + scale);
                                }

                                {
                                    var matrix = new Matrix();
                                    matrix.SetScale(scale, scale);
                                    // Scale is applied first and the translation after it, so the
                                    // offsets are in thumbnail pixels.
                                    matrix.PostTranslate(offsetX, offsetY);
                                    canvas.DrawBitmap(original, matrix, null);
                                }

                                // 圧縮して、フォルダに書き込み
                                bmp.Compress(Bitmap.CompressFormat.Jpeg, 80, os);
                            });
                        }
                    }
                }
            }
        }

        /// <summary>
        /// ファイルパスから画像を読み込んでBase64文字列を取得します
        /// </summary>
        /// <param name="path"></param>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public string GetBase64FromFile(String path, int degrees)
        {
            // もとのファイルから回転させたファイルを作成
            int lastIndexOf = path.LastIndexOf("/");
            // The rotated copy goes to a file named tmp in the same folder as path and is
            // overwritten on every call. path must contain a '/', since LastIndexOf returns -1
            // otherwise and Substring rejects it.
            String FileStreamPath = path.Substring(0, lastIndexOf) + "/tmp";

            // Make a new Bitmap which has applied inputStream Image and turn degree
            using (Bitmap srcBitmap = BitmapFactory.DecodeFile(path))
            {
                // FileStreamPathにビットマップを書き出します。
                using (FileStream fileOutputStream = new FileStream(FileStreamPath, FileMode.Create))
                {
                    // 回転するための情報作成
                    Matrix matrix = new Matrix();
                    // Rotates about the source centre. CreateBitmap sizes the result to the
                    // rotated bounds, so 90 or 270 degrees swaps width and height, and filter true
                    // smooths other angles.
                    matrix.SetRotate((float)degrees, ((float)srcBitmap.Width) * 0.5f, ((float)srcBitmap.Height) * 0.5f);

                    // 回転した画像データを作成し、ファイルに書き出し
                    using (var disposeBmp = Bitmap.CreateBitmap(srcBitmap, 0, 0, srcBitmap.Width, srcBitmap.Height, matrix, true))
                    {
                        // Quality 100 keeps re-encoding loss low, because these bytes become the
                        // Base64 result.
                        disposeBmp.Compress(Bitmap.CompressFormat.Jpeg, 100, fileOutputStream);
                    }
                }
            }

            // 書き出したビットマップファイルを読み込んでBase64データを作成します
            byte[] imageByteArray;
            // The whole tmp file is read back into one array sized from its length, so the Base64
            // text holds the rotated JPEG just written, not the source file.
            using (FileStream tempFileinputStream = new FileStream(FileStreamPath, FileMode.Open))
            {
                imageByteArray = new byte[tempFileinputStream.Length];
                tempFileinputStream.Read(imageByteArray, 0, (int)tempFileinputStream.Length);
            }

            if (IsDebugLog)
            {
                Debug.WriteLine("ImageHelper - GetBase64FromFile^^ " + path + " size:" + imageByteArray.Length);
            }

            // バイナリデータをBase64文字列に変換
            return imageByteArray.ConvertByteArrayToBase64();
        }

        /// <summary>
        /// 画像の回転情報をExif情報に保存する
        /// </summary>
        /// <param name="path"></param>
        /// <param name="degrees"></param>
        /// <returns></returns>
        public bool RotateImage(String path, int degrees)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("ImageHelper - RotateImage - path=" + path + ", degree=" + degrees);
            }

            try
            {
                // Only the orientation tag changes and the pixel data stays as it is; viewers that
                // honour EXIF apply the rotation.
                var exifInterface = new ExifInterface(path);

                // Only 90, 180 and 270 map to rotation codes. Any other value, including 0, -90 or
                // 360, falls to default and sets the tag to normal.
                switch (degrees)
                {
                    //The image is rotated 90 degrees clockwise.
                    case 90:
                        //-----------------------------------
                        //java.lang.Stringに変換してから登録する必要がある
                        //-----------------------------------
                        exifInterface.SetAttribute(ExifInterface.TagOrientation, Java.Lang.Integer.ToString(ExifInterface.OrientationRotate90));
                        break;

                    //The image is rotated 180 degrees.
                    case 180:
                        //-----------------------------------
                        //java.lang.Stringに変換してから登録する必要がある
                        //-----------------------------------
                        exifInterface.SetAttribute(ExifInterface.TagOrientation, Java.Lang.Integer.ToString(ExifInterface.OrientationRotate180));
                        break;

                    //The image is rotated 270 degrees clockwise.
                    case 270:
                        //-----------------------------------
                        //java.lang.Stringに変換してから登録する必要がある
                        //-----------------------------------
                        exifInterface.SetAttribute(ExifInterface.TagOrientation, Java.Lang.Integer.ToString(ExifInterface.OrientationRotate270));
                        break;


                    default:
                        //何でも回転させない場合は0ではなく、なぜか1になる
                        exifInterface.SetAttribute(ExifInterface.TagOrientation, Java.Lang.Integer.ToString(ExifInterface.OrientationNormal));
                        break;
                }

                //-----------------------------------
                //書き直した値を保存
                //-----------------------------------
                exifInterface.SaveAttributes();
            }
            catch (IOException e)
            {
                // On an IOException the error is logged and the method goes on to return true.
                Debug.WriteLine("ImageHelper - RotateImage - IOException " + e);

                //何か失敗しているので
                //什器的に使用できないが回転さえさせなければImageWrapper.Statusで設定できる
                return true;
            }

            // Both the success path and the IOException path return true, so the result does not
            // tell callers whether the tag was written.
            return true;
        }

        /// <summary>
        /// Exif情報可にから回転情報を取得する
        /// </summary>
        /// <param name="path"></param>
        public int GetExifOrientation(string path)
        {
            try
            {
                var exifInterface = new ExifInterface(path);
                var orientation = exifInterface.GetAttribute(ExifInterface.TagOrientation);
                if (string.IsNullOrEmpty(orientation))
                {
                    // A missing tag is reported as 0, which is distinct from the code 1 that EXIF
                    // uses for normal orientation.
                    orientation = "0";
                }
                // This is the raw EXIF code, not degrees: 6 means 90, 3 means 180 and 8 means 270.
                // GetExifOrientationAsDegrees converts to angles.
                return int.Parse(orientation);
            }
            catch (IOException e)
            {
                Debug.WriteLine("ImageHelper - getExifOrientation - IOException" + e);
            }
            // Reached only after an IOException, which is reported as 0 like a missing tag.
            return 0;
        }

        /// <summary>
        /// Exif情報可にから回転情報をDegrees単位で取得する
        /// </summary>
        /// <param name="path"></param>
        public int GetExifOrientationAsDegrees(string path)
        {
            // Expects a filesystem path. Gallery content URIs go through
            // GetExifOrientationAsDegreesFromGallery, which opens them by file descriptor.
            return GetExifOrientationAsDegrees(new ExifInterface(path));
        }

        /// <summary>
        /// ギャラリーから取得した末尾がJPGでないファイルから回転情報をDegrees単位で取得する
        /// </summary>
        /// <param name="path"></param>
        public int GetExifOrientationAsDegreesFromGallery(string path)
        {
            int currentapiVersion = (int)Android.OS.Build.VERSION.SdkInt;
            // Up to API 23 the string is read as a file path. From API 24, where ExifInterface
            // also accepts a FileDescriptor, it is parsed as a content URI and opened read-only
            // through the application ContentResolver.
            if (currentapiVersion <= 23)
            {
                return GetExifOrientationAsDegrees(new ExifInterface(path));
            }
            else
            {
                var contentUri = Android.Net.Uri.Parse(path);
                var file = MainApplication.GetApplicationContext().ContentResolver.OpenFileDescriptor(contentUri, "r");
                var fd = file?.FileDescriptor;
                return GetExifOrientationAsDegrees(new ExifInterface(fd));
            }
        }

        /// <summary>
        /// Maps EXIF orientation codes to clockwise degrees: 6 gives 90, 3 gives 180 and 8 gives
        /// 270. Normal, a missing tag (read as 0) and the mirrored codes 2, 4, 5 and 7 all give 0.
        /// </summary>
        private int GetExifOrientationAsDegrees(ExifInterface ex)
        {
            try
            {
                var orientation = ex.GetAttribute(ExifInterface.TagOrientation);
                if (string.IsNullOrEmpty(orientation))
                {
                    orientation = "0";
                }
                var ori = int.Parse(orientation);
                switch (ori)
                {
                    case ExifInterface.OrientationRotate180:
                        return 180;
                    case ExifInterface.OrientationRotate90:
                        return 90;
                    case ExifInterface.OrientationRotate270:
                        return 270;
                    default:
                        return 0;
                }
            }
            catch (IOException e)
            {
                Debug.WriteLine("ImageHelper - getExifOrientation - IOException" + e);
            }
            return 0;
        }

        //位置情報を書き込みます
        public bool WriteExifInformation(String path, double latitude, double longitude)
        {
            if (IsDebugLog)
            {
                Debug.WriteLine("ImageHelper.writeExifInformation - path:" + path + ", latitude" + latitude + ", longitude:" + longitude);
            }

            try
            {
                // ExifInterface edits the tags in memory; nothing reaches the file until
                // SaveAttributes below.
                ExifInterface exif = new ExifInterface(path);

                if (IsDebugLog)
                {
                    Debug.WriteLine("ImageHelper.writeExifInformation - ExifInterface経度:" + exif.GetAttribute(ExifInterface.TagGpsLatitude));
                }
                //-------------------------------
                //経度/緯度情報
                //-------------------------------

                //TAG_GPS_LATITUDE_REF		緯度計算方法	[N：北緯、S：南緯]指定
                exif.SetAttribute(ExifInterface.TagGpsLatitude, ToExifRational(latitude));
                // The rational holds only the magnitude, so the hemisphere comes from the sign:
                // -33.9 gives S, and 0 gives N.
                exif.SetAttribute(ExifInterface.TagGpsLatitudeRef, latitude < 0 ? "S" : "N");

                //TAG_GPS_LONGITUDE_REF		経度計算方法	[E：東経、W：西経]指定
                exif.SetAttribute(ExifInterface.TagGpsLongitude, ToExifRational(longitude));
                // Longitude works the same way: negative values give W, and zero or positive
                // values give E.
                exif.SetAttribute(ExifInterface.TagGpsLongitudeRef, longitude < 0 ? "W" : "E");

                //-------------------------------
                //取得日時
                //-------------------------------
                var sdf = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", CultureInfo.InvariantCulture);
                // The timestamp is the device's local time at the moment of this call, not the
                // moment the photo was taken.
                exif.SetAttribute(ExifInterface.TagDatetime, sdf);

                //-------------------------------
                //保存
                //-------------------------------
                exif.SaveAttributes();
            }
            catch (IOException e)
            {
                Debug.WriteLine("ImageHelper.writeExifInformation IOException - " + e);
            }
            // Returns true whether or not saving succeeded; an IOException is only logged.
            return true;
        }

        /// <summary>
        /// Converts a decimal coordinate to the EXIF "deg/1,min/1,sec/1000" rational form.
        /// </summary>
        private static string ToExifRational(double value)
        {
            // The sign is dropped here because the reference tags carry it. Each step truncates,
            // so 122.5 gives 122 degrees, then 0.5 * 60 = 30 minutes and 0 seconds, producing
            // 122/1,30/1,0/1000.
            value = System.Math.Abs(value);
            var degrees = (int)value;
            value = (value - degrees) * 60;
            var minutes = (int)value;
            value = (value - minutes) * 60;
            // Seconds keep three decimals through the /1000 denominator and are truncated, so
            // 52.3456 seconds is stored as 52345/1000.
            var seconds = (int)(value * 1000);
            return degrees.ToString(CultureInfo.InvariantCulture) + "/1," + minutes.ToString(CultureInfo.InvariantCulture) + "/1," + seconds.ToString(CultureInfo.InvariantCulture) + "/1000";
        }

        //位置情報を読み込み
        public LatLng GetLocationFromExifInformation(String path)
        {
            //-----------------------------------
            //結果格納用
            //-----------------------------------
            LatLng latLng = new LatLng();

            var contentUri = Android.Net.Uri.Parse(path);
            // Api28(Android9.0)から関連するメタデータ削除対応対応
            // _Refer URL https://developer.android.com/reference/android/support/media/ExifInterface.html#getLatLong%28float%5B%5D%29
            if ((int)Android.OS.Build.VERSION.SdkInt <= 23)
            {
                using (ExifInterface exif = new ExifInterface(path))
                {
                    var buf = new float[2];
                    // GetLatLong fills buf with latitude and then longitude in decimal degrees.
                    // When the file has no GPS tags the buffer keeps its zeros, so the result is
                    // (0, 0).
                    exif.GetLatLong(buf);
                    latLng.Latitude = buf[0];
                    latLng.Longitude = buf[1];
                }
            }
            else
            {
                var file = MainApplication.GetApplicationContext().ContentResolver.OpenFileDescriptor(contentUri, "r");
                var fd = file?.FileDescriptor;
                using (ExifInterface exif = new ExifInterface(fd))
                {
                    var buf = new float[2];
                    exif.GetLatLong(buf);
                    latLng.Latitude = buf[0];
                    latLng.Longitude = buf[1];
                }
            }

            return latLng;
        }

        //-------------------------------
        //ネイティブへ画像を受け渡す
        //-------------------------------
        public async void LoadImageCache(string[] array)
        {
            // Bitmaps are created one at a time, each awaited before the next. Because this is an
            // async void method, the caller regains control at the first await and cannot wait for
            // the whole load or observe its errors.
            var cache = ImageCache.GetInstance();
            foreach (var str in array)
            {
                if (IsDebugLog)
                {
                    Debug.WriteLine("LoadImageCache:" + str + ",");
                }

                //---------------------------------------
                //640px デフォルト表示向け
                //---------------------------------------
                await cache.CreateBitmapFromFile(str, true, 640);
            }
        }

        /// <summary>
        /// 指定した画像を縮小図にして置き換える
        /// </summary>
        /// <param name="path"></param>
        public async Task ResizeImage(string path)
        {
            //---------------------------------------------
            //オプション生成
            //---------------------------------------------
            var options = new BitmapFactory.Options();
            // These are the same decode options as in CreateThumbnail: RGB_565, a 16 KB scratch
            // buffer, then a bounds pass followed by a sampled pass.
            options.InPreferredConfig = Bitmap.Config.Rgb565;
            options.InMutable = false;
            options.InPurgeable = true;
            options.InTempStorage = new byte[16384];

            using (options)
            {
                //---------------------------------------------
                //ファイルからサイズを取得
                //---------------------------------------------
                options.InJustDecodeBounds = true;
                await BitmapFactory.DecodeFileAsync(path, options);
                var vOriginalWidth = options.OutWidth;
                var vOriginalHeight = options.OutHeight;


                //---------------------------------------------
                //根本から小さくリサイズする
                //---------------------------------------------
                var MAX_SIZE = System.Math.Max(vOriginalWidth, vOriginalHeight);
                // The integer sample size is the long side divided by 1280, never below 1.
                // 4032x3024 gives 3, which the decoder rounds down to 2 for a 2016x1512 bitmap;
                // 1200x900 gives 0, which is raised to 1.
                var vSampleSize = (int)(MAX_SIZE / BaseImageSize);
                if (vSampleSize == 0)
                {
                    vSampleSize = 1;
                }

                if (IsDebugLog)
                {
                    Debug.WriteLine("ImageHelper - ResizeImage - OriginalWidth: " + vOriginalWidth + "  OriginalHeight: " + vOriginalHeight);
                }

                //---------------------------------------------
                //サイズを調整
                //---------------------------------------------
                options.InJustDecodeBounds = false;
                options.InSampleSize = vSampleSize;

                using (var vOriginal = await BitmapFactory.DecodeFileAsync(path, options))
                {
                    //---------------------------------------------
                    //デバイスで取得した元の画像、もしくは基準以上のサイズを指定
                    //---------------------------------------------
                    // -------------------- プロジェクト固有の値等を見ながらサイズ設定 --------------------

                    //縦横を比率
                    var x = (float)vOriginal.Width;
                    // x and y start as the decoded size, not the file size, and the branches below
                    // only keep or shrink them.
                    var y = (float)vOriginal.Height;

                    //サイズを決める
                    if (IsDebugLog)
                    {
                        Debug.WriteLine("ImageHelper - ResizeImage -> Base" + x + " , " + y);
                    }
                    // 画像ビュワーにより拡大表記の上限が異なる為
                    var isEditImageSize = (ApplicationManager.Instance.ApplicationSettings.EditImageSize);
                    // With EditImageSize on, an image larger than 1024x768 on both sides is set to
                    // exactly that size whatever its proportions. So 2016x1512 becomes 1024x768,
                    // and 2000x800 also becomes 1024x768; smaller images keep their size.
                    if (isEditImageSize)
                    {
                        if (x > y)
                        {
                            if (ResizeImageSize1 < x && ResizeImageSize2 < y)
                            {
                                x = SoltaRen.Droid.DependencyService.ImageHelper.ResizeImageSize1;
                                y = SoltaRen.Droid.DependencyService.ImageHelper.ResizeImageSize2;
                            }
                        }
                        else
                        {
                            // Portrait and square images land here, so 2000x2000 becomes 768x1024.
                            if (SoltaRen.Droid.DependencyService.ImageHelper.ResizeImageSize2 < x && SoltaRen.Droid.DependencyService.ImageHelper.ResizeImageSize1 < y)
                            {
                                x = SoltaRen.Droid.DependencyService.ImageHelper.ResizeImageSize2;
                                y = SoltaRen.Droid.DependencyService.ImageHelper.ResizeImageSize1;
                            }
                        }
                    }
                    else
                    {
                        // 長辺サイズが制限以下になるようサイズを再計算
                        if (x < y)
                        {
                            // Without EditImageSize the long side is capped at 1280 and the
                            // proportions are kept. A 1512x2016 decode has ratio 0.75 and becomes
                            // 960x1280; a long side of 1280 or less is left alone.
                            if (SoltaRen.Droid.DependencyService.ImageHelper.BaseImageSize < y)
                            {
                                var value = x / y;
                                y = SoltaRen.Droid.DependencyService.ImageHelper.BaseImageSize;
                                x = SoltaRen.Droid.DependencyService.ImageHelper.BaseImageSize * value;
                            }
                        }
                        else
                        {
                            // Landscape and square images cap the width instead, so 2016x1512
                            // becomes 1280x960.
                            if (SoltaRen.Droid.DependencyService.ImageHelper.BaseImageSize < x)
                            {
                                var value = y / x;
                                y = SoltaRen.Droid.DependencyService.ImageHelper.BaseImageSize * value;
                                x = SoltaRen.Droid.DependencyService.ImageHelper.BaseImageSize;
                            }
                        }
                    }

                    //サイズを比べて大きい方を見る
                    var size = System.Math.Max(x, y);

                    //640以下の場合
                    var compress = 100;
                    // JPEG quality falls as the final long side grows: up to 640 keeps 100, up to
                    // 960 uses 90, and anything larger uses 85, so the 1280x960 example is written
                    // at 85.
                    if (size <= 640f)
                    {
                        compress = 100;
                    }
                    else if (size <= 960f)
                    {
                        compress = 90;
                    }
                    else
                    {
                        compress = 85;
                    }

                    //画像をリサイズ処理
                    using (var dst = Bitmap.CreateScaledBitmap(vOriginal, (int)x, (int)y, true))
                    {
                        //---------------------------------------------
                        //ファイル保管
                        //---------------------------------------------
                        using (FileStream os = new FileStream(path, FileMode.Create))
                        {
                            // CreateScaledBitmap truncates x and y to whole pixels, and the file
                            // at path is overwritten with the new JPEG. Bitmap.Compress writes no
                            // EXIF block, so orientation or GPS tags in the original do not
                            // survive and would need writing again after this call.
                            await System.Threading.Tasks.Task.Run(() =>
                            {
                                //---------------------------------------------
                                //圧縮して、フォルダに書き込み
                                //---------------------------------------------
                                dst.Compress(Bitmap.CompressFormat.Jpeg, compress, os);
                            });
                        }
                    }
                }
            }
        }
    }
}
