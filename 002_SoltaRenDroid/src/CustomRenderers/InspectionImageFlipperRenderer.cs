/*
 * Shows inspection photos one at a time, taken from the element's ItemsSource and filtered to
 * non-deleted photos whose CoreCode and CheckGroupCode match the element's ClassificationCode and
 * ItemCode. _list and _index are shared state. Refresh rebuilds the list and clamps the index.
 * Arrow buttons and horizontal flings move the index. ChangeImage publishes the photo as the
 * element's CurrentItem and shows its image and comment, and ChangeButtonsStatus hides an arrow at
 * either end. The delete, rotate and edit buttons hand a Result to the element's Command. Edits in
 * the comment box are written back to CurrentItem.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using Android.Content;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.InspectionImageFlipper), typeof(SoltaRen.Droid.CustomRenderers.InspectionImageFlipperRenderer))]

namespace SoltaRen.Droid.CustomRenderers {
	
	public class InspectionImageFlipperRenderer : Xamarin.Forms.Platform.Android.ViewRenderer<InspectionImageFlipper, ViewGroup> , View.IOnTouchListener, GestureDetector.IOnGestureListener {
		
		private ImageLoader _imageLoader;
		
		private NativeRotatableImageView _imageView;
		
		private ImageButton _left;
		
		private ImageButton _right;
		
		private ImageButton _rotate;
		
		private ImageButton _edit;
		
		private ImageButton _delete;
		
		private EditText _comment;
		
		private List<CommonInspectionPhoto> _list;
		
		private Int32 _index;
		
		private GestureDetector _gestureDetector;
		
		public InspectionImageFlipperRenderer(Context context) : base (context) {
			
			_imageLoader = new ImageLoader(500);
			
			// The detector is fed from OnTouch and reports back to this renderer, which uses only
			// OnFling.
			_gestureDetector = new GestureDetector(Context, this);
		}

		protected override void OnElementChanged(Xamarin.Forms.Platform.Android.ElementChangedEventArgs<InspectionImageFlipper> e) {
			
			base.OnElementChanged(e);
			
			// Inflation and all listener wiring happen once, on the first attachment.
			if (Control == null) {
				
				var nativeControl = LayoutInflater.
					FromContext(Context).
					Inflate(Resource.Layout.InspectionImageFlipper, null) as ViewGroup;
				
				// Both the root and the image view report touches to OnTouch, which passes on only
				// the image view's touches to the gesture detector.
				nativeControl.SetOnTouchListener(this);
				
				_imageView = nativeControl.FindViewById<NativeRotatableImageView>(Resource.Id.imageview);
				
				_imageView.SetOnTouchListener(this);
				
				_left = nativeControl.FindViewById<ImageButton>(Resource.Id.inspection_left);
				
				_left.Click += Clicked;
				
				_right = nativeControl.FindViewById<ImageButton>(Resource.Id.inspection_right);
				
				_right.Click += Clicked;
				
				_rotate = nativeControl.FindViewById<ImageButton>(Resource.Id.inspection_rotation);
				
				_rotate.Click += Clicked;
				
				_edit = nativeControl.FindViewById<ImageButton>(Resource.Id.inspection_edit);
				
				_edit.Click += Clicked;
				
				_delete = nativeControl.FindViewById<ImageButton>(Resource.Id.inspection_delete);
				
				_delete.Click += Clicked;
				
				_comment = nativeControl.FindViewById<EditText>(Resource.Id.comment);
				
				// Setting _comment.Text in ChangeImage also raises this event, so the shown
				// comment is written back to the photo just made current.
				_comment.AfterTextChanged += AfterTextChanged;
				
				SetNativeControl(nativeControl);
			}
			
			return;
		}
		
		void AfterTextChanged(object sender, Android.Text.AfterTextChangedEventArgs e) {
			
			// Relies on CurrentItem having been set by ChangeImage before the user can type.
			Element.CurrentItem.Comment = e.Editable.ToString();
			
			return;
		}

		protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) {
			
			base.OnElementPropertyChanged(sender, e);
			
			if ((e.PropertyName == Xamarin.Forms.VisualElement.IsVisibleProperty.PropertyName) && 
				(Element != null)) {
				
				// Becoming visible, or hidden, restarts at the first photo. A data-set change
				// keeps the current position, and Refresh clamps it if the list shrank.
				Refresh(0);
			}
			
			if ((e.PropertyName == InspectionImageFlipper.NotifyDataSetChangedFlagProperty.PropertyName) && 
				(Element != null)) {
				
				Refresh(_index);
			}
			
			return;
		}
		
		private void Clicked(Object sender, EventArgs e) {
			switch((sender as View).Id) {
			case Resource.Id.inspection_left:
				// Clamped at the start: from index 0 a left tap gives -1, which becomes 0, and the
				// first photo is shown again.
				_index--;
				if (_index < 0) {
					_index = 0;
				}
				
				ChangeImage(_list[_index]);
				
				break;
				
			case Resource.Id.inspection_right:
				_index++;
				// Clamped at the end: with 3 photos at index 2, a right tap gives 3, which becomes
				// 2.
				if (_list.Count <= _index) {
					_index = _list.Count - 1;
				}
			
				ChangeImage(_list[_index]);
				
				break;
				
			case Resource.Id.inspection_delete:
				// CanExecute is asked with null, but Execute receives a Result that carries the
				// action and the photo at the current index. The same pattern holds for rotate and
				// edit.
				if ((Element.Command != null) && Element.Command.CanExecute(null)) {
					var command = Element.Command;
					
					var result = new InspectionImageFlipper.Result(InspectionImageFlipper.Click.Delete, _list[_index]);
					
					command.Execute(result);
				}
				
				break;
			case Resource.Id.inspection_rotation:
				if ((Element.Command != null) && Element.Command.CanExecute(null)) {
					var command = Element.Command;
					
					var result = new InspectionImageFlipper.Result(InspectionImageFlipper.Click.Rotate, _list[_index]);
					
					command.Execute(result);
				}
				
				break;
			case Resource.Id.inspection_edit:
				if ((Element.Command != null) && Element.Command.CanExecute(null)) {
					var command = Element.Command;
					
					var result = new InspectionImageFlipper.Result(InspectionImageFlipper.Click.Edit, _list[_index]);
					
					command.Execute(result);
				}
				
				break;
			}
			
			// Runs after every click. For delete, rotate and edit the index is unchanged, so only
			// the earlier state is reapplied.
			ChangeButtonsStatus(_index, _list.Count);
			
			return;
		}
		
		private void ChangeButtonsStatus(Int32 index, Int32 listCount) {
			
			// With a single photo both conditions hold, so both arrows are hidden.
			_left.Visibility = (index == 0) ? ViewStates.Gone : ViewStates.Visible;
			
			_right.Visibility = (index == (listCount - 1)) ? ViewStates.Gone : ViewStates.Visible;
			
			return;
		}
	
		protected override void Dispose(Boolean disposing) {
			
			base.Dispose(disposing);
			
			if (_imageLoader != null) {
				_imageLoader = null;
			}
			
			return;
		}
		
		private async void ChangeImage(CommonInspectionPhoto photo) {
			
			var path = photo.Path;
			
			var rotateDegress = photo.RotateDegrees;
			
			// CurrentItem is set before the comment text, so the text-changed handler writes to
			// this photo and not to the previous one.
			Element.CurrentItem = photo;
			
			_imageView.SetImagePath(path, rotateDegress);
			
			_comment.Text = photo.Comment;
			
			return;
		}
		
		private void Refresh(Int32 index) {
			
			var itemSource = Element.ItemsSource;
			
			if ((itemSource != null) && (itemSource.Count() > 0)) {
				
				_list = itemSource.
					Where(x => !x.Deleted && 
						string.Equals(x.CoreCode, Element.ClassificationCode) && 
						string.Equals(x.CheckGroupCode, Element.ItemCode)).
					ToList();
				
				// Out-of-range indexes are pulled back to the last photo. For example, 4 matching
				// photos with index 5 show photo 3.
				if (0 < _list.Count) {
					if (_list.Count <= index) {
						index = _list.Count - 1;
					}
					
					var photo = _list[index];
					
					ChangeImage(photo);
					
					ChangeButtonsStatus(index, _list.Count);
					
					_index = index;
					
					return;
				}
			}
			
			// Reached when ItemsSource is null or empty, or when no photo passes the filter. The
			// whole control is then hidden.
			Element.IsVisible = false;
			
			return;
		}
		
		public Boolean OnTouch (Android.Views.View v, Android.Views.MotionEvent e) {
			
			// Touches on the root are consumed without gesture detection. Returning true keeps the
			// rest of each touch sequence coming to this listener.
			if(Equals(v, Control)) {
				return true;
			}
			_gestureDetector.OnTouchEvent(e);
			
			return true;
		}

		
		public Boolean OnDown (Android.Views.MotionEvent e) {
			
			return false;
		}

		public Boolean OnFling (Android.Views.MotionEvent e1, Android.Views.MotionEvent e2, Single velocityX, Single velocityY) {

			float x1 = e1.GetX();
			float x2 = e2.GetX();
            
			// Coordinates and velocities are in pixels. A horizontal travel over 200 px is
			// ignored, so only swipes between 50 and 200 px move the photo.
			if (Math.Abs(x1-x2)>200) {
				return true;
			}
            
			// A rightward swipe, for example 120 px at 600 px/s, goes to the previous photo. The
			// speed must be over 500 px/s.
			if (x2-x1 > 50 && Math.Abs(velocityX)>500) {
				_index--;
				
				if (_index < 0) {
					_index = 0;
				}
				
				ChangeImage(_list[_index]);
				
				ChangeButtonsStatus(_index, _list.Count);
			}
            
			// A leftward swipe goes to the next photo and needs only more than 200 px/s.
			if (x1-x2 > 50 && Math.Abs(velocityX)>200) {
				_index++;
				
				if (_list.Count <= _index) {
					_index = _list.Count - 1;
				}
			
				ChangeImage(_list[_index]);
				
				ChangeButtonsStatus(_index, _list.Count);
			}
			
			return true;
		}

		public void OnLongPress (Android.Views.MotionEvent e) {
			
			return;
		}

		public Boolean OnScroll (Android.Views.MotionEvent e1, Android.Views.MotionEvent e2, Single distanceX, Single distanceY) {
			
			return false;
		}

		public void OnShowPress (Android.Views.MotionEvent e) {
			
			return;
		}

		public Boolean OnSingleTapUp (Android.Views.MotionEvent e) {
			
			return false;
		}
	}
}
