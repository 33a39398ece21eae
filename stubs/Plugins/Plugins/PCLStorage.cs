// Stands in for PCLStorage (FileSystem, IFolder, IFile) over System.IO: called members only.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Threading.Tasks;

namespace PCLStorage
{
    /// <summary>
    /// Only two of PCLStorage's collision options are here; the library also offers
    /// GenerateUniqueName and ReplaceExisting.
    /// </summary>
    public enum CreationCollisionOption { FailIfExists, OpenIfExists }

    /// <summary>
    /// PCLStorage also has a Read access, but here OpenAsync always opens the file for reading and
    /// writing.
    /// </summary>
    public enum FileAccess { ReadAndWrite }

    public enum ExistenceCheckResult { NotFound, FileExists, FolderExists }

    public interface IFileSystem
    {
        IFolder LocalStorage { get; }
        Task<IFolder> GetFolderFromPathAsync(string path);
        Task<IFile> GetFileFromPathAsync(string path);
    }

    public interface IFolder
    {
        Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option);
        Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option);
        Task<IFolder> GetFolderAsync(string name);
        Task<IList<IFile>> GetFilesAsync();
        Task<ExistenceCheckResult> CheckExistsAsync(string name);
    }

    public interface IFile
    {
        string Name { get; }
        string Path { get; }
        Task DeleteAsync();
        Task<Stream> OpenAsync(FileAccess fileAccess);
    }

    public static class FileSystem
    {
        public static IFileSystem Current { get; } = new LocalFileSystem();
    }

    /// <summary>The app's local storage is the personal folder (the same one the SQLite file lives in),
    /// made when missing (GetFolderPath answers "" for a personal folder that does not exist).</summary>
    class LocalFileSystem : IFileSystem
    {
        public IFolder LocalStorage => new LocalFolder(
            Environment.GetFolderPath(Environment.SpecialFolder.Personal, Environment.SpecialFolderOption.Create));

        public Task<IFolder> GetFolderFromPathAsync(string path)
            => Task.FromResult<IFolder>(Directory.Exists(path) ? new LocalFolder(path) : null);

        public Task<IFile> GetFileFromPathAsync(string path)
            => Task.FromResult<IFile>(File.Exists(path) ? new LocalFile(path) : null);
    }

    class LocalFolder : IFolder
    {
        public LocalFolder(string path) => Path = path;

        public string Path { get; }

        public Task<IFile> CreateFileAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            if (File.Exists(path))
            {
                // This is thrown at the call itself and not stored in the returned task, as the
                // library's async method would do; callers that await see the exception either
                // way.
                if (option == CreationCollisionOption.FailIfExists) throw new IOException($"File already exists: {path}");
                return Task.FromResult<IFile>(new LocalFile(path));
            }
            File.WriteAllBytes(path, new byte[0]);
            return Task.FromResult<IFile>(new LocalFile(path));
        }

        public Task<IFolder> CreateFolderAsync(string desiredName, CreationCollisionOption option)
        {
            var path = System.IO.Path.Combine(Path, desiredName);
            if (Directory.Exists(path) && option == CreationCollisionOption.FailIfExists)
                throw new IOException($"Folder already exists: {path}");
            Directory.CreateDirectory(path);
            return Task.FromResult<IFolder>(new LocalFolder(path));
        }

        public Task<IFolder> GetFolderAsync(string name)
        {
            var path = System.IO.Path.Combine(Path, name);
            if (!Directory.Exists(path)) throw new DirectoryNotFoundException(path);
            return Task.FromResult<IFolder>(new LocalFolder(path));
        }

        public Task<IList<IFile>> GetFilesAsync()
            => Task.FromResult<IList<IFile>>(Directory.GetFiles(Path).Select(f => (IFile)new LocalFile(f)).ToList());

        public Task<ExistenceCheckResult> CheckExistsAsync(string name)
        {
            var path = System.IO.Path.Combine(Path, name);
            return Task.FromResult(Directory.Exists(path) ? ExistenceCheckResult.FolderExists
                : File.Exists(path) ? ExistenceCheckResult.FileExists
                : ExistenceCheckResult.NotFound);
        }
    }

    class LocalFile : IFile
    {
        public LocalFile(string path) => Path = path;

        public string Name => System.IO.Path.GetFileName(Path);
        public string Path { get; }

        public Task DeleteAsync()
        {
            if (!File.Exists(Path)) throw new FileNotFoundException(Path);
            File.Delete(Path);
            return Task.CompletedTask;
        }

        public Task<Stream> OpenAsync(FileAccess fileAccess)
            => Task.FromResult<Stream>(File.Open(Path, FileMode.Open, System.IO.FileAccess.ReadWrite));
    }
}
