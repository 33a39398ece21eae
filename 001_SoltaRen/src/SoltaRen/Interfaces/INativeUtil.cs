/*
 * Asynchronously reports, as a bool, whether the app version was updated.
 */
using System.Threading.Tasks;

namespace SoltaRen.Interfaces
{
    public interface INativeUtil
    {
        Task<bool> VersionUpdated();
    }
}
