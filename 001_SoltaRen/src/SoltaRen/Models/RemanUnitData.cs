/*
 * Extends the unit search response data with a unit code and name.
 */
using SoltaRen.Network.Model;

namespace SoltaRen.Models
{
    public class RemanUnitData : ResponseModelRemanUnitSearch.Data
    {
        public string UnitCode { get; set; }
        public string UnitName { get; set; }
    }
}
