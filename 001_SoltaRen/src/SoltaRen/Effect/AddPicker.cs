/*
 * Keeps picker settings as attached bindable properties on any view and adds or removes a routing
 * effect on that view when IsEnabled changes. Title, ItemsSource, SelectedIndex and Command only
 * store values. The IsEnabled change handler is the only logic here: it attaches at most one
 * PickerEffect while the flag is true and removes that instance when the flag turns false.
 */
using System.Collections;
using System.Linq;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Effect
{
    /// <summary>
    /// Attached properties that turn any view into a list picker: a tap shows Title and the items of
    /// ItemsSource; the choice is written to SelectedIndex and Command runs with that index.
    /// IsEnabled attaches the platform effect "SoltaRen.AddPicker" that shows the list.
    /// </summary>
    public static class AddPicker
    {
        public static readonly BindableProperty TitleProperty = BindableProperty.CreateAttached("Title", typeof(string), typeof(AddPicker), string.Empty);
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.CreateAttached("ItemsSource", typeof(IList), typeof(AddPicker), null);
        /// <summary>
        /// The default of -1 means no item is chosen. TwoWay binding lets an index set on the view
        /// flow back to the bound source property.
        /// </summary>
        public static readonly BindableProperty SelectedIndexProperty = BindableProperty.CreateAttached("SelectedIndex", typeof(int), typeof(AddPicker), -1, BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.CreateAttached("Command", typeof(ICommand), typeof(AddPicker), null);
        /// <summary>
        /// This is the only property with a change handler, so toggling it is what attaches or
        /// detaches the effect.
        /// </summary>
        public static readonly BindableProperty IsEnabledProperty = BindableProperty.CreateAttached("IsEnabled", typeof(bool), typeof(AddPicker), false, propertyChanged: OnIsEnabledChanged);

        public static string GetTitle(BindableObject view) => (string)view.GetValue(TitleProperty);
        public static void SetTitle(BindableObject view, string value) => view.SetValue(TitleProperty, value);
        public static IList GetItemsSource(BindableObject view) => (IList)view.GetValue(ItemsSourceProperty);
        public static void SetItemsSource(BindableObject view, IList value) => view.SetValue(ItemsSourceProperty, value);
        public static int GetSelectedIndex(BindableObject view) => (int)view.GetValue(SelectedIndexProperty);
        public static void SetSelectedIndex(BindableObject view, int value) => view.SetValue(SelectedIndexProperty, value);
        public static ICommand GetCommand(BindableObject view) => (ICommand)view.GetValue(CommandProperty);
        public static void SetCommand(BindableObject view, ICommand value) => view.SetValue(CommandProperty, value);
        public static bool GetIsEnabled(BindableObject view) => (bool)view.GetValue(IsEnabledProperty);
        public static void SetIsEnabled(BindableObject view, bool value) => view.SetValue(IsEnabledProperty, value);

        private static void OnIsEnabledChanged(BindableObject bindable, object oldValue, object newValue)
        {
            // Only a View has an Effects collection, so setting the property on any other bindable
            // object has no effect.
            if (!(bindable is View view)) return;
            // Looking up an existing PickerEffect stops a repeated true value from attaching a
            // second effect. It also gives a false value the exact instance to remove.
            var effect = view.Effects.FirstOrDefault(e => e is PickerEffect);
            if ((bool)newValue && effect == null)
            {
                view.Effects.Add(new PickerEffect());
            }
            else if (!(bool)newValue && effect != null)
            {
                view.Effects.Remove(effect);
            }
        }

        private class PickerEffect : RoutingEffect
        {
            /// <summary>
            /// The routing name joins "SoltaRen." to the class name, giving "SoltaRen.AddPicker". A
            /// platform effect must be exported under that resolution group and name for this
            /// routing effect to resolve to it.
            /// </summary>
            public PickerEffect() : base("SoltaRen." + nameof(AddPicker))
            {
            }
        }
    }
}
