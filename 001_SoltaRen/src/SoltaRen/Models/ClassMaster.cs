namespace SoltaRen.Models
{
	/// <summary>
	/// クラス分類マスタ
	/// </summary>
	public class ClassMaster
	{
		/// <summary>
		/// 大分類コード
		/// </summary>
		/// <value>The major code.</value>
		public string MajorCode { get; set; }

		/// <summary>
		/// 大分類名称
		/// </summary>
		/// <value>The name of the major.</value>
		public string MajorName { get; set; }

		/// <summary>
		/// 小分類コード
		/// </summary>
		/// <value>The minor code.</value>
		public string MinorCode { get; set; }

		/// <summary>
		/// 小分類名称
		/// </summary>
		/// <value>The name of the minor.</value>
		public string MinorName { get; set; }

		/// <summary>
		/// 表示順
		/// </summary>
		/// <value>The order number.</value>
		public int OrderNumber { get; set; }

		/// <summary>
		/// Debug text listing every field; nulls print as empty, so a missing code still shows its
		/// label.
		/// </summary>
		public override string ToString()
		{
			// The format indices 0 to 4 must stay in step with the argument list, or string.Format
			// throws at runtime.
			return string.Format("[ClassMaster: MajorCode={0}, MajorName={1}, MinorCode={2}, MinorName={3}, OrderNumber={4}]", MajorCode, MajorName, MinorCode, MinorName, OrderNumber);
		}
	}
}
