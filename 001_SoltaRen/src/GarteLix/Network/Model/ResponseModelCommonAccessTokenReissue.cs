/*
 * Receives the reissued access and refresh tokens that the reissue operation stores.
 */
using Newtonsoft.Json;
namespace GarteLix.Network.Model
{
    public class ResponseModelCommonAccessTokenReissue
    {
        [JsonProperty("AccessToken")]
        public string AccessToken;
        [JsonProperty("RefreshToken")]
        public string RefreshToken;
    }
}
