/*
 * Extends Entry with bindable properties for a title, a caution line, suggestion data and focus
 * and scroll state, plus static helpers that write into those properties. The helpers take a
 * BindableObject rather than this class, so code holding only a view element can call them, and
 * each does nothing when that element is null. UpdateTextProperty writes Entry's own Text, so
 * bindings on Text see the change.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Titled entry with a suggestion list. Text, Placeholder, Keyboard and FontSize come from Entry.
    /// Its renderer runs SuggestedCommand with a SuggestResult for a picked suggestion or committed input.
    /// </summary>
    public class TitledAutoCompleteEntry : Entry
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.Create(nameof(Title), typeof(string), typeof(TitledAutoCompleteEntry), string.Empty);
        public static readonly BindableProperty TitleSizeProperty = BindableProperty.Create(nameof(TitleSize), typeof(double), typeof(TitledAutoCompleteEntry), Font.Default.FontSize);
        /// <summary>
        /// The title starts black, and the caution colour below starts red.
        /// </summary>
        public static readonly BindableProperty TitleColorProperty = BindableProperty.Create(nameof(TitleColor), typeof(Color), typeof(TitledAutoCompleteEntry), Color.Black);
        public static readonly BindableProperty CautionProperty = BindableProperty.Create(nameof(Caution), typeof(string), typeof(TitledAutoCompleteEntry), string.Empty);
        public static readonly BindableProperty CautionSizeProperty = BindableProperty.Create(nameof(CautionSize), typeof(double), typeof(TitledAutoCompleteEntry), Font.Default.FontSize);
        public static readonly BindableProperty CautionColorProperty = BindableProperty.Create(nameof(CautionColor), typeof(Color), typeof(TitledAutoCompleteEntry), Color.Red);
        /// <summary>
        /// IsCautionVisible starts false, and IsSuggestable starts true.
        /// </summary>
        public static readonly BindableProperty IsCautionVisibleProperty = BindableProperty.Create(nameof(IsCautionVisible), typeof(bool), typeof(TitledAutoCompleteEntry), false);
        public static readonly BindableProperty IsSuggestableProperty = BindableProperty.Create(nameof(IsSuggestable), typeof(bool), typeof(TitledAutoCompleteEntry), true);
        /// <summary>
        /// Color.Default is the library's marker for no explicit colour, so the entry background
        /// has no colour of its own until set.
        /// </summary>
        public static readonly BindableProperty EntryBackgroundColorProperty = BindableProperty.Create(nameof(EntryBackgroundColor), typeof(Color), typeof(TitledAutoCompleteEntry), Color.Default);
        /// <summary>
        /// Typed IList&lt;string&gt;, unlike the non-generic lists of the other controls here, so a
        /// bound list must hold strings; it is null until set.
        /// </summary>
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList<string>), typeof(TitledAutoCompleteEntry), null);
        /// <summary>
        /// SuggestKey, Threshold and PrimaryLimit are plain ints defaulting to 0, 1 and 0, and
        /// nothing in this class reads them.
        /// </summary>
        public static readonly BindableProperty SuggestKeyProperty = BindableProperty.Create(nameof(SuggestKey), typeof(int), typeof(TitledAutoCompleteEntry), 0);
        public static readonly BindableProperty ThresholdProperty = BindableProperty.Create(nameof(Threshold), typeof(int), typeof(TitledAutoCompleteEntry), 1);
        public static readonly BindableProperty PrimaryLimitProperty = BindableProperty.Create(nameof(PrimaryLimit), typeof(int), typeof(TitledAutoCompleteEntry), 0);
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(TitledAutoCompleteEntry), null);
        public static readonly BindableProperty SuggestedCommandProperty = BindableProperty.Create(nameof(SuggestedCommand), typeof(ICommand), typeof(TitledAutoCompleteEntry), null);
        /// <summary>
        /// IsFocussing and ScrollTo keep the default OneWay mode, so values written by the static
        /// helpers reach a view model only if the binding itself asks for TwoWay or OneWayToSource.
        /// </summary>
        public static readonly BindableProperty ScrollToProperty = BindableProperty.Create(nameof(ScrollTo), typeof(int), typeof(TitledAutoCompleteEntry), -1);
        public static readonly BindableProperty IsFocussingProperty = BindableProperty.Create(nameof(IsFocussing), typeof(bool), typeof(TitledAutoCompleteEntry), false);

        public string Title { get => (string)GetValue(TitleProperty); set => SetValue(TitleProperty, value); }
        /// <summary>
        /// FontSizeConverter lets XAML give TitleSize and CautionSize as named sizes.
        /// </summary>
        [TypeConverter(typeof(FontSizeConverter))]
        public double TitleSize { get => (double)GetValue(TitleSizeProperty); set => SetValue(TitleSizeProperty, value); }
        public Color TitleColor { get => (Color)GetValue(TitleColorProperty); set => SetValue(TitleColorProperty, value); }
        public string Caution { get => (string)GetValue(CautionProperty); set => SetValue(CautionProperty, value); }
        [TypeConverter(typeof(FontSizeConverter))]
        public double CautionSize { get => (double)GetValue(CautionSizeProperty); set => SetValue(CautionSizeProperty, value); }
        public Color CautionColor { get => (Color)GetValue(CautionColorProperty); set => SetValue(CautionColorProperty, value); }
        public bool IsCautionVisible { get => (bool)GetValue(IsCautionVisibleProperty); set => SetValue(IsCautionVisibleProperty, value); }
        public bool IsSuggestable { get => (bool)GetValue(IsSuggestableProperty); set => SetValue(IsSuggestableProperty, value); }
        public Color EntryBackgroundColor { get => (Color)GetValue(EntryBackgroundColorProperty); set => SetValue(EntryBackgroundColorProperty, value); }
        public IList<string> ItemsSource { get => (IList<string>)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public int SuggestKey { get => (int)GetValue(SuggestKeyProperty); set => SetValue(SuggestKeyProperty, value); }
        public int Threshold { get => (int)GetValue(ThresholdProperty); set => SetValue(ThresholdProperty, value); }
        public int PrimaryLimit { get => (int)GetValue(PrimaryLimitProperty); set => SetValue(PrimaryLimitProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
        public ICommand SuggestedCommand { get => (ICommand)GetValue(SuggestedCommandProperty); set => SetValue(SuggestedCommandProperty, value); }
        /// <summary>Y position the page should scroll to while this entry has focus; -1 = none.</summary>
        public int ScrollTo { get => (int)GetValue(ScrollToProperty); set => SetValue(ScrollToProperty, value); }
        public bool IsFocussing { get => (bool)GetValue(IsFocussingProperty); set => SetValue(IsFocussingProperty, value); }

        /// <summary>
        /// A null view yields null through the null-conditional call, and the cast of null to
        /// ICommand succeeds, so callers must check the result before calling Execute.
        /// </summary>
        public static ICommand GetSuggestedCommand(BindableObject view) => (ICommand)view?.GetValue(SuggestedCommandProperty);

        /// <summary>Stores text from the platform view; true when it differs from the current Text.</summary>
        public static bool UpdateTextProperty(BindableObject view, string text)
        {
            // String == compares by value and treats null and an empty string as different. For
            // example, with Text "ab", an incoming "ab" returns false with no write, and an
            // incoming "abc" is stored and returns true. With Text null, an incoming empty string
            // also counts as a change.
            if (view == null || (string)view.GetValue(TextProperty) == text) return false;
            // TextProperty is Entry's inherited Text property, so bindings on Text see this write.
            view.SetValue(TextProperty, text);
            return true;
        }

        /// <summary>
        /// Sets IsFocussing directly, with no equality check, and skips a null view.
        /// </summary>
        public static void UpdateFocussingProperty(BindableObject view, bool hasFocus) => view?.SetValue(IsFocussingProperty, hasFocus);

        /// <summary>
        /// Sets ScrollTo to the given Y position and skips a null view.
        /// </summary>
        public static void UpdateScrollTo(BindableObject view, int positionY) => view?.SetValue(ScrollToProperty, positionY);
    }
}
