using GarteLix.Network.Model;

namespace SoltaRen.Models
{
    /// <summary>
    /// One offline held-machine row with the "code:name" texts the suggestion lists show.
    /// </summary>
    public class Suggest : ResponseModelCommonHeldMachineSearch.Data
    {
        public string ModelCodeAndName { get; set; }
        public string CustomerCodeAndName { get; set; }
    }
}
