/*
 * Renders the ClassPicker element as an inflated layout with two tappable rows, one for the large
 * class and one for the middle class. _largeIndex and _middleIndex are derived from the element's
 * ClassCode through the ClassCodeManager singleton. Tapping a row builds an AlertDialog of items,
 * and the middle list depends on the current large index. Picking an item updates the indexes and
 * writes a new ClassCode to the element. That property change comes back through
 * OnElementPropertyChanged and refreshes the indexes, the row labels and which rows are enabled.
 * _dlg holds the dialog being shown until a choice or cancel clears it.
 */
using System;
using System.ComponentModel;
using Android.OS;
using Android.Util;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using Xamarin.Forms.Platform.Android;
using Xamarin.Forms.PlatformConfiguration.AndroidSpecific;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.ClassPicker), typeof(SoltaRen.Droid.CustomRenderers.NativeClassPickerRenderer))]

namespace SoltaRen.Droid.CustomRenderers {
	
	public class NativeClassPickerRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<ClassPicker, Android.Views.ViewGroup> {
		
		private static readonly Boolean IsDebugLog = Consts.BuildConfig.IsDebug ? false : false;
		
		
		private Android.Views.ViewGroup _largeParent;
		
		private Android.Views.ViewGroup _middleParent;
		
		private Android.Widget.TextView _largeText;
		
		private Android.Widget.TextView _middleText;
		
		
		/// <summary>
		/// Positions in ClassCodeManager's lists. Choosing a new large class resets the middle
		/// index to 0.
		/// </summary>
		private Int32 _largeIndex = 0;
		
		private Int32 _middleIndex = 0;
		
		
		private Android.App.Dialog _dlg = null;
		
		
		public NativeClassPickerRenderer(Android.Content.Context context) : base (context) {
			
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<ClassPicker> e) {
			
			base.OnElementChanged(e);
			
			if (Control == null) {
				var controller = LayoutInflater.
					FromContext(Context).
					Inflate(Resource.Layout.ClassPicker, null) as ViewGroup;
				
				// If the layout is not a ViewGroup, no native control is set, and the next
				// OnElementChanged tries again.
				if (controller == null) {
					return;
				}
				
				// Control is not yet set at this point, so this returns at once. The background is
				// applied when a later Height change arrives.
				UpdateHeight();
				
				// Sizes scale with ScaledDensity. For example, a density of 2 gives a 52 px icon
				// width and 12 px right padding.
				var density = Resources.DisplayMetrics.ScaledDensity;
				
				var imageWidth = (Int32)(26f * density);
				
				var dispace = (Int32)(6f * density);
				
				// The element's FontSize is applied in raw pixels (Px), so it is not scaled by
				// density.
				var fontSize = (Single)Element.FontSize;
				
				
				_largeParent = controller.FindViewById(Resource.Id.LargeParent) as ViewGroup;
				if (_largeParent != null) {
					_largeParent.Click += OnClick;
				}
				
				_largeText = controller.FindViewById(Resource.Id.LargeClassCode) as TextView;
				if (_largeText != null) {
					_largeText.SetTextColor(Android.Graphics.Color.Black);
					
					_largeText.SetTextSize(Android.Util.ComplexUnitType.Px, fontSize);
				}
				
				
				var largeImage = controller.FindViewById<ImageView>(Resource.Id.LargeImage);
				largeImage.LayoutParameters.Width = imageWidth;
				largeImage.SetPadding(0, 0, dispace, 0);
				
				_middleParent = controller.FindViewById(Resource.Id.MiddleParent) as ViewGroup;
				if (_middleParent != null) {
					_middleParent.Click += OnClick;
				}
				
				_middleText = controller.FindViewById(Resource.Id.MiddleClassCode) as TextView;
				if (_middleText != null) {
					_middleText.SetTextColor(Android.Graphics.Color.Black);
					
					_middleText.SetTextSize(Android.Util.ComplexUnitType.Px, fontSize);
				}
				
				var middleImage = controller.FindViewById<ImageView>(Resource.Id.MiddleImage);
				middleImage.LayoutParameters.Width = imageWidth;
				middleImage.SetPadding(0, 0, dispace, 0);
				
				// UpdateClassCode sets Enabled on both row views, so it needs the rows found
				// above.
				UpdateClassCode();
				
				UpdateDisplayClassCode();
				
				SetNativeControl(controller);
			}
			
			return;
		}
		
		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			
			base.OnElementPropertyChanged(sender, e);
			
