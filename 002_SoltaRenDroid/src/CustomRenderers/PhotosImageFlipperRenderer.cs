/*
 * Binds PhotosImageFlipper to NativeFlickablePhotosImageView, keeping the photo list and the
 * selected photo in step in both directions. Attaching the element, or changing ItemsSource or
 * SelectedItem, copies the value into the native view. An Invalidator change calls
 * UpdateParameter, and every property change is followed by a redraw. The native view holds this
 * renderer and reports scrolling state and the photo the user flicks to. Reported selections are
 * written to the element and so come back through the property-change path.
 */
using System;
using System.ComponentModel;
using Android.Content;
using SoltaRen.Controls;
using SoltaRen.Controls.Base;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.PhotosImageFlipper), typeof(SoltaRen.Droid.CustomRenderers.PhotosImageFlipperRenderer))]

namespace SoltaRen.Droid.CustomRenderers {
	
	public class PhotosImageFlipperRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<PhotosImageFlipper, NativeFlickablePhotosImageView> {
		
		public PhotosImageFlipperRenderer(Context context) : base (context) {
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<PhotosImageFlipper> e) {
			
			base.OnElementChanged(e);
			
			// Built only on the first attachment and reused afterwards.
			if (Control == null) {
				
				var nativeControl = new NativeFlickablePhotosImageView(Context, this);
				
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
			
			if (e.PropertyName == PhotosImageFlipper.ItemsSourceProperty.PropertyName) {
				UpdateItemsSource();
			}
			
			if (e.PropertyName == PhotosImageFlipper.SelectedItemProperty.PropertyName) {
				UpdateSelectedItem();
			}
			
			if (e.PropertyName == PhotosImageFlipper.InvalidatorProperty.PropertyName) {
				UpdateParameter();
			}
			
			// Redraws after any property change, whether or not it was handled above.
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
		
		public void UpdateScrollingState(Boolean isScrolling) {
			
			PhotosImageFlipper.SetIsScrolling(Element, isScrolling);
			
			return;
		}
		
		public void OnSelectedItemChanged(Models.CommonInspectionPhoto item) {
			
			// Triggers OnElementPropertyChanged, which pushes the same photo back into the native
			// view.
			Element.SelectedItem = item;
			
			return;
		}
	}
}
