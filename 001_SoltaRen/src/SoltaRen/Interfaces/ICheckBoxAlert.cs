/*
 * Shows a two-button alert with a checkbox and awaits a CheckBoxAlertResult.
 */
using System.Threading.Tasks;

namespace SoltaRen.Interfaces
{
    public interface ICheckBoxAlert
    {
        Task<CheckBoxAlertResult> Show(string title, string message, string checkboxMessage, string positive, string negative);
    }
}
