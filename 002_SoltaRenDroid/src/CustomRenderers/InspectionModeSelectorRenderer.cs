/*
 * Draws an inspection mode picker as an inflated Android layout. It has a main image button that
 * opens a dial of shot and check buttons over a backdrop, and closes it again. Taps on the
 * backdrop or the main button go through OnClicked. OnClicked toggles the dial, or takes the
 * customer path when the element's Customer flag is set. Show and Close each build a fresh
 * AnimatorSet that plays every part at once. The dial animator's start and end events change
 * visibility and disable the main button while it runs. The dial's Visibility is therefore the
 * state that decides what the next tap does.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;

using SoltaRen.Controls;

using Android.Animation;
using Android.Content;
using Android.Views;
using Android.Views.Animations;
using Android.Widget;

using Xamarin.Forms.Platform.Android;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.InspectionModeSelector), typeof(SoltaRen.Droid.CustomRenderers.InspectionModeSelectorRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
	public class InspectionModeSelectorRenderer : ViewRenderer<InspectionModeSelector, ViewGroup>
	{

		/// <summary>
		/// The backdrop is looked up as an ImageButton but kept as a plain View. It starts Gone and
		/// is made Visible only for as long as the dial is open.
		/// </summary>
		private View _bg;
		private ImageButton _mainButton;
		private RelativeLayout _dial;
		private ImageButton _shotButton;
		private ImageButton _checkButton;

		public InspectionModeSelectorRenderer(Context context) : base(context)
		{
		}

		protected override void OnElementChanged(ElementChangedEventArgs<InspectionModeSelector> e)
		{
			base.OnElementChanged(e);
			if(Control == null) {
				// The layout is inflated with no parent and then handed to SetNativeControl.
				// Because of the Control == null check, a renderer that already has its view never
				// inflates or subscribes again.
				var view = Android.Views.LayoutInflater.FromContext(Context).Inflate(Resource.Layout.inspection_mode_selector, null) as ViewGroup;
				_bg = view.FindViewById<ImageButton>(Resource.Id.inspection_bg);
				_bg.Click += OnClicked;
				_mainButton = view.FindViewById<ImageButton>(Resource.Id.inspection_main_button);
				_mainButton.Click += OnClicked;
				_mainButton.Touch += OnTouchedImageButton;
				_dial = view.FindViewById<RelativeLayout>(Resource.Id.inspection_dial);
				_shotButton = view.FindViewById<ImageButton>(Resource.Id.inspection_shot_button);
				_checkButton = view.FindViewById<ImageButton>(Resource.Id.inspection_check_button);
				// Only the backdrop is hidden here; the dial starts with whatever visibility the
				// layout gives it.
				_bg.Visibility = ViewStates.Gone;
				SetNativeControl(view);
			}
		}

		protected override async void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
		{
			base.OnElementPropertyChanged(sender, e);
		}

		// Animation
		private void OnTouchedImageButton(object sender, View.TouchEventArgs e)
		{
			var btn = sender as ImageButton;
			if(btn == null) {
				return;
			}

			// The pressed button shrinks to 95% on Down and returns to full size on Up or Cancel.
			// Other actions, such as Move, leave the scale as it is.
			switch(e.Event.Action) {
				case MotionEventActions.Down:
					btn.ScaleX = 0.95f;
					btn.ScaleY = 0.95f;
					break;
				case MotionEventActions.Cancel:
				case MotionEventActions.Up:
					btn.ScaleX = 1.0f;
					btn.ScaleY = 1.0f;
					break;
				default:
					break;
			}
			// The event is left unhandled so the normal click processing still runs and OnClicked
			// fires after the press.
			e.Handled = false;
		}

		private void OnClicked(object sender, EventArgs e)
		{
			var btn = sender as ImageButton;
			if(btn == null) {
				return;
			}

			var id = btn.Id;
			// The backdrop and the main button share this path, so tapping the backdrop while the
			// dial is open closes it.
			if(id == Resource.Id.inspection_bg || id == Resource.Id.inspection_main_button) {
				if(Element.Customer) {
					OnMainClickAsCustomer();
				} else {
					OnMainClick();
				}
			}
		}

		private void OnMainClick()
		{
			// Visible closes the dial and Gone opens it. Invisible matches neither case, so a tap
			// in that state does nothing.
			switch(_dial.Visibility) {
				case ViewStates.Visible:
					Close(Resource.Id.inspection_main_button);
					break;
				case ViewStates.Gone:
					Show();
					break;
			}
		}

		private void OnMainClickAsCustomer()
		{
			var command = Element.Command;
			_ = command;
		}

		// ---- Animation ----

		private void Show()
		{
			// All five animators start together. The backdrop fades in over 250 ms and the rest
			// take 150 ms. The main button turns from 0 to 60 degrees while the dial unwinds from
			// -60 to 0 and grows from zero scale.
			var list = new List<Animator>();

			// bg
			var bgAnimator = ObjectAnimator.OfFloat(_bg, "alpha", new float[2] { 0.0f, 1.0f });
			bgAnimator.SetDuration(250);
			list.Add(bgAnimator);

			// shot
			var shotAnimator = ObjectAnimator.OfFloat(_shotButton, "rotation", new float[2] { 60.0f, 0.0f });
			shotAnimator.SetDuration(150);
			list.Add(shotAnimator);

			// check
			var checkAnimator = ObjectAnimator.OfFloat(_checkButton, "rotation", new float[2] { 60.0f, 0.0f });
			checkAnimator.SetDuration(150);
			list.Add(checkAnimator);

			// dial
			var rotationVh = PropertyValuesHolder.OfFloat("rotation", new float[2] { -60.0f, 0.0f });
			var alphaVh = PropertyValuesHolder.OfFloat("alpha", new float[2] { 0.0f, 1.0f });
			var scaleXVh = PropertyValuesHolder.OfFloat("scaleX", new float[2] { 0.0f, 1.0f });
			var scaleYVh = PropertyValuesHolder.OfFloat("scaleY", new float[2] { 0.0f, 1.0f });
			var dialAnimator = ObjectAnimator.OfPropertyValuesHolder(_dial, rotationVh, alphaVh, scaleXVh, scaleYVh);
			// Only the dial animator carries the start and end listeners, so its 150 ms run is
			// what gates the main button.
			dialAnimator.SetInterpolator(new DecelerateInterpolator());
			dialAnimator.AnimationStart += OnShowAnimationStart;
			dialAnimator.AnimationEnd += OnShowAnimationEnd;
			dialAnimator.SetDuration(150);
			list.Add(dialAnimator);

			var mainAnimator = ObjectAnimator.OfFloat(_mainButton, "rotation", new float[2] { 0.0f, 60.0f });
			mainAnimator.SetDuration(150);
			list.Add(mainAnimator);

			var set = new AnimatorSet();
			set.PlayTogether(list);
			set.Start();
		}

		private void Close(int id)
		{
			// This mirrors Show with longer timings: a 300 ms backdrop fade and 200 ms for the
			// others, and the main button turns back from 60 to 0 degrees.
			var list = new List<Animator>();

			// bg
			var bgAnimator = ObjectAnimator.OfFloat(_bg, "alpha", new float[2] { 1.0f, 0.0f });
			bgAnimator.SetDuration(300);
			list.Add(bgAnimator);

			// shot
			var shotAnimator = ObjectAnimator.OfFloat(_shotButton, "rotation", new float[2] { 0.0f, 60.0f });
			shotAnimator.SetDuration(200);
			list.Add(shotAnimator);

			// check
			var checkAnimator = ObjectAnimator.OfFloat(_checkButton, "rotation", new float[2] { 0.0f, 60.0f });
			checkAnimator.SetDuration(200);
			list.Add(checkAnimator);

			// dial
			var rotationVh = PropertyValuesHolder.OfFloat("rotation", new float[2] { 0.0f, -60.0f });
			var alphaVh = PropertyValuesHolder.OfFloat("alpha", new float[2] { 1.0f, 0.0f });
			var scaleXVh = PropertyValuesHolder.OfFloat("scaleX", new float[2] { 1.0f, 0.0f });
			var scaleYVh = PropertyValuesHolder.OfFloat("scaleY", new float[2] { 1.0f, 0.0f });
			var dialAnimator = ObjectAnimator.OfPropertyValuesHolder(_dial, rotationVh, alphaVh, scaleXVh, scaleYVh);
			// No interpolator is set here, so closing uses the ObjectAnimator default rather than
			// the deceleration used when opening.
			dialAnimator.AnimationStart += OnCloseAnimationStart;
			dialAnimator.AnimationEnd += OnCloseAnimationEnd;
			dialAnimator.SetDuration(200);
			list.Add(dialAnimator);

			var mainAnimator = ObjectAnimator.OfFloat(_mainButton, "rotation", new float[2] { 60.0f, 0.0f });
			mainAnimator.SetDuration(200);
			list.Add(mainAnimator);

			var set = new AnimatorSet();
			set.PlayTogether(list);
			set.Start();
		}

		private void OnShowAnimationStart(object sender, System.EventArgs e)
		{
			var animator = sender as ObjectAnimator;
			if(animator != null) {
				// The handler detaches itself after its first call so that each animator invokes
				// it once.
				animator.AnimationStart -= OnShowAnimationStart;
			}

			// Disabling the main button stops a second tap from starting a competing set
			// mid-animation. The dial and backdrop become Visible at the start so their fade-in
			// can be seen.
			_mainButton.Enabled = false;
			_dial.Visibility = ViewStates.Visible;
			_bg.Visibility = ViewStates.Visible;
		}

		private void OnShowAnimationEnd(object sender, System.EventArgs e)
		{
			var animator = sender as ObjectAnimator;
			if(animator != null) {
				animator.AnimationEnd -= OnShowAnimationEnd;
			}
			// Taps are accepted again only once the opening animation has finished.
			_mainButton.Enabled = true;
		}

		private void OnCloseAnimationStart(object sender, System.EventArgs e)
		{
			var animator = sender as ObjectAnimator;
			if(animator != null) {
				animator.AnimationStart -= OnCloseAnimationStart;
			}
			_mainButton.Enabled = false;
		}

		private void OnCloseAnimationEnd(object sender, System.EventArgs e)
		{
			var animator = sender as ObjectAnimator;
			if(animator != null) {
				animator.AnimationEnd -= OnCloseAnimationEnd;
			}
			_mainButton.Enabled = true;
			// The dial and backdrop become Gone only after the fade-out ends. That is what sends
			// the next tap on the main button back to Show.
			_dial.Visibility = ViewStates.Gone;
			_bg.Visibility = ViewStates.Gone;
		}

		/// <summary>
		/// This does the same cleanup as OnCloseAnimationEnd and then reads the element's Command.
		/// </summary>
		private void OnCloseAnimationEndShot(object sender, System.EventArgs e)
		{
			var animator = sender as ObjectAnimator;
			if(animator != null) {
				animator.AnimationEnd -= OnCloseAnimationEnd;
			}
			_mainButton.Enabled = true;
			_dial.Visibility = ViewStates.Gone;
			_bg.Visibility = ViewStates.Gone;

			var command = Element.Command;
			_ = command;
		}

		/// <summary>
		/// This repeats the OnCloseAnimationEndShot steps, including reading the element's Command.
		/// </summary>
		private void OnCloseAnimationEndCheck(object sender, System.EventArgs e)
		{
			var animator = sender as ObjectAnimator;
			if(animator != null) {
				animator.AnimationEnd -= OnCloseAnimationEnd;
			}
			_mainButton.Enabled = true;
			_dial.Visibility = ViewStates.Gone;
			_bg.Visibility = ViewStates.Gone;

			var command = Element.Command;
			_ = command;
		}
	}
}
