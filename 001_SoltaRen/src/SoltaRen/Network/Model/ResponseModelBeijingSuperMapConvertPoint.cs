/*
 * Receives one converted point from JSON as two doubles, X and Y; a missing key leaves its field
 * at 0.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public class ResponseModelBeijingSuperMapConvertPoint
    {
        /// <summary>
        /// GPS経度
        /// </summary>
        [JsonProperty("X")] public double X;
        /// <summary>
        /// GPS緯度
        /// </summary>
        [JsonProperty("Y")] public double Y;
   }
}
