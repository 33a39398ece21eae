/*
 * Bridges a parts list and its view model. The model supplies the Parts collection and a Command,
 * and the rendering side reports back through three static helpers. OnItemClicked forwards a
 * ClickResult to Command only when Command is set and CanExecute accepts it; otherwise the tap is
 * dropped. SetCurrentParts and SetIsPartsScrolling write TwoWay properties, so the chosen part and
 * the scrolling state reach the bound sources. Each helper accepts a null view and then does
 * nothing.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// List of the photographed parts of one capture category; tapping one runs Command with MainItemChange and its index.
    /// </summary>
    public class DisplayPartsListView : View
    {
        /// <summary>
        /// MainItemChange is the only value, so every ClickResult from this control carries it.
        /// </summary>
        public enum CommandType { MainItemChange }

        /// <summary>What the view model receives from Command.</summary>
        public class ClickResult
        {
            /// <summary>
            /// Stores both values as given. Index is not range-checked here, so a consumer must
            /// check it against ItemsSource before indexing.
            /// </summary>
            public ClickResult(CommandType type, int index)
            {
                ComType = type;
                Index = index;
            }

            public CommandType ComType { get; }
            public int Index { get; }
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(ObservableCollection<Parts>), typeof(DisplayPartsListView), null);
        /// <summary>
        /// TwoWay so that SetCurrentParts updates the bound view-model property without extra
        /// wiring.
        /// </summary>
        public static readonly BindableProperty CurrentPartsProperty = BindableProperty.Create(nameof(CurrentParts), typeof(Parts), typeof(DisplayPartsListView), null, BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DisplayPartsListView), null);
        /// <summary>
        /// Typed as object with a null default, so a value of any type may be bound.
        /// </summary>
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(DisplayPartsListView), null);
        public static readonly BindableProperty IsPartsScrollingProperty = BindableProperty.Create(nameof(IsPartsScrolling), typeof(bool), typeof(DisplayPartsListView), false, BindingMode.TwoWay);

        public ObservableCollection<Parts> ItemsSource { get => (ObservableCollection<Parts>)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public Parts CurrentParts { get => (Parts)GetValue(CurrentPartsProperty); set => SetValue(CurrentPartsProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
        public bool IsPartsScrolling { get => (bool)GetValue(IsPartsScrollingProperty); set => SetValue(IsPartsScrollingProperty, value); }

        /// <summary>Runs Command with the tap result.</summary>
        public static void OnItemClicked(DisplayPartsListView view, ClickResult result)
        {
            // The null-conditional turns a null view into a null command, and the method then
            // returns without running anything.
            var command = view?.Command;
            // CanExecute gets the same result object later passed to Execute, so a command can
            // refuse particular indexes.
            if (command != null && command.CanExecute(result))
            {
                command.Execute(result);
            }
        }

        public static void SetCurrentParts(DisplayPartsListView view, Parts parts)
        {
            // Ignores a null view. Otherwise the part is written into CurrentParts and pushed to
            // the source by the TwoWay binding.
            if (view != null) view.CurrentParts = parts;
        }

        public static void SetIsPartsScrolling(DisplayPartsListView view, bool isScrolling)
        {
            // Same null guard. The flag reaches the view model through IsPartsScrolling's TwoWay
            // binding.
            if (view != null) view.IsPartsScrolling = isScrolling;
        }
    }
}
