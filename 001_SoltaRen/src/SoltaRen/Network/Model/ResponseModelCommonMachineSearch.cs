/*
 * Maps a machine search reply: a hit count plus an array of machine rows, each bound to a short
 * JSON key and renamed to a fuller field name.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public class ResponseModelCommonMachineSearch
    {
        /// <summary>
        /// Read from its own key; nothing here ties it to the length of Machines.
        /// </summary>
        [JsonProperty("HitCount")] public int HitCount;

        [JsonProperty("Machines")] public Data[] Machines;

        public class Data
        {
            [JsonProperty("CustomerCd")]   public string  CustomerCode;
            [JsonProperty("CustomerNm")]   public string  CustomerName;
            [JsonProperty("CustomerRank")] public double  CustomerRank;
            [JsonProperty("CustomerAdNo")] public string  CustomerAdNumber;
            [JsonProperty("Model")]        public string  ModelCode;
            [JsonProperty("ModelNm")]      public string  ModelName;
            [JsonProperty("SerialNo")]     public string  SerialNumber;
            /// <summary>
            /// Kept as a string here, while the report search model reads its operating time as a
            /// nullable double.
            /// </summary>
            [JsonProperty("OperationTm")]  public string  OperatingTime;
            [JsonProperty("PinVin")]       public string  Pin;
        }
    }
}