			if (e.PropertyName == Xamarin.Forms.VisualElement.HeightProperty.PropertyName) {
				UpdateHeight();
			}
			
			// Fires both for external bindings and for this renderer's own selections in
			// UpdateClassCodeProperty.
			if (e.PropertyName == ClassPicker.ClassCodeProperty.PropertyName) {
				UpdateClassCode();
				UpdateDisplayClassCode();
			}
			
			return;
		}
		
		protected override void Dispose(Boolean disposing) {
			
			base.Dispose(disposing);
			
			// Click handlers are detached only on a disposing call, while the view fields are
			// cleared in either case.
			if (disposing) {
				if (_largeParent != null) {
					_largeParent.Click -= OnClick;
				}
				
				if (_middleParent != null) {
					_middleParent.Click -= OnClick;
				}
			}
			
			_largeParent = null;
			
			_middleParent = null;
			
			_largeText = null;
			
			_middleText = null;
			
			return;
		}
		
		/// <summary>
		/// The tapped row's Id decides which dialog is built. The previous dialog is disposed
		/// first.
		/// </summary>
		void OnClick(Object sender, EventArgs e) {
			
			var controller = sender as Android.Views.ViewGroup;
			
			_dlg?.Dispose();
			
			switch(controller?.Id) {
			case Resource.Id.LargeParent:
				CreateLargeDialog();
				break;
				
			case Resource.Id.MiddleParent:
				CreateMiddleDialog();
				break;
			}
			
			if (_dlg == null) {
				return;
			}
			
			// Tapping outside cancels the dialog and raises CancelEvent, and OnCanceled then
			// clears focus from the control.
			_dlg.SetCanceledOnTouchOutside(true);
			_dlg.CancelEvent += OnCanceled;
			_dlg.Show();
			
			return;
		}
		
		private void CreateLargeDialog() {
			// The builder is disposed after Create, and only the created dialog is kept in _dlg.
			using(var dlg = new Android.App.AlertDialog.Builder(Control.Context)) {
				var items = SoltaRen.Utils.ClassCodeManager.GetInstance().GetLargeItems();
				
				var title = Element.LargeTitle;
				
				dlg.SetTitle(title);
				dlg.SetItems(items, OnLargeSelected);
				dlg.SetNegativeButton(Android.Resource.String.Cancel, OnDialogCanceled);
				
				_dlg = dlg.Create();
			}
			
			return;
		}
		
		private void CreateMiddleDialog() {
			using(var dlg = new Android.App.AlertDialog.Builder(Control.Context)) {
				// The middle list belongs to the large code at the current _largeIndex. For
				// example, with index 2 it lists the middle items of the third large class.
				var largeIndex = _largeIndex;
				
				var classCodeManager = SoltaRen.Utils.ClassCodeManager.GetInstance();
				
				var largeCode = classCodeManager.IndexToLargeCode(largeIndex);
				
				var items = classCodeManager.GetMiddleItems(largeCode);
				
				var title = Element.MiddleTitle;
				
				dlg.SetTitle(title);
				dlg.SetItems(items, OnMiddleSelected);
				dlg.SetNegativeButton(Android.Resource.String.Cancel, OnDialogCanceled);
				
				_dlg = dlg.Create();
			}
			
			return;
		}
		
