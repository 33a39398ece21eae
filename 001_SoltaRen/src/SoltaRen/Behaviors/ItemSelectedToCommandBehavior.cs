using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Behaviors
{
    /// <summary>
    /// Runs Command with the selected item when a list row is selected, then clears the selection
    /// so the same row can be chosen again. Takes the list's BindingContext so that XAML bindings on
    /// the behavior resolve against the page's view model.
    /// </summary>
    public class ItemSelectedToCommandBehavior : Behavior<ListView>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ItemSelectedToCommandBehavior), null);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        private ListView _listView;

        protected override void OnAttachedTo(ListView bindable)
        {
            base.OnAttachedTo(bindable);
            _listView = bindable;
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            bindable.ItemSelected += OnItemSelected;
        }

        protected override void OnDetachingFrom(ListView bindable)
        {
            bindable.ItemSelected -= OnItemSelected;
            bindable.BindingContextChanged -= OnBindingContextChanged;
            _listView = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = _listView?.BindingContext;

        private void OnItemSelected(object sender, SelectedItemChangedEventArgs e)
        {
            // Clearing the selection raises ItemSelected again with null, which is ignored.
            if (e.SelectedItem == null) return;
            var command = Command;
            if (command != null && command.CanExecute(e.SelectedItem))
            {
                command.Execute(e.SelectedItem);
            }
            ((ListView)sender).SelectedItem = null;
        }
    }
}
