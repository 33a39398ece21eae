/*
 * Runs image-loading Operations one at a time on a background worker that the constructor starts.
 * Callers enqueue Operations with Add, and the loop takes them in first-in, first-out order,
 * sleeping while the queue is empty. Each Operation serves its bitmap from ImageCache or decodes
 * it there with Exif rotation. It then hands the result to its callback unless it was canceled.
 */
using Android.Graphics;
using Android.Media;
using Java.Lang;
using Orientation = Android.Media.Orientation;
using DeviceLogger = SoltaRen.Logger.DeviceLogger;
using Exception = System.Exception;
using System.Threading;
using System.Collections.Generic;

namespace SoltaRen.Droid.Utils
{
    public class ImageLoader : System.IDisposable
    {
        private int _loopSleepTime;
        public bool IsCancel { get; set; }
        private Queue<Operation> Que { get; } = new Queue<Operation>();

        public ImageLoader(int loopSleepTime = 500)
        {
            _loopSleepTime = loopSleepTime;
            // The worker runs until Dispose sets IsCancel. While idle, a newly added item can wait
            // up to loopSleepTime (500 ms by default) before it starts.
            System.Threading.Tasks.Task.Run(MainLoop);
        }

        public void Add(Operation operation)
        {
            lock (Que)
            {
                Que.Enqueue(operation);
            }
        }

        private void MainLoop()
        {
            while (!IsCancel)
            {
                try
                {
                    Operation next = null;
                    lock (Que)
                    {
                        if (Que.Count > 0)
                        {
                            next = Que.Dequeue();
                        }
                    }
                    if (next == null)
                    {
                        System.Threading.Thread.Sleep(_loopSleepTime);
                        continue;
                    }
                    // Start runs on the worker thread, and so does the callback. An exception from
                    // one Operation is swallowed and the loop moves on.
                    next.Start();
                }
                catch (Exception)
                {
                }
            }
        }

        public void Dispose()
        {
            // The loop checks IsCancel only at the top of an iteration, so an Operation already
            // running finishes first.
            IsCancel = true;
            lock (Que)
            {
                Que.Clear();
            }
        }

        public class Operation
        {
            private const int TempStorageSize = 16 * 1024;
            private System.Action<Bitmap> _action;
            public string Path { get; set; }
            public bool IsCanceled { get; set; }
            public ImageCache ImgCache { get; } = ImageCache.GetInstance();

            public Operation()
            {
            }

            public void SetAction(System.Action<Bitmap> action)
            {
                _action = action;
            }

            public void Start()
            {
                if (string.IsNullOrEmpty(Path))
                {
                    Finished(null);
                    return;
                }

                var returned = ImgCache.GetImage(Path);
                if (ImgCache.GetImage(Path) != null)
                {
                    Finished(returned);
                    return;
                }

                using (var options = new BitmapFactory.Options())
                {
                    // Decodes, rotates and caches the file; if decoding failed, GetImage returns
                    // null and the callback receives null.
                    ImgCache.CreateBitmapFromFileWithExifRotation(Path, true, 120);
                    returned = ImgCache.GetImage(Path);
                }

                Finished(returned);
            }

            public void Cancel()
            {
                IsCanceled = true;
            }

            /// <summary>
            /// Cleanup runs whether or not the Operation was canceled, so the callback and path are
            /// dropped either way. Starting the same Operation again finds Path empty and reports
            /// nothing, since the callback is gone.
            /// </summary>
            private void Finished(Bitmap result)
            {
                if (!IsCanceled)
                {
                    _action?.Invoke(result);
                }

                Clean();
            }

            private void Clean()
            {
                _action = null;
                Path = null;
            }
        }
    }
}
