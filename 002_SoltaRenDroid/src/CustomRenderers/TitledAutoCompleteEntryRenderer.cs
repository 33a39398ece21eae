/*
 * Builds a titled text box with a suggestion drop-down from an inflated layout: a bold title, a
 * red caution line, the autocomplete box and a clear button. The views are looked up, wired and
 * filled from the element only when no native control exists yet; after that,
 * OnElementPropertyChanged routes each changed property to its update method. Focus drives the
 * rest. Gaining focus attaches the item-click and Done-key handlers and may open the list. Losing
 * focus detaches them and reports the typed text to the element's suggested command.
 */
using System;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Views.InputMethods;
using Android.Widget;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers.Base;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using SoltaRen.Droid.Widget;
using SoltaRen.Models;
using SoltaRen.Consts;
using SoltaRen.Utils;
using Android.Views;
using Object = Java.Lang.Object;
using Android.Util;
using Xamarin.Forms.Platform.Android;
using Util = SoltaRen.Droid.Utils.Util;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.TitledAutoCompleteEntry), typeof(SoltaRen.Droid.CustomRenderers.TitledAutoCompleteEntryRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class TitledAutoCompleteEntryRenderer :
		Xamarin.Forms.Platform.Android.ViewRenderer<TitledAutoCompleteEntry, Android.Views.ViewGroup>
    {
		private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

		TextView _title;
		TextView _sub;
		NativeAutoCompleteEntry _primary;
		ImageButton _clearButton;
		RelativeLayout _wrapper;
		Space _spLT;
		Space _spRB;

		/// <summary>
		/// _primaryAdapter holds the suggestions, and _defaultPrimaryAdapter is the empty adapter
		/// shown instead while IsSuggestable is false, so turning suggestions off and on keeps the
		/// loaded items.
		/// </summary>
		AutoCompletableArrayAdapter _primaryAdapter;
		IListAdapter _defaultPrimaryAdapter;
		/// <summary>
		/// Copied from Element.SuggestKey and sent as the Id of results from a picked suggestion;
		/// focus loss sets an extra bit on it.
		/// </summary>
		int _suggestKey;

		public TitledAutoCompleteEntryRenderer(Context context)
			: base(context)
        {
        }

        protected override async void OnElementChanged(ElementChangedEventArgs<TitledAutoCompleteEntry> e)
        {
            base.OnElementChanged(e);

			if (Control == null)
			{
				var cell = LayoutInflater.FromContext(Context).Inflate(Resource.Layout.view_titled_autocomplete_entry, null) as Android.Views.ViewGroup;

				_spLT = cell?.FindViewById<Space>(Resource.Id.sp_left_top);
				_spRB = cell?.FindViewById<Space>(Resource.Id.sp_right_bottom);
				_wrapper = cell.FindViewById<RelativeLayout>(Resource.Id.rl_wrapper);
				_title = cell?.FindViewById(Resource.Id.tv_title) as TextView;
				// Any missing child view ends setup here, before SetNativeControl, so no native
				// control is installed.
				if (_title == null) return;
				_title.Typeface = Typeface.DefaultBold;

				_sub = cell?.FindViewById(Resource.Id.tv_sub) as TextView;
				if (_sub == null) return;
				_sub.SetTextColor(Color.Red);

				_clearButton = cell?.FindViewById(Resource.Id.ib_clear) as ImageButton;
				if (_clearButton == null) return;
				_clearButton.Click += OnDeleteClick;
				// Width and right padding are scaled by the scaled density: at a density of 2, the
				// button is 52 px wide with 12 px of padding.
				var scaledDensity = Resources.DisplayMetrics.ScaledDensity;
				_clearButton.LayoutParameters.Width = (int)(26 * scaledDensity);
				_clearButton.SetPadding(0, 0, (int)(6 * scaledDensity), 0);

				_primary = cell?.FindViewById(Resource.Id.et_primary) as NativeAutoCompleteEntry;
				if (_primary == null) return;
				_primary.EnoughToFilterAulwaysTrue = true;
				_primary.SetSingleLine(true);
				_primary.ImeOptions = ImeAction.Done;
				_primary.InputType = Element.Keyboard.ToInputType();

				// The box anchors its drop-down to its own id, so the id must be set before
				// DropDownAnchor. A generated unique id keeps several entries on one screen from
				// sharing an anchor.
				var id = Android.Views.View.GenerateViewId();
				_primary.Id = id;
				_primary.DropDownAnchor = id;
				_primary.FocusChange += FocusChangedAction;

				if (0 < Element.PrimaryLimit)
					_primary.SetMaxLength(Element.PrimaryLimit);

				_defaultPrimaryAdapter = new ArrayAdapter(Context, Resource.Layout.text_empty);
				_primaryAdapter = new AutoCompletableArrayAdapter(Context, null);
				_primary.Adapter = _primaryAdapter;

				// Everything from here on runs only in this first-creation branch, after the
				// layout has been installed as the native control.
				SetNativeControl(cell);

				var placeholder = Element.Placeholder;
				if (!string.IsNullOrEmpty(placeholder))
				{
					_primary.Hint = placeholder;
				}

				UpdateThreshold();
				UpdateTitle();
				UpdateCaution();
				// OnItemsSourceChanged contains no await, so it completes synchronously and the
				// steps after it run within this same call.
				await OnItemsSourceChanged();
				OnTextChanged();
				OnFontSizeChanged();
				CautionVisibilityChanged();
				OnSuggestableChanged();
				OnSuggestKeyChanged();
			}
        }

        protected override async void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

			if (e.PropertyName == TitledAutoCompleteEntry.IsSuggestableProperty.PropertyName)
			{
				OnSuggestableChanged();
			}
			if (e.PropertyName == TitledAutoCompleteEntry.ItemsSourceProperty.PropertyName ||
				e.PropertyName == TitledAutoCompleteEntry.InvalidatorProperty.PropertyName)
			{
				await OnItemsSourceChanged();
			}
			if (e.PropertyName == Xamarin.Forms.Entry.FontSizeProperty.PropertyName)
			{
				OnFontSizeChanged();
			}
			if (e.PropertyName == TitledAutoCompleteEntry.IsCautionVisibleProperty.PropertyName)
			{
				CautionVisibilityChanged();
			}
			if (e.PropertyName == Xamarin.Forms.VisualElement.HeightProperty.PropertyName && Element != null)
			{
				OnHeightChanged();
			}
			if (e.PropertyName == TitledAutoCompleteEntry.SuggestKeyProperty.PropertyName)
			{
				OnSuggestKeyChanged();
			}
			if (e.PropertyName == TitledAutoCompleteEntry.ThresholdProperty.PropertyName)
			{
				UpdateThreshold();
			}
			if (e.PropertyName == Xamarin.Forms.Entry.TextProperty.PropertyName)
			{
				OnTextChanged();
				_primary.Invalidate();
			}
		}

		void UpdateThreshold()
		{
			if (Element == null) return;
			_primary.Threshold = Element.Threshold;
		}

		void CautionVisibilityChanged()
		{
			if (Element == null) return;
			ViewStates visibility = Element.IsCautionVisible ? ViewStates.Visible : ViewStates.Gone;
			_sub.Visibility = visibility;
		}

        void UpdateTitle()
        {
            if (Element == null) return;
            _title.Text = Element.Title;

            var size = (float)Element.TitleSize;
            _title.SetTextSize(ComplexUnitType.Dip, size);
            _title.SetTextColor(Element.TitleColor.ToAndroid());
        }

		void UpdateCaution()
		{
			if (Element == null) return;
			_sub.Text = Element.Caution;

			var size = (float)Element.CautionSize;
			_sub.SetTextSize(ComplexUnitType.Dip, size);
			_sub.SetTextColor(Element.CautionColor.ToAndroid());
		}

		async Task OnItemsSourceChanged()
		{
			if (IsDebugLog) Logger.Log(Logger.Level.DEBUG, null, $"{System.Reflection.MethodBase.GetCurrentMethod().DeclaringType.FullName} {System.Reflection.MethodBase.GetCurrentMethod().Name}");
			var items = Element?.ItemsSource;
			// A null or empty source returns early, so the adapter keeps its previous suggestions
			// rather than being emptied.
			if (items == null || !items.Any()) return;

			var copy = items.ToList();

			if (!_primaryAdapter.IsElementsChanged(copy)) return;

			// Clear comes first so that AddAll replaces the items instead of appending them;
			// NotifyDataSetChanged then refreshes the drop-down, and the box's filtering is
			// updated for the new contents.
			_primaryAdapter.Clear();
			_primaryAdapter.AddAll(copy);
			_primaryAdapter.AddItems(copy);
			_primaryAdapter.NotifyDataSetChanged();

			_primary.UpdateFiltering();
		}

		void OnTextChanged()
		{
			if (Element == null) return;
			_primary.Text = Element.Text;
		}

		void OnSuggestableChanged()
		{
			if (Element == null) return;
			var val = Element.IsSuggestable;
			_primary.Adapter = val ? _primaryAdapter : _defaultPrimaryAdapter;
		}

		void OnSuggestKeyChanged()
		{
			if (Element == null) return;
			var val = Element.SuggestKey;
			_suggestKey = val;
		}

		void OnFontSizeChanged()
		{
			if (Element == null) return;
			var size = Element.FontSize;

			_primary.SetTextSize(ComplexUnitType.Dip, (float)size);
		}

		protected override void Dispose(bool disposing)
		{
			// Base disposal runs first. Then the handlers are detached so the native views no
			// longer call into this renderer, the adapters are released, and each child view is
			// cleaned up.
			base.Dispose(disposing);

			if (disposing)
			{
				if (null != _primaryAdapter)
				{
					_primaryAdapter.Clear();
					_primaryAdapter.Dispose();
				}
				_primaryAdapter = null;
				_defaultPrimaryAdapter = null;

				if (_primary != null)
				{
					_primary.FocusChange -= FocusChangedAction;
					_primary.Adapter = null;
				}
				Util.CleanupView(_primary);

				if (_clearButton != null)
				{
					_clearButton.Click -= OnDeleteClick;
				}
				Util.CleanupView(_clearButton);

				Util.CleanupView(_title);
				Util.CleanupView(_sub);
			}
		}

		/// <summary>
		/// Runs only while the box has focus, because FocusChangedAction attaches it on focus gain
		/// and removes it on focus loss.
		/// </summary>
		void ItemClick(object sender, AdapterView.ItemClickEventArgs e)
		{
			// The adapter resolves the clicked row position to a suggestion string, which becomes
			// both the element's text and the result key, with _suggestKey as the id.
			var suggest = _primaryAdapter.GetMatchedItem(e.Position);

			SuggestResult result = default(SuggestResult);
			TitledAutoCompleteEntry.UpdateTextProperty(Element, suggest);
			result.Id = _suggestKey;
			result.Key = suggest;

			var element = Element;
			var command = TitledAutoCompleteEntry.GetSuggestedCommand(element);
			// The command runs only if the element has one and it accepts the result; the keyboard
			// is hidden either way.
			if (command != null && command.CanExecute(result))
			{
				command.Execute(result);
			}

			Util.HideSoftInput(Context, _primary);
		}

		/// <summary>
		/// The native box is cleared before the element. When UpdateTextProperty returns false
		/// nothing more happens; otherwise the command receives Id -1 and an empty key.
		/// </summary>
		void OnDeleteClick(object sender, EventArgs e)
		{
			_primary.Text = string.Empty;

			if (!TitledAutoCompleteEntry.UpdateTextProperty(Element, string.Empty))
				return;

			var result = new SuggestResult
			{
				Id = -1,
				Key = string.Empty
			};
			var command = TitledAutoCompleteEntry.GetSuggestedCommand(Element);
			if (command != null && command.CanExecute(result))
			{
				command.Execute(result);
			}
		}

		/// <summary>
		/// The Done key drops focus, which in turn runs the focus-loss path in FocusChangedAction.
		/// </summary>
		void HandleEditorAction(object sender, TextView.EditorActionEventArgs e)
		{
			if (e.ActionId == ImeAction.Done)
			{
				_primary.ClearFocus();
			}
		}

		void FocusChangedAction(object sender, Android.Views.View.FocusChangeEventArgs e)
		{
			var autocomplete = sender as NativeAutoCompleteEntry;
			if (autocomplete == null) return;

			var hasFocus = e.HasFocus;
#pragma warning disable XF0003
			if (hasFocus)
			{
				// With suggestions on, the element is asked to scroll to its Y position, and the
				// list opens once the text is long enough: with threshold 2, the text "ab" opens
				// it and "a" does not.
				if (Element.IsSuggestable)
				{
					var location = (int)Element.Y;
					TitledAutoCompleteEntry.UpdateScrollTo(Element, location);

					var threshold = autocomplete.Threshold;
					var length = string.IsNullOrEmpty(autocomplete.Text) ? 0 : autocomplete.Text.Length;
					if (threshold <= length)
						autocomplete.OpenAutoCompleteList(true);
				}

				autocomplete.ItemClick += ItemClick;
				autocomplete.EditorAction += HandleEditorAction;
			}
			else
			{
				// Focus loss sends -1 where focus gain sent the element's Y.
				TitledAutoCompleteEntry.UpdateScrollTo(Element, -1);

				autocomplete.ItemClick -= ItemClick;
				autocomplete.EditorAction -= HandleEditorAction;

				// The typed text is committed on focus loss. When UpdateTextProperty returns true,
				// the command gets an id with bit value 512 set on the key (key 3 gives 515), so
				// it differs from a picked suggestion's id whenever the key lacks that bit.
				var suggest = autocomplete.Text;
				if (TitledAutoCompleteEntry.UpdateTextProperty(Element, suggest))
				{
					var result = new SuggestResult
					{
						Id = _suggestKey | 512,
						Key = suggest
					};

					var command = TitledAutoCompleteEntry.GetSuggestedCommand(Element);
					if (command != null && command.CanExecute(result))
					{
						command.Execute(result);
					}
				}

				Util.HideSoftInput(Context, autocomplete);
			}

			// Runs on both focus gain and loss, so the element's focus flag follows e.HasFocus.
			TitledAutoCompleteEntry.UpdateFocussingProperty(Element, hasFocus);
#pragma warning restore XF0003
		}

		void OnHeightChanged()
		{
			// Element.Height is in device-independent units, so the spacer pixel heights are
			// divided by density to match; the remainder is split 40/60 between title and wrapper
			// and converted back to pixels. At density 2, height 60 and 8 px spacers: 60-4-4=52,
			// the title gets (int)41.6=41 px and the wrapper (int)62.4=62 px.
			var scaledDensity = Context.Resources.DisplayMetrics.Density;
			var height = Element.Height - _spLT.LayoutParameters.Height / scaledDensity - _spRB.LayoutParameters.Height / scaledDensity;
			var titleHeight = (int)(height * 0.4f * scaledDensity);
			var callouHeight = (int)(height * 0.6f * scaledDensity);
			_title.LayoutParameters.Height = titleHeight;
			_wrapper.LayoutParameters.Height = callouHeight;
		}

		async Task UpdateDelivery(string officeCode)
		{
			await SuggestDeliveryInfoManeger.GetInstance().SetSuggestOrderNo(officeCode);
		}
	}
}
