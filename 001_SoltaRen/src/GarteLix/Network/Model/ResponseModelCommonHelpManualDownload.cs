/*
 * Carries a downloaded manual's language id and content string, read from JSON.
 */
using Newtonsoft.Json;

namespace GarteLix.Network.Model
{
		public class ResponseModelCommonHelpManualDownload
		{
				[JsonProperty("ManualLangId")]
				public string ManualLangId;

				[JsonProperty("ManualBinary")]
				public string ManualBinary;
		}
}
