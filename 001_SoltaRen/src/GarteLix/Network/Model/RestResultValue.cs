using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
    /// <summary>
    /// Adds the typed "value" payload to the GarteLix envelope.
    /// </summary>
    public class RestResultValue<T> : RestResult
    {
        [JsonProperty("value")] public T Value;
    }
}
