/*
 * Process-wide, memory-bounded cache of decoded Bitmaps keyed by file path or content URI, plus a
 * separate map of rotation angles per path. The three Create methods decode an image at reduced
 * resolution. Each puts the result in the LRU cache only if no other thread has stored that key
 * first. Readers fetch it with GetImage, which treats recycled bitmaps as misses. Access to the
 * LRU cache is serialized by locking on it, and RemoveBitmapFromCache recycles a bitmap before
 * dropping it, so anyone still holding that bitmap can no longer draw it.
 */
using Android.App;
using Android.Content;
using Android.Content.PM;
using Android.Graphics;
using Android.Media;
using Android.OS;
using Android.Provider;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SoltaRen.Droid.DependencyService;
using SoltaRen.Droid.Utils;
using SoltaRen.Logger;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using SystemException = System.SystemException;

namespace SoltaRen.Droid.Utils
{
    public class ImageCache
    {

    /// <summary>
    /// Divisor applied to the memory class: the cache gets one eighth of it.
    /// </summary>
    private const int CacheSizeBoundary = 8;
    /// <summary>
    /// Created on first use of the type. The constructor queries ActivityManager through the
    /// application context, so that context must already exist.
    /// </summary>
    private static readonly ImageCache Instance = new ImageCache();
    private readonly LruCache _cache;
    /// <summary>
    /// Rotation angles in degrees, filled by GetOrientation and UpdateOrientation; kept apart from
    /// the bitmap cache and not bounded by it.
    /// </summary>
    private readonly DictionaryExt<string, int> _orientationCache;

    private class BitmapLruCache : LruCache
    {
        public BitmapLruCache(int maxSize) : base(maxSize)
        {
        }

        protected override int SizeOf(Java.Lang.Object key, Java.Lang.Object value)
        {
            // Bitmaps weigh their byte count; for example, 100 x 100 in Rgb565 at 2 bytes per
            // pixel gives 20,000. Any other value weighs 1.
            return value is Bitmap bitmap ? bitmap.ByteCount : 1;
        }
    }

    private ImageCache()
    {
        var activityManager = (ActivityManager)Android.App.Application.Context.GetSystemService(Context.ActivityService);
        var memClass=activityManager.MemoryClass;
        // Uses an eighth of the app memory class. For example, 64 MB gives 8,388,608. LruCache
        // counts entries unless SizeOf is overridden; SizeOf counts bitmap bytes here, so this number is a byte limit.
        var cacheSize = 1024*1024*memClass / CacheSizeBoundary;
        _cache = new BitmapLruCache(cacheSize);
        _orientationCache = new DictionaryExt<string, int>();
    }

    public static ImageCache GetInstance()
    {
        return Instance;
    }

    public Bitmap GetImage(string key)
    {
        // A null or empty key is a miss without touching the cache.
        if (string.IsNullOrEmpty(key))
        {
            return null;
        }
        lock (_cache)
        {
            if (_cache.Get(key) is Bitmap binder)
            {
                // A recycled bitmap cannot be drawn, so it is evicted and reported as a miss, and
                // the caller has to decode it again.
                if (!binder.IsRecycled)
                {
                    return binder;
                }
                _cache.Remove(key);
            }
            return null;
        }
    }

        public void CreateBitmapFromFileWithExifRotation(string path, bool isResizing, int resizingSize = 640)
        {
            // 16 KB scratch buffer handed to the decoder as InTempStorage.
            var qTempStorageSize = 16 * 1024;

            using (var options = new BitmapFactory.Options())
            {
                // ファイルのExif情報から回転角度を取得(イメージデータの回転対策)
                var oimpl = new ImageHelper();
                var rotationDegree = oimpl.GetExifOrientationAsDegrees(path);
                var matrix = new Matrix(); // 回転操作用
                matrix.PostRotate(rotationDegree); // 回転角度をセット
                // The first pass decodes only the bounds, so OutWidth and OutHeight are read
                // without allocating pixels.
                options.InJustDecodeBounds = true;
                BitmapFactory.DecodeFile(path, options);

                var width = options.OutWidth;
                var height = options.OutHeight;
                var sample = Math.Max(width, height) / 180; // 画像をちょうどサイズに合わせる
                // Example: a 4032 x 3024 photo gives 4032 / 180 = 22. The decoder uses a power of
                // two no larger than that, 16, which gives 252 x 189. A long side under 180 gives
                // 0, which is raised to 1 here.
                if (sample <= 0)
                {
                    sample = 1;
                }
                options.InSampleSize = sample;

                // Rgb565 stores 2 bytes per pixel with no alpha, half of what ARGB_8888 needs.
                options.InPreferredConfig = Bitmap.Config.Rgb565;
                options.InMutable = false;
                options.InJustDecodeBounds = false;

                options.InTempStorage = new byte[qTempStorageSize];
                // A file that cannot be decoded gives null, and nothing is cached.
                var bitmap = BitmapFactory.DecodeFile(path, options);
                if (bitmap == null)
                {
                    return;
                }
                // Rotation is applied to the already downsampled bitmap with filtering on; at 90
                // or 270 degrees width and height swap.
                var rotatedBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                lock (_cache)
                {
                    // Another thread may have decoded the same path meanwhile. The first stored
                    // bitmap wins, and this one is not cached.
                    if (_cache.Get(path) != null)
                    {
                        return;
                    }
                    _cache.Put(path, rotatedBitmap);
                }
            }
        }

