/*
 * Lets a report list template bind each row's ReportBase and a shared ICommand. Both properties
 * are one-way with null defaults, so the cell never writes back to its item or its command.
 */
using System.Windows.Input;
using SoltaRen.Models.Core;
using Xamarin.Forms;

namespace SoltaRen.Controls.Cell
{
    /// <summary>Report list row; Command runs with Item when its status icon is tapped.</summary>
    public class ReportCell : ViewCell
    {
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(ReportBase), typeof(ReportCell), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(ReportCell), null);

        public ReportBase Item { get => (ReportBase)GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
