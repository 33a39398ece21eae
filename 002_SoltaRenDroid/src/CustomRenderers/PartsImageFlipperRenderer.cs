/*
 * Connects the shared parts image flipper to a native flickable view. Items and the selected item
 * flow from the element into the view on attach and on property changes. The view reports back
 * through UpdateScrollingState and OnSelectedItemChanged, because it was given this renderer at
 * construction. Every property change, related or not, ends with a redraw.
 */
using System.ComponentModel;
using SoltaRen.Controls;
using SoltaRen.Controls.Base;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.PartsImageFlipper), typeof(SoltaRen.Droid.CustomRenderers.PartsImageFlipperRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class PartsImageFlipperRenderer : ViewRenderer<PartsImageFlipper, NativeFlickablePartsImageView>
	{
		public PartsImageFlipperRenderer(Android.Content.Context context)
			: base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<PartsImageFlipper> e)
		{
			base.OnElementChanged(e);
			if (Control == null)
			{
				var control = new NativeFlickablePartsImageView(Context, this);
				SetNativeControl(control);
			}

			if (e.NewElement != null)
			{
				UpdateItemsSource();
				UpdateSelectedItem();
			}

			Control.Invalidate();
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == ImageFlipperBase<Parts>.ItemsSourceProperty.PropertyName)
				UpdateItemsSource();
			if (e.PropertyName == ImageFlipperBase<Parts>.SelectedItemProperty.PropertyName)
				UpdateSelectedItem();
			// An Invalidator change asks the native view to recompute its parameters rather than
			// re-sending the items.
			if (e.PropertyName == PartsImageFlipper.InvalidatorProperty.PropertyName)
				UpdateParameter();

			Control.Invalidate();
		}

		void UpdateItemsSource()
		{
			if (Element == null) return;
			Control.SetItemsSource(Element.ItemsSource);
		}

		void UpdateSelectedItem()
		{
			if (Element == null) return;
			Control.SetSelectedItem(Element.SelectedItem);
		}

		void UpdateParameter()
		{
			if (Element == null) return;
			Control.UpdateParameter();
		}

		public void UpdateScrollingState(bool isScrolling)
		{
			PartsImageFlipper.SetIsScrolling(Element, isScrolling);
		}

		/// <summary>
		/// Setting SelectedItem raises its property change when the value differs, which sends the
		/// same item back into the native view through UpdateSelectedItem.
		/// </summary>
		public void OnSelectedItemChanged(Parts item)
		{
			Element.SelectedItem = item;
		}
	}
}
