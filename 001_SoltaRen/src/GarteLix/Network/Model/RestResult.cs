using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
    /// <summary>
    /// Common envelope of the GarteLix responses: "result" ("0" = success) and, on failure, the
    /// list of "errors".
    /// </summary>
    public class RestResult
    {
        [JsonProperty("result")] public string Result;
        [JsonProperty("errors")] public Error[] Errors;

        public class Error
        {
            [JsonProperty("code")]    public string Code;
            [JsonProperty("message")] public string Message;
            [JsonProperty("item")]    public string Item;
        }
    }
}
