/*
 * Holds the bindable state of a swipeable image list: the items, the shown item, a command, an
 * Invalidator value and the swipe flag. Setting SelectedItem, through a binding or from code,
 * fires its property-changed callback, which hands the new item to Command when CanExecute allows
 * it. Setting the value it already holds raises no change, so the command runs only when the shown
 * item really changes.
 */
using System.Collections.Generic;
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls.Base
{
    /// <summary>
    /// Swipeable image list. SelectedItem (two-way) is the item shown; each change of it runs
    /// Command with the new item. IsScrolling is true while the user swipes.
    /// </summary>
    public class ImageFlipperBase<T> : View
    {
        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(IList<T>), typeof(ImageFlipperBase<T>), null);
        /// <summary>
        /// TwoWay by default, so a swipe that sets SelectedItem writes back to the view model
        /// without Mode being set in XAML.
        /// </summary>
        public static readonly BindableProperty SelectedItemProperty = BindableProperty.Create(nameof(SelectedItem), typeof(T), typeof(ImageFlipperBase<T>), default(T), BindingMode.TwoWay,
            propertyChanged: (b, o, n) => ((ImageFlipperBase<T>)b).OnSelectedItemChanged(n));
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ImageFlipperBase<T>), null);
        /// <summary>
        /// Typed object and registered without a callback here, so this class only stores the
        /// value.
        /// </summary>
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(ImageFlipperBase<T>), null);
        /// <summary>
        /// Also TwoWay, so the swipe state reaches the binding source.
        /// </summary>
        public static readonly BindableProperty IsScrollingProperty = BindableProperty.Create(nameof(IsScrolling), typeof(bool), typeof(ImageFlipperBase<T>), false, BindingMode.TwoWay);

        public IList<T> ItemsSource { get => (IList<T>)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public T SelectedItem { get => (T)GetValue(SelectedItemProperty); set => SetValue(SelectedItemProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
        public bool IsScrolling { get => (bool)GetValue(IsScrollingProperty); set => SetValue(IsScrollingProperty, value); }

        /// <summary>
        /// Static setter that ignores a null view.
        /// </summary>
        public static void SetIsScrolling(ImageFlipperBase<T> view, bool isScrolling)
        {
            if (view != null) view.IsScrolling = isScrolling;
        }

        /// <summary>
        /// Receives the new value untyped; for a value-type T, the default arrives boxed rather
        /// than as null.
        /// </summary>
        private void OnSelectedItemChanged(object item)
        {
            var command = Command;
            if (command != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }
}
