/*
 * Asynchronously turns a LatLng into an address string and takes a bool flag named google.
 */
using System.Threading.Tasks;
using SoltaRen.Models;

namespace SoltaRen.Interfaces
{
    public interface ILocation
    {
        Task<string> GetAddressesForPositionAsync(LatLng position, bool google);
    }
}
