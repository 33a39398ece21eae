// Stands in for Xam.Plugin.Media (CrossMedia, IMedia.TakePhotoAsync, MediaFile): the camera hands over what a driver queued.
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
                => Task.FromResult(Photos.TryDequeue(out var path) ? new MediaFile(path) : null);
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
