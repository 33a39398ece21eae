using System;
using System.Globalization;
using System.IO;
using System.Linq;
using SoltaRen.Interfaces;
using SoltaRen.Tests.Jobs;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Platform
{
    /// <summary>002's platform services, reached as 001 reaches them (DependencyService) in a launched app: the rules the
    /// terms page, the login's culture and the photo jobs rest on.</summary>
    [Collection("Jobs")]
    public class PlatformServiceTests
    {
        [Fact]
        public void TermsAndCultureFollowTheDeviceLanguage() => Job.Run(LanguageJob);

        [Fact]
        public void PhotoFiles() => Job.Run(PhotoFilesJob);

        static T Service<T>() where T : class => Android.Host.MainThread.Invoke(() => DependencyService.Get<T>());

        static void LanguageJob()
        {
            App.Launch();
            var util = Service<IApplicationUtil>();
            var localize = Service<ILocalize>();
            string Terms(string language) => File.ReadAllText(Path.Combine(Android.Host.DeviceState.ProjectFolder, "Assets", "Terms_" + language));
            // device language -> the terms file shown, the .NET culture the app takes
            var cases = new[]
            {
                ("ja-JP", "ja", "ja-JP"), ("en-US", "en", "en-US"), ("zh-Hans-CN", "zh-Hans", "zh-CN"), ("zh-Hant-TW", "zh-Hant", "zh-TW"),
                ("zh-HK", "zh-Hant", "zh-HK"), ("fr-FR", "en", "fr-FR"), ("ms-MY", "en", "ms"), ("gsw-CH", "en", "de-CH"),
            };
            var saved = CultureInfo.CurrentUICulture;
            try
            {
                foreach (var (device, terms, culture) in cases)
                {
                    CultureInfo.CurrentUICulture = new CultureInfo(device);   // the device language (the stand-in's Locale.Default)
                    Assert.Equal((device, Terms(terms), culture), (device, util.GetAssetText("Terms_", true), localize.GetCurrentCultureInfo().Name));
                }
            }
            finally { CultureInfo.CurrentUICulture = saved; }
            Assert.Equal(Terms("en"), util.GetAssetText("Terms_en"));
        }

        /// <summary>Width and height from a JPEG's SOF header.</summary>
        static (int W, int H) Size(byte[] b)
        {
            for (int i = 2; i + 9 < b.Length; i += 2 + ((b[i + 2] << 8) | b[i + 3]))
                if (b[i + 1] >= 0xC0 && b[i + 1] <= 0xC3) return ((b[i + 7] << 8) | b[i + 8], (b[i + 5] << 8) | b[i + 6]);
            throw new InvalidDataException("no SOF");
        }

        static (int W, int H) Size(string path) => Size(File.ReadAllBytes(path));

        static void PhotoFilesJob()
        {
            App.Launch();
            var images = Service<IImageHelper>();
            var dir = Path.Combine(App.DataFolder, "photos");
            Directory.CreateDirectory(dir);
            string Jpeg(string name, int w, int h) { var p = Path.Combine(dir, name); File.Copy(App.MakeJpeg(name, w, h), p, true); return p; }

            // thumbnail: always 120 x 120, whatever the photo's shape
            foreach (var (w, h) in new[] { (3000, 2000), (480, 640), (100, 60) })
            {
                var thumb = Path.Combine(dir, $"thumb{w}");
                images.CreateThumbnail(Jpeg($"t{w}.jpg", w, h), thumb).Wait();
                Assert.Equal((w, 120, 120), (w, Size(thumb).W, Size(thumb).H));
            }

            // the photo sent (Base64): turned by the degrees given, the file itself left as it is
            var photo = Jpeg("photo.jpg", 640, 480);
            foreach (var (degrees, w, h) in new[] { (0, 640, 480), (90, 480, 640), (180, 640, 480), (270, 480, 640) })
                Assert.Equal((degrees, (w, h)), (degrees, Size(Convert.FromBase64String(images.GetBase64FromFile(photo, degrees)))));
            Assert.Equal((640, 480), Size(photo));

            // the rotation kept in EXIF: degrees -> orientation code -> degrees; any other angle is "normal"
            foreach (var (degrees, code, back) in new[] { (90, 6, 90), (180, 3, 180), (270, 8, 270), (0, 1, 0), (45, 1, 0) })
            {
                Assert.True(images.RotateImage(photo, degrees));
                Assert.Equal((degrees, code, back), (degrees, images.GetExifOrientation(photo), images.GetExifOrientationAsDegrees(photo)));
            }
            Assert.Equal(0, images.GetExifOrientationAsDegrees(Jpeg("plain.jpg", 64, 48)));

            // resize: the long side at most 1280, shape kept; with "edit image size" on, at most 1024 x 768 by orientation
            var settings = ApplicationManager.Instance.ApplicationSettings;
            foreach (var (edit, w, h, rw, rh) in new[] { (false, 3000, 4000, 960, 1280), (false, 2560, 1280, 1280, 640), (false, 640, 480, 640, 480),
                                                         (true, 4000, 3000, 1024, 768), (true, 3000, 4000, 768, 1024), (true, 2000, 700, 2000, 700) })
            {
                settings.EditImageSize = edit;
                var p = Jpeg($"r{w}x{h}.jpg", w, h);
                images.ResizeImage(p).Wait();
                Assert.Equal((edit, w, h, rw, rh), (edit, w, h, Size(p).W, Size(p).H));
            }
        }
    }
}
