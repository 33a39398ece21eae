/*
 * Links the view of a main part and its sub parts to a view model. The model binds the Parts
 * collection and a Command. The rendering side calls back through static helpers: OnItemClicked
 * runs Command only when it is set and CanExecute accepts the ClickResult. The three setters write
 * TwoWay properties, so the current part, the comment-entered flag and the scrolling state all
 * flow back to bound sources. Every helper does nothing when given a null view.
 */
using System.Collections.ObjectModel;
using System.Windows.Input;
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Main part and its sub parts of one capture category; tapping the main part runs Command with MainItemClick and its index.
    /// </summary>
    public class DisplayPartsView : View
    {
        /// <summary>
        /// Both kinds arrive through the same Command, so the view model must branch on ComType to
        /// tell a tap on the main part from a change.
        /// </summary>
        public enum CommandType { MainItemClick, MainItemChange }

        /// <summary>What the view model receives from Command.</summary>
        public class ClickResult
        {
            /// <summary>
            /// Immutable once built. Index is stored without a range check, so a handler must
            /// validate it before indexing ItemsSource.
            /// </summary>
            public ClickResult(CommandType type, int index)
            {
                ComType = type;
                Index = index;
            }

            public CommandType ComType { get; }
            public int Index { get; }
        }

        public static readonly BindableProperty ItemsSourceProperty = BindableProperty.Create(nameof(ItemsSource), typeof(ObservableCollection<Parts>), typeof(DisplayPartsView), null);
        /// <summary>
        /// TwoWay with a null default. SetCurrentParts is the path by which the rendering side
        /// changes it.
        /// </summary>
        public static readonly BindableProperty CurrentPartsProperty = BindableProperty.Create(nameof(CurrentParts), typeof(Parts), typeof(DisplayPartsView), null, BindingMode.TwoWay);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(DisplayPartsView), null);
        public static readonly BindableProperty InvalidatorProperty = BindableProperty.Create(nameof(Invalidator), typeof(object), typeof(DisplayPartsView), null);
        /// <summary>
        /// TwoWay with a false default, so SetCommentInputed can report a comment entry to the
        /// bound view-model flag.
        /// </summary>
        public static readonly BindableProperty IsCommentInputedProperty = BindableProperty.Create(nameof(IsCommentInputed), typeof(bool), typeof(DisplayPartsView), false, BindingMode.TwoWay);
        public static readonly BindableProperty IsPartsScrollingProperty = BindableProperty.Create(nameof(IsPartsScrolling), typeof(bool), typeof(DisplayPartsView), false, BindingMode.TwoWay);

        public ObservableCollection<Parts> ItemsSource { get => (ObservableCollection<Parts>)GetValue(ItemsSourceProperty); set => SetValue(ItemsSourceProperty, value); }
        public Parts CurrentParts { get => (Parts)GetValue(CurrentPartsProperty); set => SetValue(CurrentPartsProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public object Invalidator { get => GetValue(InvalidatorProperty); set => SetValue(InvalidatorProperty, value); }
        public bool IsCommentInputed { get => (bool)GetValue(IsCommentInputedProperty); set => SetValue(IsCommentInputedProperty, value); }
        public bool IsPartsScrolling { get => (bool)GetValue(IsPartsScrollingProperty); set => SetValue(IsPartsScrollingProperty, value); }

        /// <summary>Runs Command with the tap result.</summary>
        public static void OnItemClicked(DisplayPartsView view, ClickResult result)
        {
            // A null view or an unset Command both yield null here, and the tap is dropped.
            var command = view?.Command;
            // The same ClickResult instance is tested and then executed, so CanExecute may veto by
            // ComType or Index.
            if (command != null && command.CanExecute(result))
            {
                command.Execute(result);
            }
        }

        public static void SetCurrentParts(DisplayPartsView view, Parts parts)
        {
            // No-op for a null view. A null part is written as given, clearing the selection in
            // the bound source.
            if (view != null) view.CurrentParts = parts;
        }

        public static void SetCommentInputed(DisplayPartsView view, bool inputed)
        {
            // No-op for a null view. Otherwise the TwoWay binding carries the flag to the view
            // model.
            if (view != null) view.IsCommentInputed = inputed;
        }

        public static void SetIsPartsScrolling(DisplayPartsView view, bool isScrolling)
        {
            // Same null guard. Scrolling state travels out through the TwoWay IsPartsScrolling
            // binding.
            if (view != null) view.IsPartsScrolling = isScrolling;
        }
    }
}
