using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
	/// <summary>
	/// リマン検収情報データ登録応答
	/// </summary>
	public class ResponseModelRemanInstallPartsReportRegistration
	{
		/// <summary>
		/// 帳票No
		/// </summary>
		[JsonProperty(PropertyName = "ReportNo")]
		public string ReportId;
	}
}