		private void OnLargeSelected(Object sender, Android.Content.DialogClickEventArgs args) {
			
			// Which is the tapped position. The middle index is reset so the new code uses the
			// first middle item of the chosen large class.
			_largeIndex = args.Which;
			_middleIndex = 0;
			
			UpdateClassCodeProperty();
			
			if (_dlg != null) {
				// Unhooking and dropping _dlg means OnCanceled no longer runs for this dialog, and
				// the next tap starts afresh.
				_dlg.CancelEvent -= OnCanceled;
				_dlg = null;
			}
			
			return;
		}
		
		private void OnMiddleSelected(Object sender, Android.Content.DialogClickEventArgs args) {
			
			_middleIndex = args.Which;
			
			UpdateClassCodeProperty();
			
			if (_dlg != null) {
				_dlg.CancelEvent -= OnCanceled;
				_dlg = null;
			}
			
			return;
		}
		
		/// <summary>
		/// The Cancel button path also unhooks OnCanceled, so focus is cleared only when the dialog
		/// is cancelled by an outside touch or the back key.
		/// </summary>
		private void OnDialogCanceled(Object sender, Android.Content.DialogClickEventArgs args) {
			
			if (_dlg != null) {
				_dlg.CancelEvent -= OnCanceled;
				_dlg = null;
			}
			
			return;
		}
		
		private void OnCanceled(Object sender, EventArgs e) {
			
			Control.ClearFocus();
			
			return;
		}

		
		private void UpdateClassCode() {
			if (Element == null) {
				return;
			}
			
			var classCode = Element.ClassCode;
			
			var classCodeManager = SoltaRen.Utils.ClassCodeManager.GetInstance();
			
			// The element's ClassCode is the source of both indexes. Local indexes are overwritten
			// here on every code change.
			_largeIndex = classCodeManager.ClassCodeToLargeIndex(classCode);
			_middleIndex = classCodeManager.ClassCodeToMiddleIndex(classCode);
			
			var largeCode = classCodeManager.IndexToLargeCode(_largeIndex);
			
			// Which rows can be tapped depends on the large code now in effect.
			_largeParent.Enabled = classCodeManager.CanSelectLargeItem(largeCode);
			_middleParent.Enabled = classCodeManager.CanSelectMiddleItem(largeCode);
			
			return;
		}
		
		private void UpdateClassCodeProperty() {
			if (Element == null) {
				return;
			}
			
			var classCode = SoltaRen.Utils.ClassCodeManager.GetInstance().IndexToClassCode(_largeIndex, _middleIndex);
			
			// Assigning ClassCode raises a property change, and that is what refreshes the indexes
			// and the labels shown.
			Element.ClassCode = classCode;
			
			return;
		}
		
		private void UpdateDisplayClassCode() {
			if (Element == null) {
				return;
			}
			
			var manager = SoltaRen.Utils.ClassCodeManager.GetInstance();
			
			var classCode = Element.ClassCode;
			
			_largeText.Text = manager.ClassCodeToLargeName(classCode);
			
			_middleText.Text = manager.ClassCodeToMiddleName(classCode);
			
			return;
		}
		
		/// <summary>
		/// Triggered by Height changes. It replaces the background with a white rounded shape whose
		/// corner radius and stroke width are each 5 × ScaledDensity, for example 10 px at density
		/// 2.
		/// </summary>
		private void UpdateHeight() {
			if ((Element == null) || (Control == null)) {
				return;
			}
			
			var density = Resources.DisplayMetrics.ScaledDensity;
			
			var corner = 5f * density;
			
			var size = (Int32)(5f * density);
			
			var gradientDrawable = new Android.Graphics.Drawables.GradientDrawable();
			gradientDrawable.SetCornerRadius(corner);
			gradientDrawable.SetColor((Int32)Android.Graphics.Color.White);
			gradientDrawable.SetStroke(size, null);
			
			Control.SetBackground(gradientDrawable);
			
			return;
		}
	}
}
