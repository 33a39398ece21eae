/*
 * Exposes a machine's operating time as a read-only int.
 */
namespace SoltaRen.Models
{
    public interface IMachineryStatus
    {
        int OperatingTime { get; }
    }
}
