/*
 * Renders a square image button as a native ImageButton. Its picture is the drawable whose name
 * matches the element's Image file name without the extension. Taps run the element's Command when
 * CanExecute allows. The picture reloads when the element is set or its Image changes.
 * UpdateBackground maps the ButtonColor choice to a background drawable.
 */
using Android.Content;
using Android.Graphics;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using SoltaRen.Controls;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.SquareImageButton), typeof(SoltaRen.Droid.CustomRenderers.SquareImageButtonRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{

	public class SquareImageButtonRenderer : ViewRenderer<SquareImageButton, Android.Widget.ImageButton>
	{

		public SquareImageButtonRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<SquareImageButton> e)
		{
			base.OnElementChanged(e);
			if(Control == null) {
				var view = new Android.Widget.ImageButton(Context);
				// The click is wired once, when the control is created, so a later element reuses
				// the same handler.
				view.Click += OnClicked;
				SetNativeControl(view);
			}
			if(e.NewElement != null) {
				UpdateImage();
			}
		}

		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if(e.PropertyName == Xamarin.Forms.Button.ImageProperty.PropertyName) {
				UpdateImage();
			}
		}

		private void UpdateImage()
		{
			// The image source is converted to its file name string. A null or empty name leaves
			// the current bitmap in place.
			var imageSource = (string)((Xamarin.Forms.Button)Element)?.Image;
			if(string.IsNullOrEmpty(imageSource)) {
				return;
			}

			// Only the text before the first dot is kept, so "icon_ok.png" becomes "icon_ok",
			// which matches an Android drawable name.
			var image = imageSource.Split('.')[0];
			// Get the application context
			string packageName = (MainApplication.GetApplicationContext()).PackageName;
			var res = MainApplication.GetApplicationContext().Resources;
			int drawableResourceId = (MainApplication.GetApplicationContext()).Resources.GetIdentifier(image, "drawable", packageName);
			var bmp = BitmapFactory.DecodeResource(res, drawableResourceId);
			Control.SetImageBitmap(bmp);
		}

		private void UpdateBackground()
		{
			if(Element == null) {
				return;
			}

			int resourceID = 0;
			// Any unmatched colour falls back to the purple drawable, the same one used for
			// Purple.
			switch(Element.ButtonColor) {
				case SquareImageButton.Color.Green:
					resourceID = Resource.Drawable.square_button_bg_green;
					break;
				case SquareImageButton.Color.Blue:
					resourceID = Resource.Drawable.square_button_bg_blue;
					break;
				case SquareImageButton.Color.Purple:
					resourceID = Resource.Drawable.square_button_bg_purple;
					break;
				case SquareImageButton.Color.Orange:
					resourceID = Resource.Drawable.square_button_bg_orange;
					break;
				default:
					resourceID = Resource.Drawable.square_button_bg_purple;
					break;
			}
			Control.SetBackgroundResource(resourceID);
			Invalidate();
		}

		private void OnClicked(object sender, System.EventArgs e)
		{
			// Unlike the menu button, this handler has no enabled flag to check; CanExecute alone
			// decides whether the command runs.
			var command = ((Xamarin.Forms.Button)Element).Command;
			if(command == null) {
				return;
			}

			var param = ((Xamarin.Forms.Button)Element).CommandParameter;
			if(command.CanExecute(param)) {
				command.Execute(param);
			}
		}

	}
}