        public void CreateBitmapWithExifRotationFromGallery(string path, bool isResizing, int resizingSize = 640)
        {
            var qTempStorageSize = 16 * 1024;
            using (var options = new BitmapFactory.Options())
            {
                var matrix = new Matrix(); 

                var imageHelper = new ImageHelper();
                var rotationDegree = imageHelper.GetExifOrientationAsDegreesFromGallery(path);
                matrix.PostRotate(rotationDegree); 

                // Requires MainApplication._Activity to be set; without it resolver is null and
                // opening the stream throws.
                var resolver = MainApplication._Activity?.ContentResolver;
                var photoUri = global::Android.Net.Uri.Parse(path);

                var sample = 0;
                // The bounds pass consumes this stream, so the pixel pass below opens a second
                // stream on the same URI.
                using (var stream = resolver.OpenInputStream(photoUri))
                {
                    options.InJustDecodeBounds = true;
                    BitmapFactory.DecodeStream(stream, null, options);

                    int width = options.OutWidth;
                    int height = options.OutHeight;
                    sample = Math.Max(width, height) / 180; 

                    if (sample <= 0)
                    {
                        sample = 1;
                    }
                }

                Bitmap bitmap = null;
                using (var stream = resolver.OpenInputStream(photoUri))
                {
                    options.InSampleSize = sample;
                    options.InPreferredConfig = Bitmap.Config.Rgb565;
                    options.InMutable = false;
                    options.InJustDecodeBounds = false;

                    options.InTempStorage = new byte[qTempStorageSize];
                    bitmap = BitmapFactory.DecodeStream(stream, null, options);
                }

                if (bitmap == null)
                {
                    return;
                }
                var rotatedBitmap = Bitmap.CreateBitmap(bitmap, 0, 0, bitmap.Width, bitmap.Height, matrix, true);
                lock (_cache)
                {
                    if (_cache.Get(path) != null)
                    {
                        return;
                    }
                    _cache.Put(path, rotatedBitmap);
                }
            }
        }

        public async Task CreateBitmapFromFile(string path, bool isResizing, int resizingSize = 640)
        {
            if (string.IsNullOrEmpty(path))
            {
                return;
            }

            var qTempStorageSize = 16 * 1024;

            using (var options = new BitmapFactory.Options())
            {
                // Downsampling happens only when isResizing is set, with resizingSize as the
                // divisor. For example, 1920 / 640 = 3, which the decoder applies as 2. A long
                // side below resizingSize gives 0, and the image decodes at full size.
                if (isResizing)
                {
                    options.InJustDecodeBounds = true;
                    await BitmapFactory.DecodeFileAsync(path, options);
                    var width = options.OutWidth;
                    var height = options.OutHeight;
                    var sample = Math.Max(width, height) / resizingSize;
                    options.InSampleSize = sample;
                }

                options.InJustDecodeBounds = false;
                options.InPreferredConfig = Bitmap.Config.Rgb565;
                options.InMutable = false;
                options.InPurgeable = true;
                options.InTempStorage = new byte[qTempStorageSize];
                // Unlike the Exif variants, this keeps the image as stored, with no rotation.
                var bitmap = await BitmapFactory.DecodeFileAsync(path, options);
                if (bitmap == null)
                {
                    return;
                }
                lock (_cache)
                {
                    if (_cache.Get(path) != null)
                    {
                        return;
                    }
                    _cache.Put(path, bitmap);
                }
            }
        }

        public void RemoveBitmapFromCache(string key)
        {
            if (string.IsNullOrEmpty(key))
            {
                return;
            }

            // Recycling frees the pixels before removal. Any view still showing this bitmap can no
            // longer draw it, and GetImage will not return it.
            lock (_cache)
            {
                (_cache.Get(key) as Bitmap)?.Recycle();
                _cache.Remove(key);
            }
        }

        public void UpdateOrientation(string key, int orientation)
        {
            // Remove-then-add replaces any earlier angle so one value is kept per key.
            if (_orientationCache.ContainsKey(key))
            {
                _orientationCache.Remove(key);
            }
            _orientationCache.Add(key, orientation);
        }

        public int GetOrientation(string key)
        {
            // A cached angle is returned without reading the file again, including a 0 stored
            // after a read failure.
            if (_orientationCache.ContainsKey(key))
            {
                return _orientationCache.Get(key);
            }
            var result = 0;
            try
            {
                var exifInterface = new ExifInterface(key);
                var rot = exifInterface.GetAttribute(ExifInterface.TagOrientation);
                if (string.IsNullOrEmpty(rot))
                {
                    rot = "0";
                }

                // Exif codes map to degrees: Rotate90, Rotate180 and Rotate270 give 90, 180 and
                // 270. Normal, mirrored and unknown codes give 0.
                switch (int.Parse(rot))
                {
                    case (int)Android.Media.Orientation.Rotate270:
                        result = 270;
                        break;
                    case (int)Android.Media.Orientation.Rotate180:
                        result = 180;
                        break;
                    case (int)Android.Media.Orientation.Rotate90:
                        result = 90;
                        break;
                    default:
                        result = 0;
                        break;
                }
            }
            catch (System.IO.IOException e)
            { }
            // Also reached after an IOException, so an unreadable file is cached as 0. A tag that
            // int.Parse rejects throws before this line and leaves nothing cached.
            _orientationCache.Add(key, result);
            return result;
        }
    }
}
