/*
 * Maps one report search row from JSON, renaming camel-case keys such as coreProductCd and pinVin
 * to field names. Only the operating time and the count are nullable; every other value is a
 * string.
 */
using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
    public class ResponseModelCommonReportSearch
    {
        [JsonProperty("reportNo")]
        public string ReportNo;

        [JsonProperty("model")]
        public string Model;

        [JsonProperty("serialNo")]
        public string SerialNumber;

        [JsonProperty("pinVin")]
        public string PinVin;

        [JsonProperty("modelNm")]
        public string ModelName;

        /// <summary>
        /// Nullable, so a JSON null or a missing key stays null rather than becoming 0.
        /// </summary>
        [JsonProperty("operationTm")]
        public double? OperatingTime;

        [JsonProperty("orderNo")]
        public string OrderNo;

        [JsonProperty("factoryManageNo")]
        public string FactoryManageNo;

        [JsonProperty("coreProductCd")]
        public string CoreCode;

        [JsonProperty("partsNo")]
        public string PartsNo;

        [JsonProperty("partsSerialNo")]
        public string PartsSerialNo;

        /// <summary>
        /// Nullable for the same reason: an absent count reads as null, not 0.
        /// </summary>
        [JsonProperty("number")]
        public int? Number;

        [JsonProperty("acceptedPartsNo")]
        public string AcceptedPartsNo;

        [JsonProperty("returnRemanCenter")]
        public string ReturnRemanCenter;
    }
}
