/*
 * Maps a login user search response from camelCase JSON keys into fields for the user's name,
 * their client, and a separate inquiry client with contact details.
 */
using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
		public class ResponseModelCommonLoginUserSearch
		{
				[JsonProperty("userLastName")]
				public string UserLastName;

				[JsonProperty("userFirstName")]
				public string UserFirstName;

				[JsonProperty("clientCode")]
				public string ClientCode;

				[JsonProperty("clientName")]
				public string ClientName;

				[JsonProperty("clientType")]
				public string ClientType;

				/// <summary>
				/// Read separately from the client fields; an absent key leaves its field null.
				/// </summary>
				[JsonProperty("inquiryClientCode")]
				public string InquiryClientCode;

				[JsonProperty("inquiryClientName")]
				public string InquiryClientName;

				[JsonProperty("inquiryClientType")]
				public string InquiryClientType;

				[JsonProperty("inquiryClientEMail")]
				public string InquiryClientEMail;

				[JsonProperty("inquiryClientTel")]
				public string InquiryClientTel;
		}
}
