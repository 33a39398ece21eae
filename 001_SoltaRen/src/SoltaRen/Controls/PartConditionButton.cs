/*
 * Holds an int index and an object-typed property for a condition button. SelectedIndex defaults
 * to 0 and has no validation callback, so any int, including a negative one, is stored as given.
 */
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Button showing the icon of a part condition (SelectedIndex into PartCondition).</summary>
    public class PartConditionButton : View
    {
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.Create(nameof(SelectedIndex), typeof(int), typeof(PartConditionButton), 0);
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(PartConditionButton), null);

        public int SelectedIndex { get => (int)GetValue(SelectedIndexProperty); set => SetValue(SelectedIndexProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
    }
}
