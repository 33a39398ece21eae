/*
 * Maps a delivery search reply to an array of delivered parts, each with order and part numbers
 * and a remaining count.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public class ResponseModelDeliveryInfoSearch
    {
        [JsonProperty("deliveredPartsList")]
        public Data[] DeliveredParts;

        public class Data
        {
            [JsonProperty("orderNumber")]
            public string OrderNumber;

            [JsonProperty("partNumber")]
            public string PartNumber;

            /// <summary>
            /// A plain int, so a missing key reads as 0.
            /// </summary>
            [JsonProperty("remainingNumber")]
            public int RemainingNumber;
        }
    }
}
