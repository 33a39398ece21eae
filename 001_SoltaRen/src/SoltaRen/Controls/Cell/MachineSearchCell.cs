/*
 * A list cell for one machine-search result. Item holds the machine record and Command holds the
 * tap action, both bindable for the list's item template. It has the same shape as
 * LocationSearchCell, with property registrations owned by this type.
 */
using System.Windows.Input;
using GarteLix.Network.Model;
using Xamarin.Forms;

namespace SoltaRen.Controls.Cell
{
    /// <summary>Machine search result row; Command runs with Item when tapped.</summary>
    public class MachineSearchCell : ViewCell
    {
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(ResponseModelCommonMachineListSearch.Data), typeof(MachineSearchCell), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(MachineSearchCell), null);

        public ResponseModelCommonMachineListSearch.Data Item { get => (ResponseModelCommonMachineListSearch.Data)GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
