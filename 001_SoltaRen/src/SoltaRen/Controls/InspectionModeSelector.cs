/*
 * Holds two one-way inputs for a mode selector: the Command run on a pick and a Customer flag.
 * Command starts null and Customer false, so the non-customer layout is the default.
 */
using System.Windows.Input;
using Xamarin.Forms;

namespace SoltaRen.Controls
{
    /// <summary>Inspection mode buttons; a pick runs Command. Customer selects the customer layout.</summary>
    public class InspectionModeSelector : View
    {
        public static readonly BindableProperty CommandProperty = BindableProperty.Create(nameof(Command), typeof(ICommand), typeof(InspectionModeSelector), null);
        public static readonly BindableProperty CustomerProperty = BindableProperty.Create(nameof(Customer), typeof(bool), typeof(InspectionModeSelector), false);

        public ICommand Command { get => (ICommand)GetValue(CommandProperty); set => SetValue(CommandProperty, value); }
        public bool Customer { get => (bool)GetValue(CustomerProperty); set => SetValue(CustomerProperty, value); }
    }
}
