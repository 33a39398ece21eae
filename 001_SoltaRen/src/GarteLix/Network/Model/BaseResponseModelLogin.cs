/*
 * Holds the fields a login reply deserializes into through Newtonsoft.Json: access and refresh
 * tokens, authentication status, rank and agreement values. BaseLoginOperation requires its result
 * type to derive from it.
 */
using Newtonsoft.Json;
namespace GarteLix.Network.Model
{
    public class BaseResponseModelLogin
    {
        [JsonProperty("accessToken")]
        public string AccessToken;
        [JsonProperty("refreshToken")]
        public string RefreshToken;
        [JsonProperty("authentication")]
        public string AuthentificationStatus;
        [JsonProperty("companyRank")]
        public double CompanyRank;
        [JsonProperty("garteLixAgree")]
        public int GarteLixAgree;
        [JsonProperty("garteLixAgreeHistory")]
        public string GarteLixAgreeHistory;
    }
}
