/*
 * Connects a TabbedPage's tab switches to a bindable command. Attaching copies the page's binding
 * context and subscribes to its two events, and detaching removes those handlers and drops the
 * page reference. Each switch passes the new CurrentPage to Command only when CanExecute allows
 * it.
 */
using System;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Behaviors
{
    /// <summary>
    /// Runs Command with the newly shown page whenever the tab changes. Takes the tabbed page's
    /// BindingContext so that XAML bindings on the behavior resolve against its view model.
    /// </summary>
    public class CurrentPageChangedsToCommandBehavior : Behavior<TabbedPage>
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(CurrentPageChangedsToCommandBehavior), null);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }

        private TabbedPage _page;

        protected override void OnAttachedTo(TabbedPage bindable)
        {
            base.OnAttachedTo(bindable);
            _page = bindable;
            // A behavior is not in the page's visual tree, so it does not inherit the page's
            // BindingContext; this copy, kept current by OnBindingContextChanged, gives its XAML
            // bindings a source.
            BindingContext = bindable.BindingContext;
            bindable.BindingContextChanged += OnBindingContextChanged;
            bindable.CurrentPageChanged += OnCurrentPageChanged;
        }

        protected override void OnDetachingFrom(TabbedPage bindable)
        {
            bindable.CurrentPageChanged -= OnCurrentPageChanged;
            bindable.BindingContextChanged -= OnBindingContextChanged;
            // Cleared on detach, so a late context change sets null through the ?. below instead
            // of reading a page the behavior no longer serves.
            _page = null;
            base.OnDetachingFrom(bindable);
        }

        private void OnBindingContextChanged(object sender, EventArgs e) => BindingContext = _page?.BindingContext;

        private void OnCurrentPageChanged(object sender, EventArgs e)
        {
            var page = ((TabbedPage)sender).CurrentPage;
            var command = Command;
            // Command is read once into a local so CanExecute and Execute see the same instance; a
            // null command or a false CanExecute drops the switch silently.
            if (command != null && command.CanExecute(page))
            {
                command.Execute(page);
            }
        }
    }
}
