using Newtonsoft.Json;

namespace SoltaRen.Network.Model
{
	/// <summary>
	/// リマン検収情報中子名称取得応答
	/// </summary>
	public class ResponseModelRemanUnitSearch
	{
		/// <summary>
		/// ユニット情報
		/// </summary>
		[JsonProperty(PropertyName = "unitList")]
		public Data[] UnitList;

		/// <summary>
		/// ユニット情報
		/// </summary>
		public class Data
		{
			/// <summary>
			/// ユニットコード
			/// </summary>
			[JsonProperty(PropertyName = "unitCd")]
			public string UnitCode;

			/// <summary>
			/// ユニット名称
			/// </summary>
			[JsonProperty(PropertyName = "unitNm")]
			public string UnitName;
		}
	}
}
