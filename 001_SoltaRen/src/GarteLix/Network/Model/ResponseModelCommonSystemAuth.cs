using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
    /// <summary>
    /// The system codes the user is authorised for (see SoltaRen.Network.SystemCodes).
    /// </summary>
    public class ResponseModelCommonSystemAuth
    {
        [JsonProperty("SystemCodes")]
        public string[] SystemCodes;
    }
}
