using SoltaRen.Network.Model;

namespace SoltaRen.Models
{
	/// <summary>
	/// リマン部品納品情報（共通）
	/// </summary>
	public class CommonDeliveryInfoData : ResponseModelDeliveryInfoSearch.Data
	{
		/// <summary>
		/// リマン部品受注ＮＯ
		/// </summary>
		/// <value>The order number.</value>
		public string OrderNumber { get; set; }

		/// <summary>
		/// 受注明細品番
		/// </summary>
		/// <value>The part number.</value>
		public string PartNumber { get; set; }

		/// <summary>
		/// 残り数量
		/// </summary>
		/// <value>The remaining number.</value>
		public int RemainingNumber { get; set; }
	}
}
