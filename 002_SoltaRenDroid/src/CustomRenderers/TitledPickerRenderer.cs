/*
 * Puts a picker beneath a bold black title inside an inflated layout. On first creation, it looks
 * up the title, the spacers, and the wrapper and text view the base picker renderer works with,
 * then installs the layout. On each element attach, it applies the title text and size and calls
 * the base Initialize. Height changes re-split the available height between title and wrapper.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Util;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers.Base;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Widget;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.TitledPicker), typeof(SoltaRen.Droid.CustomRenderers.TitledPickerRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class TitledPickerRenderer : PickerRendererBase<TitledPicker>
	{
		TextView _title;
		Space _spLT;
		Space _spRB;

		public TitledPickerRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<TitledPicker> e)
		{
			base.OnElementChanged(e);
			if (Control == null)
			{
				// If the layout does not inflate to a ViewGroup, setup stops before any native
				// control is installed.
				if (!(LayoutInflater.FromContext(Context).Inflate(SoltaRen.Droid.Resource.Layout.view_titled_picker, null) is ViewGroup cell)) return;

				_title = cell.FindViewById<TextView>(Resource.Id.tv_title);
				if (_title != null)
				{
					_title.Typeface = Typeface.DefaultBold;
					_title.SetTextColor(Color.Black);
				}

				// _wrapper and _picker are fields of PickerRendererBase, filled here before
				// Initialize is called on element attach.
				_wrapper = cell.FindViewById<RelativeLayout>(Resource.Id.rl_wrapper);
				_picker = cell.FindViewById<TextView>(Resource.Id.tv_primary);
				_spLT = cell.FindViewById<Space>(Resource.Id.sp_left_top);
				_spRB = cell.FindViewById<Space>(Resource.Id.sp_right_bottom);

				SetNativeControl(cell);
			}

			if (e.NewElement != null)
			{
				var size = (float)Element.TitleSize;
				_title.SetTextSize(ComplexUnitType.Dip, size);
				_title.Text = Element.Title;

				Initialize();
			}

			Control.Invalidate();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == Xamarin.Forms.VisualElement.HeightProperty.PropertyName && Element != null)
			{
				OnHeightChanged();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);
		}

		void OnHeightChanged()
		{
			// Spacer pixels are converted to device-independent units, and the remainder goes 40%
			// to the title and 60% to the wrapper, back in pixels: at density 2, height 50 and no
			// spacers, that is 40 px and 60 px.
			var scaledDensity = Context.Resources.DisplayMetrics.Density;
			var height = Element.Height - _spLT.LayoutParameters.Height / scaledDensity - _spRB.LayoutParameters.Height / scaledDensity;
			var titleHeight = (int)(height * 0.4f * scaledDensity);
			var callouHeight = (int)(height * 0.6f * scaledDensity);
			_title.LayoutParameters.Height = titleHeight;
			_wrapper.LayoutParameters.Height = callouHeight;
		}
	}
}
