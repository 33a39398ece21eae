/*
 * Shows a part condition as a single icon in an inflated layout. The drawable is picked by name
 * from PartCondition.IconResourceName using the element's SelectedIndex. The icon is refreshed
 * when the element is set and whenever SelectedIndex or Invalidator changes.
 */
using SoltaRen.Consts;
using SoltaRen.Controls;

using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.PartConditionButton), typeof(SoltaRen.Droid.CustomRenderers.PartConditionButtonRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{

	public class PartConditionButtonRenderer : ViewRenderer<PartConditionButton, Android.Views.ViewGroup>
	{

		private Android.Widget.ImageView _icon;

		public PartConditionButtonRenderer(Android.Content.Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<PartConditionButton> e)
		{
			base.OnElementChanged(e);
			if(Control == null) {
				var view = Android.Views.LayoutInflater.FromContext(Context).Inflate(Resource.Layout.part_condition_selection_view, null) as Android.Views.ViewGroup;
				// If inflation does not yield a ViewGroup, the renderer returns with no native
				// control and no icon.
				if(view == null) {
					return;
				}

				_icon = view.FindViewById<Android.Widget.ImageView>(Resource.Id.part_condition_icon);
				SetNativeControl(view);
			}

			if(e.NewElement != null) {
				UpdateIndex();
			}
		}

		protected override void OnElementPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
			if(e.PropertyName == PartConditionButton.SelectedIndexProperty.PropertyName) {
				UpdateIndex();
			}
			if(e.PropertyName == PartConditionButton.InvalidatorProperty.PropertyName) {
				UpdateIndex();
			}
		}

		// ---- Private Method ----

		private void UpdateIndex()
		{
			if(Element == null) {
				return;
			}

			var packageName = MainApplication.GetApplicationContext().PackageName;
			// SelectedIndex is used directly to index IconResourceName, so it must be a valid
			// index there. A name with no matching drawable resolves to id 0.
			var drawableResourceId = MainApplication.GetApplicationContext().Resources.GetIdentifier(PartCondition.IconResourceName[Element.SelectedIndex], "drawable", packageName);
			_icon.SetImageResource(drawableResourceId);
			// Invalidate asks the container to redraw with the new icon.
			Control.Invalidate();
		}
	}
}
