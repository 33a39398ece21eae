/*
 * Reads the report number returned by a registration into ReportId.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public class ResponseModelGarteLixShotRemanReportRegistration
    {
        [JsonProperty("ReportNo")]
        public string ReportId;
    }
}
