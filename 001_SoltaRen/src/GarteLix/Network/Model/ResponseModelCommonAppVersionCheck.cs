/*
 * Receives the newest application version, read from the reply's AppVer key.
 */
using Newtonsoft.Json;
namespace GarteLix.Network.Model
{
    public class ResponseModelCommonAppVersionCheck
    {
        [JsonProperty("AppVer")]
        public string NewestApplicationVersion;
    }
}
