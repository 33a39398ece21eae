/*
 * Carries a failure message; the constructor turns a null message into an empty string.
 */
namespace GarteLix.Network.Model
{
    public class Error
    {
        public string Message { get; set;}

        public Error(string message)
        {
            this.Message = message ?? string.Empty;
        }
    }
}
