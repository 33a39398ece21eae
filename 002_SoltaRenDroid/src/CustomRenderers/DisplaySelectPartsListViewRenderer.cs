/*
 * Connects the shared DisplaySelectPartsListView element to its Android NativeSelectPartsListView.
 * When the element is attached, or its ItemsSource, CurrentParts or Invalidator property changes,
 * the renderer pushes those values into the native view and redraws it. Traffic in the other
 * direction goes through the public methods here. The native view receives this renderer in its
 * constructor and calls these methods for item clicks, part selection, the comment flag and
 * scrolling state. Each of them forwards to a static helper on the element type, using the
 * currently attached Element.
 */
using System;
using System.ComponentModel;
using Android.Content;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.DisplaySelectPartsListView), typeof(SoltaRen.Droid.CustomRenderers.DisplaySelectPartsListViewRenderer))]

namespace SoltaRen.Droid.CustomRenderers {
	
	public class DisplaySelectPartsListViewRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<DisplaySelectPartsListView , NativeSelectPartsListView> {
		
		private static readonly Boolean IsDebugLog = Consts.BuildConfig.IsDebug ? false : false;
		
		public DisplaySelectPartsListViewRenderer(Context context) : base (context) {
		}
		
		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<DisplaySelectPartsListView> e) {
			
			base.OnElementChanged(e);
			
			// The native view is built and initialized only on the first attachment, and later
			// element changes reuse it.
			if (Control == null) {
				
				var nativeControl = new NativeSelectPartsListView(Context, this);
				nativeControl.Initialize();
				
				SetNativeControl(nativeControl);
			}
			
			// NewElement is null when the element is detached, so no data is pushed then, although
			// Invalidate still runs.
			if (e.NewElement != null) {
				UpdateItemsSource();
				UpdateCurrentParts();
			}
			
			Control.Invalidate();
		}
		
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			
			base.OnElementPropertyChanged(sender, e);
			
			if (e.PropertyName == DisplaySelectPartsListView.ItemsSourceProperty.PropertyName) {
				UpdateItemsSource();
				Control.Invalidate();
			}
			
			if (e.PropertyName == DisplaySelectPartsListView.CurrentPartsProperty.PropertyName) {
				// A null CurrentParts is not forwarded, so the native view keeps whatever
				// selection it was last given.
				if (Element.CurrentParts != null) {
					UpdateCurrentParts();
					
					Control.Invalidate();
				}
			}
			
			// An Invalidator change re-sends CurrentParts without the null check, which forces a
			// redraw even when the selection value itself has not changed.
			if (e.PropertyName == DisplaySelectPartsListView.InvalidatorProperty.PropertyName) {
				UpdateCurrentParts();
				Control.Invalidate();
			}
		}
		
		/// <summary>
		/// Called from the native view. The static helper is given Element as its target, so the
		/// click is reported on whichever element is attached at that moment.
		/// </summary>
		public void OnItemClicked(DisplaySelectPartsListView.ClickResult result) {
			
			DisplaySelectPartsListView.OnItemClicked(Element, result);
		
			return;
		}
		
		public void SetCurrentParts(RemanPartMaster parts) {
			
			DisplaySelectPartsListView.SetCurrentParts(Element, parts);
			
			return;
		}
		
		public void SetCommentInputed(Boolean b) {
			
			DisplaySelectPartsListView.SetCommentInputed(Element, b);
			
			return;
		}
		
		public void UpdatePartsScrollingState(Boolean isScrolling) {
			
			DisplaySelectPartsListView.SetIsPartsScrolling(Element, isScrolling);
			
			return;
		}
		
		/// <summary>
		/// Does nothing while no element is attached, because there is no source to read.
		/// </summary>
		private void UpdateItemsSource() {
			
			if (Element == null) {
				return;
			}
			
			Control.SetItemsSource(Element.ItemsSource);
			
			return;
		}
		
		/// <summary>
		/// Same guard as UpdateItemsSource. CurrentParts may be null here when called from the
		/// attach or Invalidator paths.
		/// </summary>
		private void UpdateCurrentParts() {
			
			if (Element == null) {
				return;
			}
			
			Control.SetCurrentParts(Element.CurrentParts);
			
			return;
		}
	}
}
