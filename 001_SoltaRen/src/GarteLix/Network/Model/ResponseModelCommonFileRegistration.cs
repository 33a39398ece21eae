/*
 * Receives the file id that a file registration reply returns.
 */
using Newtonsoft.Json;
namespace GarteLix.Network.Model
{
    public class ResponseModelCommonFileRegistration
    {
        [JsonProperty("fileId")]
        public string FileId;
    }
}
