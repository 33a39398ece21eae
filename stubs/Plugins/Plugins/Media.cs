// Stands in for Xam.Plugin.Media (CrossMedia, IMedia.TakePhotoAsync, MediaFile): the camera hands over what a driver queued
// and, with SaveToAlbum, copies it into the album.
using System;
using System.Collections.Concurrent;
using System.IO;
using System.Threading.Tasks;
using Plugin.Media.Abstractions;

namespace Plugin.Media
{
    public static class CrossMedia
    {
        static readonly CameraStandIn _camera = new CameraStandIn();

        public static IMedia Current => _camera;

        /// <summary>Driver side: the next TakePhotoAsync returns this image file, as if the user had just taken it.</summary>
        public static void Queue(string imagePath) => _camera.Photos.Enqueue(imagePath);

        class CameraStandIn : IMedia
        {
            public readonly ConcurrentQueue<string> Photos = new ConcurrentQueue<string>();

            public bool IsCameraAvailable => true;

            public bool IsTakePhotoSupported => true;

            /// <summary>The next queued image; null (the user cancelled) when nothing is queued.</summary>
            public Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options)
            {
                if (!Photos.TryDequeue(out var path)) return Task.FromResult<MediaFile>(null);
                if (options.SaveToAlbum) CopyToAlbum(path, options);
                return Task.FromResult(new MediaFile(path));
            }

            /// <summary>As the plugin does: Pictures/Directory/Name (.jpg added when it has no extension, "_1", "_2"... when
            /// taken) on shared storage, which the Android stand-in keeps in the app data folder's sdcard/.</summary>
            static void CopyToAlbum(string path, StoreCameraMediaOptions options)
            {
                var dir = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create), "sdcard", "Pictures", options.Directory ?? "");
                var name = Path.GetExtension(options.Name) == "" ? options.Name + ".jpg" : options.Name;
                var target = Path.Combine(dir, name);
                for (var i = 1; File.Exists(target); i++) target = Path.Combine(dir, $"{Path.GetFileNameWithoutExtension(name)}_{i}{Path.GetExtension(name)}");
                Directory.CreateDirectory(dir);
                File.Copy(path, target);
            }
        }
    }
}

namespace Plugin.Media.Abstractions
{
    public enum PhotoSize { Full }

    public class StoreCameraMediaOptions
    {
        public string Directory { get; set; }
        public string Name { get; set; }
        public PhotoSize PhotoSize { get; set; }
        public bool SaveToAlbum { get; set; }
    }

    public interface IMedia
    {
        bool IsCameraAvailable { get; }
        bool IsTakePhotoSupported { get; }
        Task<MediaFile> TakePhotoAsync(StoreCameraMediaOptions options);
    }

    public class MediaFile : IDisposable
    {
        readonly string _path;

        public MediaFile(string path) => _path = path;

        public Stream GetStream() => File.OpenRead(_path);

        public void Dispose()
        {
        }
    }
}
