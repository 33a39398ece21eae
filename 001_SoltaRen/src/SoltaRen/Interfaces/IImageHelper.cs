/*
 * Declares image operations that work on file paths: thumbnails, resizing, rotation, Base64
 * export, EXIF orientation and coordinates, and a cache loaded from a string array. Only thumbnail
 * creation and resizing are awaited; the other members run synchronously.
 */
using System.Threading.Tasks;
using SoltaRen.Models;

namespace SoltaRen.Interfaces
{
    public interface IImageHelper
    {
        Task CreateThumbnail(string originalpath, string savepath);
        string GetBase64FromFile(string path, int degrees);
        bool RotateImage(string path, int degrees);
        int GetExifOrientation(string path);
        int GetExifOrientationAsDegrees(string path);
        bool WriteExifInformation(string path, double latitude, double longitude);
        LatLng GetLocationFromExifInformation(string path);
        void LoadImageCache(string[] elements);
        Task ResizeImage(string path);
    }
}
