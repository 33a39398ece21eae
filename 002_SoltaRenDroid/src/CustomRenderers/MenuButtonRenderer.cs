/*
 * Renders a menu button as an inflated layout holding an icon, a label and a native button that
 * takes the taps. When an element is set, it copies the font and text, loads a drawable icon by
 * name, wires the click and applies the enabled colour. Later Text and IsButtonEnabled changes are
 * pushed through UpdateText and UpdateIsButtonEnabled. Disabling only greys the label, so clicks
 * run the element's Command only while IsButtonEnabled is true.
 */
using Android.Content;
using Android.Graphics;

using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using SoltaRen.Controls;
using SoltaRen.Droid.Utils;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.MenuButton), typeof(SoltaRen.Droid.CustomRenderers.MenuButtonRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{

	public class MenuButtonRenderer : ViewRenderer<MenuButton, Android.Views.ViewGroup>
	{

		private Android.Widget.ImageView _icon;
		private Android.Widget.TextView _text;
		private Android.Widget.Button _btn;

		public MenuButtonRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<MenuButton> e)
		{
			base.OnElementChanged(e);

			if(Control == null) {
				var view = Android.Views.LayoutInflater.FromContext(Context).Inflate(Resource.Layout.menubtn_layout, null) as Android.Views.ViewGroup;
				_icon = view.FindViewById(Resource.Id.menubtn_icon) as Android.Widget.ImageView;
				_text = view.FindViewById(Resource.Id.menubtn_text) as Android.Widget.TextView;
				_btn = view.FindViewById(Resource.Id.menubtn_button) as Android.Widget.Button;

				SetNativeControl(view);
			}

			// This block uses _text, _icon and _btn without null checks, so it depends on the
			// inflate above having found all three views.
			if(e.NewElement != null) {
				// Font size
				float size = (float)((Xamarin.Forms.Button)Element).FontSize;
				_text.SetTextSize(Android.Util.ComplexUnitType.Px, size);
				_text.Typeface = ((Xamarin.Forms.Button)Element).Font.ToTypeface();

				// Text take from base ( Xamarin.Forms.Button )
				_text.Text = ((Xamarin.Forms.Button)Element).Text;
				var icon = Element.Icon;
				if(!string.IsNullOrEmpty(icon)) {
					// Get the application context
					string packageName = (MainApplication.GetApplicationContext()).PackageName;
					var res = MainApplication.GetApplicationContext().Resources;
					// GetIdentifier returns 0 when this package has no drawable with that name.
					int drawableResourceId = (MainApplication.GetApplicationContext()).Resources.GetIdentifier(icon, "drawable", packageName);
					var bmp = BitmapFactory.DecodeResource(res, drawableResourceId);
					_icon.SetImageBitmap(bmp);
				}

				// Detached first so a reused control keeps a single handler for Dispose to remove.
				_btn.Click -= OnClick;
				_btn.Click += OnClick;
				// The colour is set here once. After that, only an IsButtonEnabled change
				// reapplies it; a TextColor change alone does not.
				UpdateIsButtonEnabled();
			}

		}

		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if(e.PropertyName == Xamarin.Forms.Button.TextProperty.PropertyName) {
				UpdateText();
			}
			if(e.PropertyName == MenuButton.IsButtonEnabledProperty.PropertyName) {
				UpdateIsButtonEnabled();
			}
		}


		protected override void Dispose(bool isDisposing)
		{
			base.Dispose(isDisposing);
			if(isDisposing) {
				Util.CleanupView(_icon);
				if(_btn != null) {
					// The click handler is removed before the button is passed to
					// Util.CleanupView.
					_btn.Click -= OnClick;
				}
				Util.CleanupView(_btn);
			}
		}

		private void UpdateText()
		{
			if(Element == null) {
				return;
			}
			_text.Text = (Element as Xamarin.Forms.Button).Text;
		}

		private void UpdateIsButtonEnabled()
		{
			if(Element == null) {
				return;
			}

			// The disabled state only turns the label gray. The native button stays clickable,
			// which is why OnClick checks IsButtonEnabled again.
			if(Element.IsButtonEnabled) {
				_text.SetTextColor(((Xamarin.Forms.Button)Element).TextColor.ToAndroid());
			} else {
				_text.SetTextColor(Xamarin.Forms.Color.Gray.ToAndroid());
			}
		}

		private void OnClick(object sender, System.EventArgs e)
		{
			if(Element == null) {
				return;
			}

			var isEnabled = Element.IsButtonEnabled;
			if(!isEnabled) {
				return;
			}

			var command = ((Xamarin.Forms.Button)Element).Command;
			var param = ((Xamarin.Forms.Button)Element).CommandParameter;

			// A null command is ignored. CanExecute is checked with the same CommandParameter that
			// Execute then receives.
			if(command == null) {
				return;
			}
			if(command.CanExecute(param)) {
				command.Execute(param);
			}
		}

	}

}
