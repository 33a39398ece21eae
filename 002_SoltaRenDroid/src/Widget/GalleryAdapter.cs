/*
 * Grid adapter that shows images from a list of content URIs and tracks a toggled multi-selection
 * of positions. GetView reuses cell views and keeps one ViewHolder per cell. It shows a cached
 * bitmap at once and otherwise pushes an Operation onto a background loader. The loader decodes
 * the image into ImageCache with Exif rotation and posts to the main thread, then calls
 * NotifyDataSetChanged so rebound cells pick the bitmap up from the cache. Release stops the
 * loader and disposes the cells, after which the adapter cannot be bound again.
 */
using Android.Widget;
using SoltaRen.Consts;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.DependencyService;
using SoltaRen.Droid.Utils;
using SoltaRen.Logger;
using Prism.Mvvm;
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Android.Content;
using Java.Lang;
using Xamarin.Forms;
using Android.Graphics;
using System.Threading.Tasks;
using System.Threading;

namespace SoltaRen.Droid.Widget
{
    public class GalleryAdapter : ArrayAdapter
    {
        /// <summary>
        /// Positions in the order they were selected; a cell's Index is its place in this list.
        /// </summary>
        public List<int> SelectedItems = new List<int>();
        private List<string> _items = new List<string>();
        /// <summary>
        /// Static, so holders are shared by every GalleryAdapter instance, and Release on any one
        /// of them clears them all.
        /// </summary>
        private static readonly DictionaryExt<int, ViewHolder> ViewDictionary = new DictionaryExt<int, ViewHolder>();
        private ImageLoader imageLoader;

        public GalleryAdapter(Context context) : base(context, Resource.Layout.GalleryAdapterView)
        {
            // Starts the background loader at once; it polls every 500 ms while idle.
            imageLoader = new ImageLoader(this, 500);
        }

        public void AddItems(IEnumerable<string> items)
        {
            // Replaces the list without notifying, so the caller has to trigger the redraw.
            _items.Clear();
            _items.AddRange(items);
        }

        public override int Count => _items.Count;

        public string GetItemOf(int index)
        {
            return _items[index];
        }
        public void UpdateSelectedPosition(int position)
        {
            // Toggles selection. Removing a position shifts later selections down by one. For
            // example, selecting 5 then 2 gives [5, 2], and unselecting 5 moves 2 from index 1 to
            // 0.
            if (SelectedItems.Contains(position))
                SelectedItems.Remove(position);
            else
                SelectedItems.Add(position);

            NotifyDataSetChanged();
        }

        public override Android.Views.View GetView(int position, Android.Views.View convertView, ViewGroup parent)
        {
            // inflate view.
            if (convertView == null)
            {
                var inflater = LayoutInflater.FromContext(Context);
                convertView = inflater.Inflate(Resource.Layout.GalleryAdapterView, null);
            }

            // The view's hash code is the key, so each recycled cell view keeps one ViewHolder
            // across binds.
            var hash = convertView.GetHashCode();
            if (!ViewDictionary.TryGetValue(hash, out var sample))
            {
                sample = new ViewHolder { Image = convertView as GalleryGridCell };
                ViewDictionary.Add(hash, sample);
            }

            // Clears the old picture first so a recycled cell does not show another position's
            // image while loading.
            sample.Image?.SetImageBitmap(null);

            var path = position < _items.Count ? _items[position] : string.Empty;
            if (string.IsNullOrEmpty(path))
            {
                return convertView;
            }

            // 画面に表示される部分に対応する画像を取得
            if (sample.Image != null)
            {
                // IndexOf gives -1 for an unselected position, otherwise its 0-based selection
                // order.
                sample.Image.Index = SelectedItems.IndexOf(position);
            }

            var op = new Operation(sample, path);


            // Holder内の前回のOperationが未完了ならキャンセルする
            var prevOp = sample.Op;
            // Without this, the older load could paint its image into the cell after the cell was
            // rebound to another position.
            if (!(prevOp?.IsFinished ?? true))
                prevOp?.Cancel();

            // Holderに新のOperationの参照を格納
            sample.Op = op;

            var bitmap = ImageCache.GetInstance().GetImage(path);
            if (bitmap != null)
            {
                // A disposed cell is left alone; the bitmap stays cached for the next bind.
                if (!sample.Image?.IsDisposed ?? false)
                {
                    sample.Image?.SetImageBitmap(bitmap);
                    sample.Image?.PostInvalidateDelayed(100);
                }
            }
            else
            {
                // 別のスレッドで画像をキャッシュに保存
                imageLoader.Add(sample.Op);
            }
            return convertView;
        }
        public void Release()
        {
            // The loader is stopped before the holders are released, so no new job starts on a
            // released cell; a job already running is canceled through its holder.
            Operation.ClearCache();
            imageLoader.Dispose();

            foreach (var holder in ViewDictionary.Values)
            {
                holder.Release();
            }
            ViewDictionary.Clear();

            SelectedItems?.Clear();
            SelectedItems = null;

            // With _items null, Count throws, so the adapter must not be shown again.
            _items = null;
        }

