/*
 * A list cell for one nearby-search result. Item holds the machine record from the search response
 * and Command holds the map-button action. Both are bindable so a list's item template can set
 * them, and the class defines no handlers of its own.
 */
using System.Windows.Input;
using GarteLix.Network.Model;
using Xamarin.Forms;

namespace SoltaRen.Controls.Cell
{
    /// <summary>Nearby-machine row; Command (the map button) runs with Item.</summary>
    public class LocationSearchCell : ViewCell
    {
        public static readonly BindableProperty ItemProperty = BindableProperty.Create(nameof(Item), typeof(ResponseModelCommonMachineListSearch.Data), typeof(LocationSearchCell), null);
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(LocationSearchCell), null);

        public ResponseModelCommonMachineListSearch.Data Item { get => (ResponseModelCommonMachineListSearch.Data)GetValue(ItemProperty); set => SetValue(ItemProperty, value); }
        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
    }
}
