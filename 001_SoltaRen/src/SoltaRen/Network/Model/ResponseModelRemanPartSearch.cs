using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
	/// <summary>
	/// 加修マスタ情報取得応答
	/// </summary>
	public class ResponseModelRemanPartSearch
	{
		/// <summary>
		/// 中子情報
		/// </summary>
		[JsonProperty(PropertyName = "coreProductList")]
		public Data1[] CoreProductList;

		/// <summary>
		/// 中子情報
		/// </summary>
		public class Data1
		{
			/// <summary>
			/// 中子コード
			/// </summary>
			[JsonProperty(PropertyName = "coreProductCd")]
			public string CoreProductCd;

			/// <summary>
			/// 中子名称
			/// </summary>
			[JsonProperty(PropertyName = "coreProductNm")]
			public string CoreProductNm;

			/// <summary>
			/// 大分類情報
			/// </summary>
			[JsonProperty(PropertyName = "largeClassList")]
			public Data2[] LargeClassList;

			/// <summary>
			/// 集計用中子コード
			/// </summary>
			[JsonProperty(PropertyName = "coreProductSimpleCd")]
			public string CoreProductSimpleCd;
		}

		/// <summary>
		/// 大分類情報
		/// </summary>
		public class Data2
		{
			/// <summary>
			/// 大分類コード
			/// </summary>
			[JsonProperty(PropertyName = "largeClassCd")]
			public string LargeClassCd;

			/// <summary>
			/// 大分類名称
			/// </summary>
			[JsonProperty(PropertyName = "largeClassNm")]
			public string LargeClassNm;

			/// <summary>
			/// 中分類情報
			/// </summary>
			[JsonProperty(PropertyName = "middleClassList")]
			public Data3[] MiddleClassList;
		}

		/// <summary>
		/// 中分類情報
		/// </summary>
		public class Data3
		{
			/// <summary>
			/// クラス区分
			/// </summary>
			[JsonProperty(PropertyName = "classSerial")]
			public string ClassSerial;

			/// <summary>
			/// 中分類コード
			/// </summary>
			[JsonProperty(PropertyName = "middleClassCd")]
			public string MiddleClassCd;

			/// <summary>
			/// 中分類名称
			/// </summary>
			[JsonProperty(PropertyName = "middleClassNm")]
			public string MiddleClassNm;

			/// <summary>
			/// 入力必須要否区分
			/// </summary>
			[JsonProperty(PropertyName = "required")]
			public string Required;

			/// <summary>
			/// フリーコメント
			/// </summary>
			[JsonProperty(PropertyName = "freeComment")]
			public string FreeComment;

			/// <summary>
			/// ソートNo.
			/// </summary>
			[JsonProperty(PropertyName = "sort")]
			public int Sort;
		}
	}
}
