/*
 * Renders the shared button control with native text sizing. After the base renderer builds the
 * native button, the element's FontSize is applied directly and the automatic upper-casing of the
 * label is turned off.
 */
using Android.Content;
using Android.Text;

using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.ExtButton), typeof(SoltaRen.Droid.CustomRenderers.ExtButtonRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{

	public class ExtButtonRenderer : ButtonRenderer
	{

		public ExtButtonRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<Xamarin.Forms.Button> e)
		{
			base.OnElementChanged(e);

			if(Control != null) {
				// Font size
				float size = (float)Element.FontSize;
				// The Px unit treats FontSize as raw device pixels, so Android applies no density
				// or scaled-pixel conversion to it.
				Control.SetTextSize(Android.Util.ComplexUnitType.Px, size);

				//**************************
				// Button text is not forced to uppercase
				//**************************
				Control.SetAllCaps(false);
			}
		}
	}

}
