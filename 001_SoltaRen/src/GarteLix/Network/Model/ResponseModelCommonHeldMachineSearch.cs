/*
 * Maps a held-machine search response from JSON through Json.NET: a top-level Machines array whose
 * entries carry model, serial, PIN and customer fields under renamed keys.
 */
using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
		public class ResponseModelCommonHeldMachineSearch
		{
				[JsonProperty("Machines")]
        public Data[] Machines;

        public class Data
        {
						[JsonProperty("Model")]
						public string ModelCode;

						[JsonProperty("ModelNm")]
						public string ModelName;

						[JsonProperty("SerialNo")]
						public string SerialNumber;

						[JsonProperty("PinVin")]
						public string Pin;

						[JsonProperty("CustomerAdNo")]
						public string CustomerAdNumber;

						[JsonProperty("CustomerCd")]
						public string CustomerCode;

						[JsonProperty("CustomerNm")]
						public string CustomerName;

						/// <summary>
						/// A JSON number; if the key is absent, Json.NET leaves this at 0.
						/// </summary>
						[JsonProperty("CustomerRank")]
						public double CustomerRank;
				}
		}
}
