/*
 * Renders TitledTwinAutoCompleteEntry as a native layout with a title, a red caution line, two
 * NativeAutoCompleteEntry fields that share one suggestion adapter, and a clear button.
 * OnElementChanged inflates and configures everything once and then pushes the element's current
 * values in. OnElementPropertyChanged routes later changes to small methods that each copy one
 * value. Edits flow back only on focus loss, list pick or clear: the renderer writes the element's
 * Text or SecondaryText and then runs the element's suggested command with a SuggestResult.
 */
using GarteLix.Common;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.Utils;
using SoltaRen.Droid.Widget;
using SoltaRen.Models;
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using System.Threading.Tasks;
using System.Windows.Input;
using Android.Content;
using Android.Graphics;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Android.Widget;
using AndroidX.Core.View;
using SoltaRen.Controls;
using SoltaRen.Droid.CustomRenderers;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using Color = Android.Graphics.Color;
using ImageButton = Android.Widget.ImageButton;
using KeyboardExtensions = Xamarin.Forms.Platform.Android.KeyboardExtensions;
using Util = SoltaRen.Droid.Utils.Util;

[assembly: ExportRenderer(typeof(TitledTwinAutoCompleteEntry), typeof(TitledTwinAutoCompleteEntryRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class TitledTwinAutoCompleteEntryRenderer : ViewRenderer<TitledTwinAutoCompleteEntry, ViewGroup>
    {
        private TextView _title = null!;
        private TextView _sub = null!;
        private NativeAutoCompleteEntry _primary = null!;
        private NativeAutoCompleteEntry _secondary = null!;

        private ImageButton _clearButton = null!;
        private LinearLayout _wrapper = null!;

        private Space _spLT = null!;
        private Space _spRB = null!;

        /// <summary>
        /// Shared by both fields while suggestions are on. ItemClick expects each matched item to
        /// be in the form primary:secondary.
        /// </summary>
        private AutoCompletableArrayAdapter _adapter = null!;
        /// <summary>
        /// Empty adapter that is swapped in when IsSuggestable is false, so the dropdown has no
        /// entries to show.
        /// </summary>
        private IListAdapter _defaultAdapter = null!;
        /// <summary>
        /// Cached copies of the element's SuggestKey and SecondarySuggestKey, used as the result Id
        /// when a suggestion is picked in the matching field.
        /// </summary>
        private int _suggestKey;
        private int _secondarySuggestKey;

        private string Customer = GarteLix.Common.Util.GetTranslateString("ReportCreate_Label_customer_code_and_name");

        private static readonly bool IsDebugLog = BuildConfig.IsDebug && false;

        public TitledTwinAutoCompleteEntryRenderer(Context context): base(context)
        {
        }

        protected override async void OnElementChanged(ElementChangedEventArgs<TitledTwinAutoCompleteEntry> e)
        {
            base.OnElementChanged(e);

            // All setup runs only when no native control exists yet; a later element swap skips it
            // entirely.
            if (Control == null)
            {
                if (LayoutInflater.FromContext(Context)!.Inflate(Resource.Layout.TitledTwinAutoCompleteEntry, null)
                    is not ViewGroup view) return;

                _wrapper = view.FindViewById<LinearLayout>(Resource.Id.Wrapper);
                _spLT = view?.FindViewById<Space>(Resource.Id.spLT);
                _spRB = view?.FindViewById<Space>(Resource.Id.spRB);

                // The random id gives the root a view id, so both fields can use it as
                // DropDownAnchor and the dropdown lines up with the whole control rather than with
                // one field.
                Random random = new();
                view.Id = random.Next();

                if (view.FindViewById(Resource.Id.tvTitle) is TextView tvTitle)
                {
                    _title = tvTitle;
                    _title.Typeface = Typeface.DefaultBold;
                }
                if (view.FindViewById(Resource.Id.tvSub) is TextView tvSub)
                {
                    _sub = tvSub;
                    _sub.SetTextColor(Color.Red);
                }
                if (view.FindViewById(Resource.Id.etPrimary) is NativeAutoCompleteEntry etPrimary)
                    _primary = etPrimary;
                if (view.FindViewById(Resource.Id.etSecondary) is NativeAutoCompleteEntry etSecondary)
                    _secondary = etSecondary;

                // Without both fields, nothing is configured and SetNativeControl is never called.
                if (_primary == null || _secondary == null) return;

                _defaultAdapter = new ArrayAdapter<string>(Context, Resource.Layout.select_dialog_item_material);
                _adapter = new AutoCompletableArrayAdapter(Context, null);
                // Element.FontSize is applied to both fields as raw pixels.
                float fontSize = (float)((Entry)Element).FontSize;

                _primary.EnoughToFilterAulwaysTrue = true;
                _primary.ImeOptions = ImeAction.Done;
                // The primary field takes the Forms keyboard's input type plus the multi-line IME
                // flag and the no-suggestions flag, while the secondary below uses only
                // SecondaryKeyboard's type.
                _primary.InputType = KeyboardExtensions.ToInputType(((InputView)e.NewElement).Keyboard) | InputTypes.TextFlagImeMultiLine |
                    InputTypes.TextFlagNoSuggestions;
                _primary.DropDownAnchor = view.Id;
                _primary.Adapter = _adapter;
                _primary.SetSingleLine(true);
                _primary.SetTextSize(ComplexUnitType.Px, fontSize);
                _primary.SetBackgroundColor(Color.Transparent);

                // A limit of zero or less leaves the length unrestricted; the same applies to
                // SecondaryLimit.
                if (0 < ((TitledAutoCompleteEntry)e.NewElement).PrimaryLimit)
                {
                    _primary.SetMaxLength(((TitledAutoCompleteEntry)e.NewElement).PrimaryLimit);
                }

                string hint = ((TitledTwinAutoCompleteEntry)e.NewElement).Placeholder;
                if (!string.IsNullOrEmpty(hint))
                    _primary.Hint = hint;

                _secondary.EnoughToFilterAulwaysTrue = true;
                _secondary.ImeOptions = ImeAction.Done;
                _secondary.InputType = KeyboardExtensions.ToInputType(e.NewElement.SecondaryKeyboard);
                _secondary.DropDownAnchor = view.Id;
                _secondary.Adapter = _adapter;
                _secondary.SetSingleLine(true);
                _secondary.SetTextSize(ComplexUnitType.Px, fontSize);
                _secondary.SetBackgroundColor(Color.Transparent);
                if (0 < e.NewElement.SecondaryLimit)
                {
                    _secondary.SetMaxLength(e.NewElement.SecondaryLimit);
                }

                string secondaryHint = ((TitledTwinAutoCompleteEntry)e.NewElement).SecondaryPlaceholder;
                if (!string.IsNullOrEmpty(secondaryHint))
                    _secondary.Hint = secondaryHint;

                if (view.FindViewById(Resource.Id.clear) is ImageButton clearButton)
                {
                    _clearButton = clearButton;
                    _clearButton.Click += OnDeleteClick;
                }

                // Sizes follow the user's font scale: with ScaledDensity 3, the button is 78 px
                // wide with 18 px of right padding.
                float desity = Resources!.DisplayMetrics!.ScaledDensity;
                _clearButton.LayoutParameters!.Width = (int)(26 * desity);
                _clearButton.SetPadding(0, 0, (int)(6 * desity), 0);

                // Focus handlers are attached after the native control is set, and then the
                // element's values are pushed in. OnItemsSourceChanged is awaited before the text
                // is applied, so the adapter already holds its items when the fields receive their
                // text.
                SetNativeControl(view);
                _primary.FocusChange += FocusChangedAction;
                _secondary.FocusChange += FocusChangedAction;

                UpdateThreshold();
                UpdateTitle();
                UpdateCaution();
                await OnItemsSourceChanged();
                OnTextChanged();
                OnSecondaryTextChanged();
                CautionVisibilityChanged();
                OnPrimaryEnabledChanged();
                OnSecondaryEnabledChanged();
                // This can replace the shared adapter assigned above with the empty default when
                // IsSuggestable is false.
                OnSuggestableChanged();
                OnSuggestKeyChanged();
            }
        }

        /// <summary>
        /// Each branch re-reads one element property. Text and SecondaryText changes also
        /// invalidate their field so it redraws.
        /// </summary>
        protected override async void OnElementPropertyChanged(object? sender, PropertyChangedEventArgs e)
        {
            base.OnElementPropertyChanged(sender, e);

            if (e.PropertyName == TitledTwinAutoCompleteEntry.IsPrimaryEnabledProperty.PropertyName)
            {
                OnPrimaryEnabledChanged();
            }
            if (e.PropertyName == TitledTwinAutoCompleteEntry.IsSecondaryEnabledProperty.PropertyName)
            {
                OnSecondaryEnabledChanged();
            }

            if (e.PropertyName == TitledAutoCompleteEntry.IsSuggestableProperty.PropertyName)
            {
                OnSuggestableChanged();
            }

            // Changing Invalidator takes the same refresh path as a new ItemsSource. The refresh
            // still stops early if _adapter.IsElementsChanged reports no difference.
            if (e.PropertyName == TitledAutoCompleteEntry.ItemsSourceProperty.PropertyName ||
                e.PropertyName == TitledAutoCompleteEntry.InvalidatorProperty.PropertyName)
            {
                await OnItemsSourceChanged();
            }

            if (e.PropertyName == TitledAutoCompleteEntry.IsCautionVisibleProperty.PropertyName)
            {
                CautionVisibilityChanged();
            }

            if (e.PropertyName == VisualElement.HeightProperty.PropertyName)
            {
                OnHeightChanged();
            }

            if (e.PropertyName == Entry.TextProperty.PropertyName)
            {
                OnTextChanged();
                _primary.Invalidate();
            }
            if (e.PropertyName == TitledTwinAutoCompleteEntry.SecondaryTextProperty.PropertyName)
            {
                OnSecondaryTextChanged();
                _secondary.Invalidate();
            }
            if (e.PropertyName == TitledAutoCompleteEntry.SuggestKeyProperty.PropertyName ||
                e.PropertyName == TitledTwinAutoCompleteEntry.SecondarySuggestKeyProperty.PropertyName)
            {
                OnSuggestKeyChanged();
            }

            if (e.PropertyName == TitledAutoCompleteEntry.ThresholdProperty.PropertyName)
            {
                UpdateThreshold();
            }
        }

        /// <summary>
        /// Both fields share the element's single Threshold, which FocusChangedAction compares with
        /// the text length before opening the list.
        /// </summary>
        private void UpdateThreshold()
        {
            if (Element == null) return;

            _primary.Threshold = Element.Threshold;
            _secondary.Threshold = Element.Threshold;
        }

        private void CautionVisibilityChanged()
        {
            if (Element == null) return;

            // Invisible rather than Gone keeps the caution line's space, so the layout does not
            // shift when it toggles.
            ViewStates visibility = Element.IsCautionVisible ? ViewStates.Visible : ViewStates.Invisible;
            _sub.Visibility = visibility;
        }

        /// <summary>
        /// Title and caution sizes are raw pixels too. UpdateTitle and UpdateCaution run only at
        /// setup, since OnElementPropertyChanged has no branch for their properties.
        /// </summary>
        private void UpdateTitle()
        {
            if (Element == null) return;

            _title.Text = Element.Title;
            float fontSize = (float)Element.TitleSize;
            _title.SetTextSize(ComplexUnitType.Px, fontSize);

            Color titleColor = Element.TitleColor.ToAndroid();
            _title.SetTextColor(titleColor);
        }

        private void UpdateCaution()
        {
            if (Element == null) return;

            _sub.Text = Element.Caution;
            float fontSize = (float)Element.CautionSize;
            _sub.SetTextSize(ComplexUnitType.Px, fontSize);

            Color titleColor = Element.CautionColor.ToAndroid();
            _sub.SetTextColor(titleColor);
        }

        /// <summary>
        /// A null or empty ItemsSource returns early and leaves the previous suggestions in place.
        /// Otherwise the list is copied and loaded only if the adapter reports it differs. The
        /// items go to both AddAll and AddItems before the change notice, and then only the primary
        /// field re-runs its filtering.
        /// </summary>
        private async Task OnItemsSourceChanged()
        {
            IList<string>? source = Element?.ItemsSource;

            if (source == null || !source.Any())
                return;

            List<string> itemsSource = source.ToList();

            if (!_adapter.IsElementsChanged(itemsSource))
                return;

            _adapter.Clear();
            _adapter.AddAll(itemsSource);
            _adapter.AddItems(itemsSource);
            _adapter.NotifyDataSetChanged();

            _primary.UpdateFiltering();
        }

        private void OnTextChanged()
        {
            if (Element == null) return;

            _primary.Text = Element.Text;
        }

        private void OnSecondaryTextChanged()
        {
            if (Element == null) return;

            _secondary.Text = Element.SecondaryText;
        }

        private void OnPrimaryEnabledChanged()
        {
            if (Element == null) return;
            _primary.Enabled = Element.IsPrimaryEnabled;
        }

        private void OnSecondaryEnabledChanged()
        {
            if (Element == null) return;
            _secondary.Enabled = Element.IsSecondaryEnabled;
        }

        private void OnSuggestableChanged()
        {
            if (Element == null) return;

            bool toggle = Element.IsSuggestable;
            _primary.Adapter = toggle ? _adapter : _defaultAdapter;
            _secondary.Adapter = toggle ? _adapter : _defaultAdapter;
        }

        private void OnSuggestKeyChanged()
        {
            if (Element == null) return;

            _suggestKey = Element.SuggestKey;
            _secondarySuggestKey = Element.SecondarySuggestKey;
        }

        /// <summary>
        /// The adapter is cleared and disposed, the handlers added in OnElementChanged are removed,
        /// and both fields drop their adapter. The null checks cover a renderer whose setup stopped
        /// early.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            if (disposing)
            {
                if (_adapter != null)
                {
                    _adapter.Clear();
                    _adapter.Dispose();
                }
                _adapter = null;
                _defaultAdapter = null;

                if (_clearButton != null)
                    _clearButton.Click -= OnDeleteClick;
                Util.CleanupView(_clearButton);

                if (_primary != null)
                {
                    _primary.FocusChange -= FocusChangedAction;
                    _primary.Adapter = null;
                }

                if (_secondary != null)
                {
                    _secondary.FocusChange -= FocusChangedAction;
                    _secondary.Adapter = null;
                }

                Util.CleanupView(_title);
                Util.CleanupView(_sub);
            }
        }

        /// <summary>
        /// Attached only while a field has focus. The matched item is split on ':'. For example,
        /// "A01:Alpha" sets Text to "A01" when picked in the primary field, or SecondaryText to
        /// "Alpha" in the secondary one. The result carries the whole item as Key, with that
        /// field's cached suggest key as Id. The command runs only if CanExecute accepts the
        /// result, and the keyboard is then hidden.
        /// </summary>
        private void ItemClick(object? sender, AdapterView.ItemClickEventArgs e)
        {
            if (sender is not NativeAutoCompleteEntry view) return;

            SuggestResult result = default;
            int position = e.Position;
            string key = _adapter.GetMatchedItem(position);

            string[] item = key.Split(':');

            switch (view.Id)
            {
                case Resource.Id.etPrimary:
                {
                    var primary = item[0];
                    result.Id = _suggestKey;
                    TitledAutoCompleteEntry.UpdateTextProperty(Element, primary);
                    break;
                }
                case Resource.Id.etSecondary:
                {
                    var secondary = item[1];
                    result.Id = _secondarySuggestKey;
                    TitledTwinAutoCompleteEntry.UpdateSecondaryTextProperty(Element, secondary);
                    break;
                }
            }

            result.Key = key;
            ICommand command = TitledAutoCompleteEntry.GetSuggestedCommand(Element);
            if (command != null && command.CanExecute(result))
            {
                command.Execute(result);
            }

            Util.HideSoftInput(Context, view);
        }

        /// <summary>
        /// Clears only the enabled fields, both natively and on the element. The command gets Id -1
        /// and an empty Key, and only when the update call for at least one field returned true.
        /// </summary>
        private void OnDeleteClick(object? sender, EventArgs e)
        {
            bool changePrimary = false;
            if (Element.IsPrimaryEnabled)
            {
                _primary.Text = string.Empty;
                changePrimary = TitledAutoCompleteEntry.UpdateTextProperty(Element, string.Empty);
            }

            bool changeSecondary = false;
            if (Element.IsSecondaryEnabled)
            {
                _secondary.Text = string.Empty;
                changeSecondary = TitledTwinAutoCompleteEntry.UpdateSecondaryTextProperty(Element, string.Empty);
            }

            if (changePrimary || changeSecondary)
            {
                SuggestResult result = new SuggestResult { Id = -1, Key = string.Empty };
                ICommand command = TitledAutoCompleteEntry.GetSuggestedCommand(Element);
                if (command != null && command.CanExecute(result))
                {
                    command.Execute(result);
                }
            }
        }

        /// <summary>
        /// Done only clears focus; the resulting focus loss in FocusChangedAction then writes the
        /// text back and runs the command.
        /// </summary>
        private static void HandleEditorAction(object? sender, TextView.EditorActionEventArgs e)
        {
            if (sender is not NativeAutoCompleteEntry view) return;

            if (e.ActionId == ImeAction.Done)
            {
                view?.ClearFocus();
                return;
            }
        }


        /// <summary>
        /// Shared by both fields; the sender tells which one changed focus.
        /// </summary>
        private void FocusChangedAction(object? sender, FocusChangeEventArgs e)
        {
            if (sender is not NativeAutoCompleteEntry view) return;

            if (e.HasFocus)
            {
                // With suggestions on, the element's Y is sent through UpdateScrollTo. The list
                // opens at once when the text already meets the threshold: with threshold 2, "ab"
                // opens it and "a" does not.
                if (Element.IsSuggestable)
                {
                    int positionY = (int)Element.Y;
                    TitledAutoCompleteEntry.UpdateScrollTo(Element, positionY);

                    int threshold = view.Threshold;
                    int length = string.IsNullOrEmpty(view.Text) ? 0 : view.Text!.Length;
                    if (threshold <= length)
                    {
                        view.OpenAutoCompleteList(true);
                    }
                }

                // Subscribed on focus and removed on blur, so only the focused field reacts to
                // list picks and the Done key.
                view.ItemClick += ItemClick;
                view.EditorAction += HandleEditorAction;
            }
            else
            {
                view.ItemClick -= ItemClick;
                view.EditorAction -= HandleEditorAction;

                // On blur, the field's text is written back to the element. The key always joins
                // both fields as primary:secondary, for example "A01:Alpha". The Id is the
                // element's current suggest key for the blurred field. Primary text first passes
                // through InputRestrictionText.Restricyion with PrimaryInputItem, and the
                // restricted value is both stored and used in the key.
                int suggestKey = -1;
                string key = string.Empty;
                bool textChanged = false;
                switch (view.Id)
                {
                    case Resource.Id.etPrimary:
                        suggestKey = Element.SuggestKey;
                        string primary = InputRestrictionText.Restricyion(Element.PrimaryInputItem, _primary.Text);
                        key = string.Format("{0}:{1}", primary, _secondary.Text);
                        textChanged = TitledAutoCompleteEntry.UpdateTextProperty(Element, primary);
                        break;

                    case Resource.Id.etSecondary:
                        suggestKey = Element.SecondarySuggestKey;
                        string secondary = _secondary.Text;
                        key = string.Format("{0}:{1}", _primary.Text, secondary);
                        textChanged = TitledTwinAutoCompleteEntry.UpdateSecondaryTextProperty(Element, secondary);
                        break;
                }

                // The command runs only when the update call returned true.
                if (textChanged)
                {
                    SuggestResult result = new SuggestResult { Id = suggestKey, Key = key };
                    ICommand command = TitledAutoCompleteEntry.GetSuggestedCommand(Element);
                    if (command != null && command.CanExecute(result))
                    {
                        command.Execute(result);
                    }
                }

                Util.HideSoftInput(Context, view);
                // The -1 here pairs with the Y value sent through UpdateScrollTo when the field
                // gained focus.
                TitledAutoCompleteEntry.UpdateScrollTo(Element, -1);
            }
        }

        /// <summary>
        /// Splits the element's height, less the two spacers, 40/60 between title and input row.
        /// Spacer heights are pixels, so they are divided by Density to match the element's units.
        /// For example, density 2, height 100 and spacers of 10 px each leave 90, so the title gets
        /// 72 px and the wrapper 108 px.
        /// </summary>
        private void OnHeightChanged()
        {
            float density = Context!.Resources!.DisplayMetrics!.Density;
            double height = Element!.Height - _spLT!.LayoutParameters!.Height / density - _spRB!.LayoutParameters!.Height / density;
            int titleHeight = (int)(height * 0.4f * density);
            int wrapperHeight = (int)(height * 0.6f * density);
            _title.LayoutParameters!.Height = titleHeight;
            _wrapper.LayoutParameters!.Height = wrapperHeight;
        }
    }
}