        private class ViewHolder
        {
            public GalleryGridCell Image { get; set; }
            public Operation Op { get; set; }

            public void Release()
            {
                Image?.Dispose();
                Image = null;

                Op?.Cancel();
                Op = null;
            }
        }

        private class ImageLoader : IDisposable
        {
            private int loopSleepTime;
            private GalleryAdapter adapter;
            public bool IsCancel { get; set; }
            private readonly bool IsDebug = BuildConfig.IsDebug ? BuildConfig.IsShowAdapterDebugLog : BuildConfig.IsAdapterReleaseDebugLog;
            /// <summary>
            /// A stack, so the most recently requested cell loads first, ahead of cells bound
            /// earlier during a scroll.
            /// </summary>
            private Stack<Operation> Jobs { get; } = new Stack<Operation>();


            public ImageLoader(GalleryAdapter adapter, int loopSleepTime = 500)
            {
                this.loopSleepTime = loopSleepTime;
                this.adapter = adapter;

                System.Threading.Tasks.Task.Run(MainLoop);
            }

            public void Add(Operation operation)
            {
                lock (Jobs)
                {
                    Jobs.Push(operation);
                }
            }

            private void MainLoop()
            {
                while (!IsCancel)
                {
                    try
                    {
                        Operation job = null;
                        lock (Jobs)
                        {
                            if (Jobs.Any())
                                job = Jobs.Pop();
                        }
                        if (job == null)
                        {
                            System.Threading.Thread.Sleep(loopSleepTime);
                            continue;
                        }
                        // Exceptions from a job are swallowed so one bad image does not stop the
                        // loop.
                        job.Start(adapter);
                    }
                    catch (System.Exception)
                    {
                    }
                }
            }

            public void Dispose()
            {
                // The loop notices this at its next iteration, and the job in progress completes.
                IsCancel = true;
                lock (Jobs)
                {
                    Jobs.Clear();
                }
            }
        }

        private class Operation
        {
            public bool IsFinished { get; private set; }
            #region CONST

            private const int TempStorageSize = 16 * 1024;

            #endregion

            #region METHODS

            private ViewHolder Holder { get; set; }
            private string Path { get; set; }

            #endregion

            #region PROPERTIES

            public ImageCache imgCache { get; } = ImageCache.GetInstance();

            /// <summary>
            /// キャンセルされたかどうか。
            /// </summary>
            private bool IsCanceled { get; set; }

            #endregion

            #region INSTANCE MEMBERS

            /// <summary>
            /// インスタンスを初期化。
            /// </summary>
            /// <param name="holder">画像を設定する ViewHolder。</param>
            /// <param name="path">画像のパス。</param>
            public Operation(ViewHolder holder, string path)
            {
                Holder = holder;
                Path = path;
            }

            /// <summary>
            /// 処理を開始。
            /// </summary>
            public void Start(GalleryAdapter adapter)
            {
                var returned = imgCache.GetImage(Path);

                // 画像の取得に成功した場合
                if (imgCache.GetImage(Path) != null)
                {
                    Finished(returned, adapter);
                    return;
                }

                using (var _ = new BitmapFactory.Options())
                {
                    // Decodes from the content URI, rotates by Exif and caches. On failure
                    // GetImage returns null and the cell is given no bitmap.
                    imgCache.CreateBitmapWithExifRotationFromGallery(Path, true, 120);
                    returned = imgCache.GetImage(Path);
                }

                Finished(returned, adapter);
            }

            /// <summary>
            /// キャンセルする。
            /// </summary>
            public void Cancel()
            {
                IsCanceled = true;
            }

            /// <summary>
            /// 結果を画面に表示する。
            /// </summary>
            /// <param name="result">取得した画像。</param>
            private void Finished(Bitmap result, GalleryAdapter adapter)
            {
                // Nothing is posted when canceled or when the cell view is disposed; cleanup runs
                // either way.
                if (!IsCanceled)
                    if (!Holder?.Image?.IsDisposed ?? false)
                        Device.BeginInvokeOnMainThread(() =>
                        {
                            // NotifyDataSetChanged rebinds visible cells, so GetView also finds
                            // the new bitmap in the cache.
                            Holder?.Image?.SetImageBitmap(result);
                            adapter?.NotifyDataSetChanged();
                        });
                Clean();
            }

            /// <summary>
            /// アダプターから設定されたデータをクリアする。
            /// </summary>
            private void Clean()
            {
                // Drops the references so a finished Operation does not keep the holder or its
                // cell alive.
                Holder = null;
                Path = null;
            }

            #endregion

            #region STATIC MEMBERS

            public static void ClearCache()
            {
            }

            #endregion
        }
    }
}
