namespace SoltaRen.Models
{
	/// <summary>
	/// クラス分類マスタ認識情報
	/// </summary>
	public class ClassMasterInfo
	{
		/// <summary>
		/// アプリケーションバージョン
		/// </summary>
		/// <value>The application version.</value>
		public string ApplicationVersion { get; set; }

		/// <summary>
		/// 言語コード
		/// </summary>
		/// <value>The language code.</value>
		public string LanguageCode { get; set; }

		/// <summary>
		/// Debug text only; a null version or language code prints as empty rather than failing.
		/// </summary>
		public override string ToString()
		{
			return string.Format("[ClassMasterInfo: ApplicationVersion={0}, LanguageCode={1}]", ApplicationVersion, LanguageCode);
		}
	}
}
