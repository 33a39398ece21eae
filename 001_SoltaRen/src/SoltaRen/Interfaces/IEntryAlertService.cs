/*
 * Shows a text-entry alert, prefilled with defaultText or left empty, and awaits an
 * EntryAlertResult.
 */
using System.Threading.Tasks;

namespace SoltaRen.Interfaces
{
    public interface IEntryAlertService
    {
        Task<EntryAlertResult> Show(string title, string positive, string negative, string defaultText = "");
    }
}
