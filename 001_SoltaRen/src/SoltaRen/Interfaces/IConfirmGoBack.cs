/*
 * Implementers answer a back-button press with a bool that the caller acts on.
 */
namespace SoltaRen.Interfaces
{
    public interface IConfirmGoBack
    {
        bool OnBackButtonPressed();
    }
}
