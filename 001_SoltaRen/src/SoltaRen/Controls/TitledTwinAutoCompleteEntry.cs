/*
 * Extends TitledAutoCompleteEntry with properties for a second box. The Secondary properties
 * parallel inherited ones such as Text, Placeholder, Keyboard, SuggestKey and PrimaryLimit, and
 * enable flags exist for each box. SecondaryText is the only new TwoWay property.
 * UpdateSecondaryTextProperty does for SecondaryText what the inherited UpdateTextProperty does
 * for Text.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Two suggestion entries in one row (code and name). Suggestions read "code:name"; the primary
    /// box gets the code and the secondary box the name.
    /// </summary>
    public class TitledTwinAutoCompleteEntry : TitledAutoCompleteEntry
    {
        /// <summary>
        /// Starts null rather than empty, so code reading SecondaryText must allow for null.
        /// </summary>
        public static readonly BindableProperty SecondaryTextProperty = BindableProperty.Create(nameof(SecondaryText), typeof(string), typeof(TitledTwinAutoCompleteEntry), null, BindingMode.TwoWay);
        public static readonly BindableProperty SecondaryPlaceholderProperty = BindableProperty.Create(nameof(SecondaryPlaceholder), typeof(string), typeof(TitledTwinAutoCompleteEntry), string.Empty);
        public static readonly BindableProperty SecondaryKeyboardProperty = BindableProperty.Create(nameof(SecondaryKeyboard), typeof(Keyboard), typeof(TitledTwinAutoCompleteEntry), Keyboard.Default);
        /// <summary>
        /// SecondaryLimit and SecondarySuggestKey default to 0, matching the inherited PrimaryLimit
        /// and SuggestKey.
        /// </summary>
        public static readonly BindableProperty SecondaryLimitProperty = BindableProperty.Create(nameof(SecondaryLimit), typeof(int), typeof(TitledTwinAutoCompleteEntry), 0);
        public static readonly BindableProperty SecondarySuggestKeyProperty = BindableProperty.Create(nameof(SecondarySuggestKey), typeof(int), typeof(TitledTwinAutoCompleteEntry), 0);
        /// <summary>
        /// Both boxes start enabled, and these flags are separate from the inherited IsEnabled.
        /// </summary>
        public static readonly BindableProperty IsPrimaryEnabledProperty = BindableProperty.Create(nameof(IsPrimaryEnabled), typeof(bool), typeof(TitledTwinAutoCompleteEntry), true);
        public static readonly BindableProperty IsSecondaryEnabledProperty = BindableProperty.Create(nameof(IsSecondaryEnabled), typeof(bool), typeof(TitledTwinAutoCompleteEntry), true);
        public static readonly BindableProperty PrimaryInputItemProperty = BindableProperty.Create(nameof(PrimaryInputItem), typeof(string), typeof(TitledTwinAutoCompleteEntry), null);

        public string SecondaryText { get => (string)GetValue(SecondaryTextProperty); set => SetValue(SecondaryTextProperty, value); }
        public string SecondaryPlaceholder { get => (string)GetValue(SecondaryPlaceholderProperty); set => SetValue(SecondaryPlaceholderProperty, value); }
        /// <summary>
        /// KeyboardTypeConverter lets XAML name the second box's keyboard, for example Numeric.
        /// </summary>
        [TypeConverter(typeof(KeyboardTypeConverter))]
        public Keyboard SecondaryKeyboard { get => (Keyboard)GetValue(SecondaryKeyboardProperty); set => SetValue(SecondaryKeyboardProperty, value); }
        public int SecondaryLimit { get => (int)GetValue(SecondaryLimitProperty); set => SetValue(SecondaryLimitProperty, value); }
        public int SecondarySuggestKey { get => (int)GetValue(SecondarySuggestKeyProperty); set => SetValue(SecondarySuggestKeyProperty, value); }
        public bool IsPrimaryEnabled { get => (bool)GetValue(IsPrimaryEnabledProperty); set => SetValue(IsPrimaryEnabledProperty, value); }
        public bool IsSecondaryEnabled { get => (bool)GetValue(IsSecondaryEnabledProperty); set => SetValue(IsSecondaryEnabledProperty, value); }
        /// <summary>Input-restriction kind applied to the primary text before it is committed.</summary>
        public string PrimaryInputItem { get => (string)GetValue(PrimaryInputItemProperty); set => SetValue(PrimaryInputItemProperty, value); }

        /// <summary>Stores the secondary text; true when it changed.</summary>
        public static bool UpdateSecondaryTextProperty(BindableObject view, string text)
        {
            // Follows the same rule as the inherited UpdateTextProperty: string == treats null and
            // an empty string as different. A stored null with an incoming empty string is written
            // and returns true, while identical text returns false without writing. A null view
            // also returns false.
            if (view == null || (string)view.GetValue(SecondaryTextProperty) == text) return false;
            // Because SecondaryText is TwoWay, this write flows to a bound view model.
            view.SetValue(SecondaryTextProperty, text);
            return true;
        }
    }
}
