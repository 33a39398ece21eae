using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
    /// <summary>
    /// Reman login response: the common login fields plus the user's country and office.
    /// </summary>
    public class ResponseModelSoltaRenLogin : BaseResponseModelLogin
    {
        [JsonProperty("countryCode")]
        public string CountryCode;
        [JsonProperty("officeCode")]
        public string OfficeCode;
    }
}
