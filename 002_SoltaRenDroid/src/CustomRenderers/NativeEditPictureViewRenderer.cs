/*
 * Connects an EditPictureView element to a NativeEditPictureView control that edits a stored
 * picture. An Invalidator change reloads the bitmap from ImagePath and applies the rotation. A
 * Trigger change asks the control to save, and the control calls OnSaved back with the result.
 * OnSaved overwrites the file at the last loaded path and reports the outcome through
 * EditPictureView.OnPictureSaved. Marker counts from the control are passed on to the element the
 * same way.
 */
using Android.Content;
using Android.Graphics;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using SoltaRen.Controls;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.EditPictureView), typeof(SoltaRen.Droid.CustomRenderers.NativeEditPictureViewRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class NativeEditPictureViewRenderer : ViewRenderer<EditPictureView, NativeEditPictureView>
	{

		/// <summary>
		/// This is the last path loaded by UpdateImage and the place OnSaved writes to; if nothing
		/// has been loaded yet, a save reports failure.
		/// </summary>
		private string _path;

		// -------- Constructors --------

		public NativeEditPictureViewRenderer(Context context) : base(context)
		{
		}

		// -------- Overrides --------

		protected override void OnElementChanged(ElementChangedEventArgs<EditPictureView> e)
		{
			base.OnElementChanged(e);
			if(Control == null) {
				var view = new NativeEditPictureView(Context, this);
				SetNativeControl(view);
			}
		}

		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if(e.PropertyName == EditPictureView.InvalidatorProperty.PropertyName) {
				UpdateImage();
				UpdateRotateDegrees(sender);
			}
			if(e.PropertyName == EditPictureView.TriggerProperty.PropertyName) {
				Save();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
			_path = null;
		}

		// -------- Private Methods --------

		private void UpdateImage()
		{
			if(Element == null) {
				return;
			}

			var path = Element.ImagePath;
			if(path == null) {
				return;
			}

			_path = path;
			// RGB_565 stores two bytes per pixel, and a mutable bitmap can be drawn onto after
			// decoding.
			var option = new BitmapFactory.Options
			{
				InPreferredConfig = Bitmap.Config.Rgb565,
				InMutable = true
			};
			var bmp = BitmapFactory.DecodeFile(_path, option);
			Control.SetBitmap(bmp);
		}

		private void UpdateRotateDegrees(object sender)
		{
			if(sender == null) {
				return;
			}
			// The rotation is read from the sender rather than from Element. If the sender is not
			// an EditPictureView, the result is null and the rotation is left unchanged.
			var degrees = (sender as EditPictureView)?.ImageRotateDegrees;
			if(degrees == null) {
				return;
			}
			Control.UpdateImageRotateDegrees((int)degrees);
		}

		private void Save()
		{
			Control.Save();
		}

		// -------- for callback --------

		public void OnSaved(Bitmap bmp)
		{
			var path = _path;
			if(bmp == null || string.IsNullOrEmpty(path)) {
				EditPictureView.OnPictureSaved(Element, false);
				return;
			}

			// FileMode.Create truncates any existing file, so the image at the loaded path is
			// replaced by a JPEG at quality 75.
			using(var stream = new System.IO.FileStream(path, System.IO.FileMode.Create)) {
				bmp.Compress(Bitmap.CompressFormat.Jpeg, 75, stream);
			}
			// The cached bitmap for this path is removed only after the new file has been written.
			ImageCache.GetInstance().RemoveBitmapFromCache(_path);
			EditPictureView.OnPictureSaved(Element, true);
		}

		public void UpdateMarkerCount(int count)
		{
			EditPictureView.UpdateMarkerCount(Element, count);
		}

	}

}
