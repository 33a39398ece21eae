/*
 * Declares the bindable state of a check-group list: headers and items as two separate lists, a
 * caution flag, a refresh flag and a Command. Command receives a Result pairing a Mode with the
 * CommonInspectionHeader whose button was pressed, so the view model can tell which group and
 * which action. Every property is one-way with a null or false default. Nothing goes back to the
 * view model except through Command.
 */
using System.Collections.Generic;
using System.Windows.Input;
using SoltaRen.Models;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>
    /// Check-group list (headers with their items). A group's camera button runs Command with
    /// Mode.Photo, its picture button with Mode.PopupPicture, each with the group header.
    /// </summary>
    public class ExpandableListView : View
    {
        /// <summary>
        /// Only two modes exist, so a handler switching on Mode covers every case with two
        /// branches.
        /// </summary>
        public enum Mode { Photo, PopupPicture }

        /// <summary>What the view model receives from Command.</summary>
        public class Result
        {
            /// <summary>
            /// Stores both values as given, with no null check on the header.
            /// </summary>
            public Result(Mode mode, CommonInspectionHeader item)
            {
                Mode = mode;
                Item = item;
            }

            public Mode Mode { get; }
            public CommonInspectionHeader Item { get; }
        }

        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ExpandableListView), null);
        /// <summary>
        /// Headers and Items are separate lists, and nothing in this class ties an item to its
        /// header.
        /// </summary>
        public static readonly BindableProperty HeadersProperty = BindableProperty.Create(nameof(Headers), typeof(IList<CommonInspectionHeader>), typeof(ExpandableListView), null);
        public static readonly BindableProperty ItemsProperty = BindableProperty.Create(nameof(Items), typeof(IList<CommonInspectionItem>), typeof(ExpandableListView), null);
        /// <summary>
        /// False by default, so the caution element starts off.
        /// </summary>
        public static readonly BindableProperty IsCautionVisibleProperty = BindableProperty.Create(nameof(IsCautionVisible), typeof(bool), typeof(ExpandableListView), false);
        /// <summary>
        /// A bool whose change is the signal. Setting it to its current value raises no change, so
        /// a caller must toggle it each time.
        /// </summary>
        public static readonly BindableProperty NotifyDataSetChangedFlagProperty = BindableProperty.Create(nameof(NotifyDataSetChangedFlag), typeof(bool), typeof(ExpandableListView), false);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public IList<CommonInspectionHeader> Headers { get => (IList<CommonInspectionHeader>)GetValue(HeadersProperty); set => SetValue(HeadersProperty, value); }
        public IList<CommonInspectionItem> Items { get => (IList<CommonInspectionItem>)GetValue(ItemsProperty); set => SetValue(ItemsProperty, value); }
        public bool IsCautionVisible { get => (bool)GetValue(IsCautionVisibleProperty); set => SetValue(IsCautionVisibleProperty, value); }
        public bool NotifyDataSetChangedFlag { get => (bool)GetValue(NotifyDataSetChangedFlagProperty); set => SetValue(NotifyDataSetChangedFlagProperty, value); }
    }
}
