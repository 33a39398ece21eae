/*
 * Shows an action sheet built from a string array and awaits an int choice.
 */
using System.Threading.Tasks;

namespace SoltaRen.Interfaces
{
    public interface ICustomActionSheet
    {
        Task<int> DisplayActionSheetAsync(string title, string message, string[] actions, string cancel);
    }
}
