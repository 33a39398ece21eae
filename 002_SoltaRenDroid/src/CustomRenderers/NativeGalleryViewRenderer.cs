/*
 * Android renderer for GalleryView that shows the device's JPEG images in a selectable grid and,
 * on long press, a scaled-down preview in a popup layer. Image content URIs are read from
 * MediaStore on a background task, and then the grid, its GalleryAdapter and the inflated popup
 * frame are built once. The element's ItemsSource holds the selected URIs: taps add or remove
 * entries and flip the adapter's mark for that position. IsShowPopup ties the popup to the
 * element: a long press sets it true, a tap on the popup sets it false, and a false value fades
 * the frame out.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.ComponentModel;
using System.Linq;
using System.Text;
using System.Threading.Tasks;
using Android.Content;
using Android.Database;
using Android.Net;
using Android.Provider;
using Android.Views;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views.Animations;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Widget;
using SoltaRen.Droid.Utils;
using Android.Widget;
using Xamarin.Forms.PlatformConfiguration;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;
using Java.Util;
using SoltaRen.Consts;

[assembly: ExportRenderer(typeof(GalleryView), typeof(NativeGalleryViewRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class NativeGalleryViewRenderer : ViewRenderer<GalleryView, ViewGroup>
    {
        /// <summary>
        /// _grid is the native control, and _frame is the popup overlay added as a second child
        /// that holds _popupImage.
        /// </summary>
        private GalleryGridView _grid;
        private ViewGroup _frame;
        private ImageView _popupImage;
        public NativeGalleryViewRenderer(Context context) : base(context)
        {
        }
        /// <summary>
        /// Because this is async void, control returns to the caller at the await, so Element is
        /// checked again afterwards in case the renderer was detached meanwhile. The Control ==
        /// null test keeps the grid from being built twice.
        /// </summary>
        protected async override void OnElementChanged(ElementChangedEventArgs<GalleryView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null)
            {
                return;
            }
            if (Control == null)
            {
                List<string> listImg = await LoadImageList();
                if (listImg == null || Element == null)
                {
                    return;
				}

                // ItemClick uses ItemsSource as the selection store (the adapter only keeps the
                // selected positions, taken from it below), so without an
                // ObservableCollection<string> no grid is built at all.
                if (!(base.Element.ItemsSource is ObservableCollection<string>))
                {
                    return;
                }
                _grid = new GalleryGridView(Context);
                _grid.Adapter = new GalleryAdapter(Context);
                ((GalleryAdapter)_grid.Adapter).AddItems(listImg);
                _grid.ItemClick += ItemClick;
                _grid.ItemLongClick += ItemLongClick;
                // Marks URIs that are already selected: each ItemsSource entry is looked up in the
                // loaded list, and entries that are not found (index -1) are skipped.
                foreach (var selected in Element.ItemsSource.Select(s => listImg.IndexOf(s)).Where(i => i >= 0))
                {
                    ((GalleryAdapter)_grid.Adapter).UpdateSelectedPosition(selected);
                }
                // The popup is inflated without attaching to this view, added with AddView after
                // SetNativeControl, and starts hidden.
                var layoutInflater = (LayoutInflater)Context.GetSystemService("layout_inflater");
                _frame = (ViewGroup)layoutInflater.Inflate(SoltaRen.Droid.Resource.Layout.gallery_popup, this, false);
                _popupImage = _frame.FindViewById<ImageView>(SoltaRen.Droid.Resource.Id.popupimage);
                _popupImage.Click += PopupImageClick;

                SetNativeControl(_grid);
                AddView(_frame);
                _frame.Visibility = ViewStates.Gone;
            }
        }

		/// <summary>
		/// Runs the MediaStore query off the UI thread and keeps rows with type image/jpeg or
		/// image/jpg and a size above zero, newest modification first. Each row's ID is appended to
		/// the external images URI, so ID 42 becomes that URI followed by /42. The strings are
		/// returned in cursor order.
		/// </summary>
		async Task<List<string>> LoadImageList()
		{
            return await Task.Run(() =>
            {
                String[] projection = { MediaStore.Images.Media.InterfaceConsts.Id };

                var retList = new List<string>();
                var selection = new StringBuilder();
                selection.AppendLine("(mime_type = ?");
                selection.AppendLine("or mime_type = ?)");
                selection.AppendLine("and _size > ?");
                // The three ? placeholders in the selection take these arguments in order.
                String[] selectionArgs = {
                     "image/jpeg",
                     "image/jpg",
                     "0"
                };
                string sortOrderBy = "date_modified DESC";
                using (var contentResolver = Context.ContentResolver)
                {
                    using (var cursor = contentResolver.Query(MediaStore.Images.Media.ExternalContentUri, projection, selection.ToString(), selectionArgs, sortOrderBy))
                    {
                        if (cursor.MoveToFirst()) {
                            int columnIndex = cursor.GetColumnIndexOrThrow(MediaStore.Images.Media.InterfaceConsts.Id);
                            do {
                                Android.Net.Uri uri = ContentUris.WithAppendedId(MediaStore.Images.Media.ExternalContentUri, cursor.GetLong(columnIndex));
                                retList.Add(uri.ToString());
                            } while (cursor.MoveToNext());
                        }
                        cursor.Close();
                        return retList;
                    }
                }
            });
        }

        /// <summary>
        /// Only IsShowPopup changes are acted on, and HidePopupImage ignores them unless the value
        /// is now false.
        /// </summary>
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);
            if(Element == null)
            {
                return;
            }
            if(e.PropertyName == GalleryView.IsShowPopupProperty.PropertyName)
            {
                HidePopupImage();
            }
        }

        /// <summary>
        /// Managed cleanup runs only on explicit disposal: handlers are detached, the adapter is
        /// released and cleared, and both views are passed to Util.CleanupView.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);
            if (!disposing)
            {
                return;
            }
            if (_popupImage != null)
            {
                _popupImage.Click -= new System.EventHandler(PopupImageClick);
            }
            SoltaRen.Droid.Utils.Util.CleanupView(_frame);
            if (_grid != null)
            {
                _grid.ItemClick -= ItemClick;
                _grid.ItemLongClick -= ItemLongClick;
                if (_grid.Adapter != null)
                {
                    (_grid.Adapter as GalleryAdapter)?.Release();
                    _grid.Adapter = null;
                }
            }
            SoltaRen.Droid.Utils.Util.CleanupView(_grid);
        }
        /// <summary>
        /// Runs after the appear animation; it detaches this handler and clears the finished
        /// animation so that the next long press attaches a fresh one.
        /// </summary>
        private void InAnimationEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            _popupImage.Animation.AnimationEnd -= InAnimationEnd;
            _popupImage.Animation = null;
        }
        /// <summary>
        /// Once the disappear animation ends, the image is hidden as well and the frame's animation
        /// is released.
        /// </summary>
        private void OutAnimationEnd(object sender, Android.Views.Animations.Animation.AnimationEndEventArgs e)
        {
            _popupImage.Visibility = ViewStates.Gone;
            _frame.Animation.AnimationEnd -= OutAnimationEnd;
            _frame.Animation = null;
        }
        /// <summary>
        /// Plays the disappear animation on the frame and hides it; it does nothing while
        /// IsShowPopup is true.
        /// </summary>
        private void HidePopupImage()
        {
            if (Element.IsShowPopup)
            {
                return;
            }
            _frame.Animation = AnimationUtils.LoadAnimation(Context, Resource.Animation.disappear_anim);
            _frame.Animation.AnimationEnd += OutAnimationEnd;
            _frame.Visibility = ViewStates.Gone;
        }
        /// <summary>
        /// Toggles one image: its URI is removed from ItemsSource if present and added otherwise.
        /// In both cases UpdateSelectedPosition flips that position's mark, so ItemsSource and the
        /// adapter stay in step.
        /// </summary>
        private void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
        {
            var adapter = _grid.Adapter as GalleryAdapter;
            if (adapter == null)
            {
                return;
            }
            var selectCount = adapter.SelectedItems.Count;
            var itemCount = Element.CurrentItemCount;
            int position = e.Position;
            var item = adapter.GetItemOf(position);
            if(Element.ItemsSource.Contains(item))
            {
                Element.ItemsSource.Remove(item);
                adapter.UpdateSelectedPosition(position);
            }
            else
            {
                Element.ItemsSource.Add(item);
                adapter.UpdateSelectedPosition(position);
            }
        }
        private void PopupImageClick(object sender, EventArgs e)
        {
            Element.IsShowPopup = false;
        }
        /// <summary>
        /// IsShowPopup is set before loading, so the element already reports the popup while the
        /// busy indicator stays up during decoding on a worker task.
        /// </summary>
        private async void ItemLongClick(object sender, AdapterView.ItemLongClickEventArgs e)
        {
            Element.IsShowPopup = true;
            MainApplication.ShowIndicator();
            int position = e.Position;
            var adapter = _grid.Adapter as GalleryAdapter;
            var path = adapter?.GetItemOf(position);
            if (string.IsNullOrEmpty(path))
            {
                return;
            }
            Bitmap bitmap;
            try
            {
                bitmap = await Task.Run(() =>
                {
                    using (BitmapFactory.Options options = new BitmapFactory.Options())
                    {
                        ContentResolver resolver = MainApplication._Activity?.ContentResolver;
                        Android.Net.Uri uri = Android.Net.Uri.Parse(path);
                        int sampleSize = 0;
                        using (System.IO.Stream inputStream = resolver.OpenInputStream(uri))
                        {
                            // The first pass reads only the dimensions, and the sample size is the
                            // longer side divided by 640. A 4000×3000 photo gives 6, which the
                            // decoder rounds down to 4, about 1000×750. Images under 640 pixels
                            // give 0 and are decoded at full size.
                            options.InJustDecodeBounds = true;
                            BitmapFactory.DecodeStream(inputStream, null, options);

                            int imageWidth = options.OutWidth;
                            int imageHeight = options.OutHeight;
                            sampleSize = System.Math.Max(imageWidth, imageHeight) / 640;
                        }
                        // A second stream is opened because the first decode consumed the first
                        // one; RGB_565 uses 2 bytes per pixel instead of 4.
                        using (System.IO.Stream inputStream = resolver.OpenInputStream(uri))
                        {
                            options.InSampleSize = sampleSize;
                            options.InPreferredConfig = Bitmap.Config.Rgb565;
                            options.InJustDecodeBounds = false;
                            return BitmapFactory.DecodeStream(inputStream, null, options);
                        }
                    }
                });
            }
            catch (Exception)
            {
                // A failure while opening or decoding hides the indicator and leaves the frame
                // unshown.
                MainApplication.HideIndicator();
                return;
            }
            _popupImage.SetImageBitmap(bitmap);
            MainApplication.HideIndicator();
            // The frame becomes visible before the appear animation starts on the image.
            _frame.Visibility = ViewStates.Visible;
            _popupImage.Animation = AnimationUtils.LoadAnimation(Context, Resource.Animation.appear_anim);
            _popupImage.Animation.AnimationEnd += InAnimationEnd;
            _popupImage.Visibility = ViewStates.Visible;
        }
        /// <summary>
        /// On the finalizer path, Dispose(false) reaches only the base disposal, because the
        /// managed cleanup requires disposing to be true.
        /// </summary>
        ~NativeGalleryViewRenderer()
        {
            Dispose(false);
        }
    }
}
