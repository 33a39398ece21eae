/*
 * Maps a class search reply: its ClassList array becomes Classes, and each entry holds a code with
 * large and middle names.
 */
using Newtonsoft.Json;
namespace GarteLix.Network.Model
{
    public class ResponseModelCommonClassSearch
    {
        [JsonProperty("ClassList")]
        public Data[] Classes;

        public class Data
        {
            [JsonProperty("Code")]
            public string Code;
            [JsonProperty("LargeName")]
            public string LargeName;
            [JsonProperty("MiddleName")]
            public string MiddleName;
        }
    }
}
