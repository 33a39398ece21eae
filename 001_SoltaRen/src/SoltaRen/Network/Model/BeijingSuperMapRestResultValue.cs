/*
 * Extends the Status and Info fields with a typed JSON Result payload.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public abstract class BeijingSuperMapRestResultValue<T> : BeijingSuperMapRestResult
    {
        [JsonProperty("Result")] public T Result;
    }
}
