/*
 * Binds RemanPartsImageFlipper to NativeFlickableRemanPartsImageView. ItemsSource and SelectedItem
 * are pushed into the native view on attach and whenever they change. An Invalidator change asks
 * the view to recompute via UpdateParameter, and every property change ends in a redraw. The
 * native view holds this renderer and calls back with scrolling state and newly selected parts. A
 * selection it reports is set on the element, and the resulting property change pushes it back
 * into the native view.
 */
using System;
using System.ComponentModel;
using Android.Content;
using SoltaRen.Controls;
using SoltaRen.Controls.Base;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.RemanPartsImageFlipper), typeof(SoltaRen.Droid.CustomRenderers.NativeFlickableRemanPartsImageViewRenderer))]

namespace SoltaRen.Droid.CustomRenderers {
	
	public class NativeFlickableRemanPartsImageViewRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<RemanPartsImageFlipper, NativeFlickableRemanPartsImageView> {
		
		public NativeFlickableRemanPartsImageViewRenderer(Context context) : base (context) {
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<RemanPartsImageFlipper> e) {
			
			base.OnElementChanged(e);
			
			// The native view is created once, and later element changes reuse it.
			if (Control == null) {
				
				var nativeControl = new NativeFlickableRemanPartsImageView(Context, this);
				
				SetNativeControl(nativeControl);
			}
			
			if (e.NewElement != null) {
				UpdateItemsSource();
				UpdateSelectedItem();
			}
			
			Control.Invalidate();
			
			return;
		}
		
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			
			base.OnElementPropertyChanged(sender, e);
			
			if (e.PropertyName == ImageFlipperBase<RemanPartMaster>.ItemsSourceProperty.PropertyName) {
				UpdateItemsSource();
			}
			
			if (e.PropertyName == ImageFlipperBase<RemanPartMaster>.SelectedItemProperty.PropertyName) {
				UpdateSelectedItem();
			}
			
			if (e.PropertyName == RemanPartsImageFlipper.InvalidatorProperty.PropertyName) {
				UpdateParameter();
			}
			
			// Runs for every element property change, including ones this renderer does not
			// handle.
			Control.Invalidate();
			
			return;
		}
		
		private void UpdateItemsSource() {
			
			if (Element == null) {
				return;
			}
			
			Control.SetItemsSource(Element.ItemsSource);
			
			return;
		}
		
		private void UpdateSelectedItem() {
			
			if (Element == null) {
				return;
			}
			
			Control.SetSelectedItem(Element.SelectedItem);
			
			return;
		}
		
		private void UpdateParameter() {
			
			if (Element == null) {
				return;
			}
			
			Control.UpdateParameter();
			
			return;
		}
		
		/// <summary>
		/// Called by the native view. The flag is stored on the element through a static setter.
		/// </summary>
		public void UpdateScrollingState(Boolean isScrolling) {
			
			RemanPartsImageFlipper.SetIsScrolling(Element, isScrolling);
			
			return;
		}
		
		public void OnSelectedItemChanged(RemanPartMaster item) {
			
			// Setting SelectedItem raises a property change that calls UpdateSelectedItem, so the
			// native view receives its own choice back.
			Element.SelectedItem = item;
			
			return;
		}
	}
}
