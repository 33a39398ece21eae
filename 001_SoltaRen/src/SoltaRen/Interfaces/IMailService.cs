/*
 * Sends a report made of a title and body; errors come back through the ref string.
 */
namespace SoltaRen.Interfaces
{
    public interface IMailService
    {
        void SendReportAddress(string title, string body, ref string err);
    }
}
