/*
 * Gathers the platform services the shared code reaches through one interface: exiting, reading
 * asset text, a busy indicator with a query for its state, storage paths, connectivity and
 * permission checks, version strings, and file and photo handling. Only ImportPhoto and CopyFile
 * are asynchronous, and each reports its outcome as a bool.
 */
using System.Threading.Tasks;

namespace SoltaRen.Interfaces
{
    public interface IApplicationUtil
    {
        void Exit();
        string GetAssetText(string filename, bool bLocalize = false);
        void ShowIndicator();
        void HideIndicator();
        bool IsIndicatorShowing();
        string GetStoragePath(string dir);
        void OnApplicationUpdated();
        bool IsOnline();
        bool IsWifi();
        string GetVersionName();
        string GetVersionCode();
        string GetCrushLog();
        bool IsLocationGranted();
        bool IsCameraGranted();
        bool IsPhotoLibraryGranted();
        bool DoNotDisplayCameraPermissionRequestAgain();
        void DownloadPhoto(string filePath, string fileName);
        void SaveFile(byte[] binary, string dirName, string fileName, string extention = null);
        int OpenPdf(string dirName, string fileName);
        Task<bool> ImportPhoto(string fromPath, string toPath);
        Task<bool> CopyFile(string fromPath, string toPath);
        string GetSystemLanguage();
    }
}
