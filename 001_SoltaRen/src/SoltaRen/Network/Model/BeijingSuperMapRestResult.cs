/*
 * Holds the Status and Info strings shared by responses deserialized from JSON.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public abstract class BeijingSuperMapRestResult
    {
        [JsonProperty("Status")] public string Status;
        [JsonProperty("Info")]   public string Info;
    }
}
