/*
 * Shows the shared CheckBox control as a native Android check box and keeps its checked state in
 * sync in both directions. The native view is inflated from one of two layouts, picked by whether
 * UncheckedColor is None. When an element is attached, its text, text size, text color and checked
 * state are copied to the view. Afterwards only Text and Checked changes are pushed to the view,
 * while taps on the view flow back through CheckedChange into Element.Checked.
 */
using Android.Runtime;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using System.ComponentModel;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.CheckBox), typeof(NativeCheckBoxRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class NativeCheckBoxRenderer : ViewRenderer<Controls.CheckBox, Android.Widget.CheckBox>
    {
		public NativeCheckBoxRenderer(Android.Content.Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<Controls.CheckBox> e)
		{
			base.OnElementChanged(e);

			// The native view is built only once, so a later element swap keeps the layout picked
			// for the first element, even if its UncheckedColor differs.
			if (Control == null)
			{
				Android.Widget.CheckBox checkbox;

				if (e.NewElement.UncheckedColor == Controls.CheckBox.FrameColor.None)
				{
					checkbox = Android.Views.LayoutInflater.From(Context).Inflate(Resource.Layout.native_checkbox_no_border, null, false).JavaCast<Android.Widget.CheckBox>();
				}
				else
				{
					checkbox = Android.Views.LayoutInflater.From(Context).Inflate(Resource.Layout.native_checkbox, null, false).JavaCast<Android.Widget.CheckBox>();
				}

				checkbox.CheckedChange += CheckBoxCheckedChange;
				SetNativeControl(checkbox);
			}

			string label = e.NewElement.Text;
			Android.Graphics.Color textColor = e.NewElement.TextColor.ToAndroid();
			Control.Text = label;
			float textSize = (float)Element.TextSize;
			// Px means TextSize is applied as raw pixels, with no scaling for display density or
			// font scale.
			Control.SetTextSize(Android.Util.ComplexUnitType.Px, textSize);
			Control.SetTextColor(textColor);


			bool isChecked = e.NewElement.Checked;
			Control.Checked = isChecked;

			Control.Invalidate();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (Element == null)
			{
				return;
			}

			if (e.PropertyName == Controls.CheckBox.TextProperty.PropertyName)
			{
				Control.Text = Element.Text;
				Control.Invalidate();
			}

			if (e.PropertyName == Controls.CheckBox.CheckedProperty.PropertyName)
			{
				Control.Checked = Element.Checked;
				Control.Invalidate();
			}
		}

		private void CheckBoxCheckedChange(object sender, Android.Widget.CompoundButton.CheckedChangeEventArgs e)
		{
			// The PropertyChanged event that follows writes the same value back to
			// Control.Checked, which leaves the view as it is.
			Element.Checked = e.IsChecked;
		}
	}
}
