using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
	/// <summary>
	/// 再検査識別（バーコードから）応答
	/// </summary>
	public class ResponseModelReInspectionSearch
	{
		/// <summary>
		/// 件数
		/// </summary>
		[JsonProperty(PropertyName = "hitCount")]
		public int HitCount;

		/// <summary>
		/// リマン検収情報
		/// </summary>
		[JsonProperty(PropertyName = "acceptanceInspectionList")]
		public Data1[] CoreList;

		/// <summary>
		/// リマン検収情報
		/// </summary>
		public class Data1
		{
			/// <summary>
			/// 中子コード
			/// </summary>
			[JsonProperty(PropertyName = "coreProductCd")]
			public string CoreCode;

			/// <summary>
			/// 中子名称
			/// </summary>
			[JsonProperty(PropertyName = "coreProductNm")]
			public string CoreName;

			/// <summary>
			/// 検査グループ情報
			/// </summary>
			[JsonProperty(PropertyName = "checkGroupList")]
			public Data2[] CheckGroupList;

			/// <summary>
			/// 工場管理No要求フラグ
			/// </summary>
			[JsonProperty(PropertyName = "factoryManagementNoFlg")]
			public string FactoryManagementNoFlg;
		}

		/// <summary>
		/// 検査グループ情報
		/// </summary>
		public class Data2
		{
			/// <summary>
			/// 検査グループコード
			/// </summary>
			[JsonProperty(PropertyName = "checkGroupCd")]
			public string CheckGroupCode;

			/// <summary>
			/// 検査グループ名称
			/// </summary>
			[JsonProperty(PropertyName = "checkGroupNm")]
			public string CheckGroupName;

			/// <summary>
			/// 検査アイテム情報
			/// </summary>
			[JsonProperty(PropertyName = "checkItemList")]
			public Data3[] CheckItemList;
		}

		/// <summary>
		/// 検査アイテム情報
		/// </summary>
		public class Data3
		{
			/// <summary>
			/// 検査アイテムコード
			/// </summary>
			[JsonProperty(PropertyName = "checkItemCd")]
			public string CheckItemCode;

			/// <summary>
			/// 検査アイテム名称
			/// </summary>
			[JsonProperty(PropertyName = "checkItemNm")]
			public string CheckItemName;
		}
	}
}
