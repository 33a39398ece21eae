/*
 * Shows a bold title above a red caution line, taken from an inflated layout. Title text, title
 * colour, both font sizes, caution text and caution visibility are all pushed when an element is
 * attached. After that, only IsCautionVisible is followed, so other property changes reach the
 * native views only when an element is attached again.
 */
using System.ComponentModel;
using Android.Content;
using Android.Graphics;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using Android.Views;
using Android.Widget;
using Color = Android.Graphics.Color;
using Android.Util;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.TitledLabel), typeof(SoltaRen.Droid.CustomRenderers.TitledLabelRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class TitledLabelRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<TitledLabel, ViewGroup>
	{
		TextView _title;
		TextView _sub;

		public TitledLabelRenderer(Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<TitledLabel> e)
		{
			base.OnElementChanged(e);
			if (Control == null)
			{
				ViewGroup cell = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.view_titled_label, null) as ViewGroup;

				// A missing child view only skips its styling here; SetNativeControl still runs
				// with the inflated layout.
				_title = cell?.FindViewById(Resource.Id.tv_title) as TextView;
				if (_title != null)
				{
					_title.Typeface = Typeface.DefaultBold;
				}

				_sub = cell?.FindViewById(Resource.Id.tv_sub) as TextView;
				if (_sub != null)
				{
					_sub.SetTextColor(Color.Red);
				}

				SetNativeControl(cell);
			}

			if (e.NewElement != null)
			{
				OnCautionChanged();
				OnTitleChanged();
				OnTitleColorChanged();
				// Sets the sizes of both the title and the caution line, in dip units.
				OnTitleFontSizeChanged();

				// A hidden caution uses Gone, so it takes no layout space; Visible shows it again
				// with its current text.
				CautionVisibilityChanged();
			}

			Control.Invalidate();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == TitledLabel.IsCautionVisibleProperty.PropertyName)
			{
				CautionVisibilityChanged();
			}
		}

		protected override void Dispose(bool disposing)
		{
			base.Dispose(disposing);

			if (disposing)
			{
				Util.CleanupView(_title);
				Util.CleanupView(_sub);
			}
		}

		void OnTitleChanged()
		{
			if (Element == null) return;
			_title.Text = Element.Title;
		}

		void OnTitleColorChanged()
		{
			if (Element == null) return;
			_title.SetTextColor(Element.TitleColor.ToAndroid());
		}

		void OnTitleFontSizeChanged()
		{
			if (Element == null) return;
			var titleSize = Element.TitleSize;
			_title.SetTextSize(ComplexUnitType.Dip, (float)titleSize);

			var cautionSize = Element.CautionSize;
			_sub.SetTextSize(ComplexUnitType.Dip, (float)cautionSize);
		}

		void CautionVisibilityChanged()
		{
			if (Element == null) return;
			ViewStates visibility = Element.IsCautionVisible ? ViewStates.Visible : ViewStates.Gone;
			_sub.Visibility = visibility;
		}

		void OnCautionChanged()
		{
			if (Element == null) return;
			_sub.Text = Element.Caution;
		}
	}
}
