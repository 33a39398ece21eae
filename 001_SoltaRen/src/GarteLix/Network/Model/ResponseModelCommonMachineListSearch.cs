using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
    /// <summary>
    /// Machine list search response: total HitCount plus the returned page of Machines with
    /// their positions.
    /// </summary>
    public class ResponseModelCommonMachineListSearch
    {
        [JsonProperty("HitCount")] public int HitCount;

        [JsonProperty("Machines")] public Data[] Machines;

        public class Data
        {
            [JsonProperty("CustomerCd")] public string CustomerCode;
            [JsonProperty("CustomerNm")] public string CustomerName;
            [JsonProperty("Model")]      public string ModelCode;
            [JsonProperty("ModelNm")]    public string ModelName;
            [JsonProperty("SerialNo")]   public string SerialNumber;
            [JsonProperty("PinVin")]     public string Pin;
            [JsonProperty("OperationTm")] public double OperatingTime;
            // Sent as text; empty when the machine has no position.
            [JsonProperty("Latitude")]   public string Latitude;
            [JsonProperty("Longitude")]  public string Longitude;
            // Distance (km) from the searched position.
            [JsonProperty("Distance")]   public double Distance;
        }
    }
}
