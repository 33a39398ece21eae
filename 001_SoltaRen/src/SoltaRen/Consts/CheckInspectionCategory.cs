/*
 * Maps inspection type codes to their localized display names by array position. Values holds the
 * codes, DisplayNames holds the labels, and Indexes names the positions. ValueOf and DisplayNameOf
 * go from a position to a string. ValueToIndex and ValueToName go from a code back to a position
 * or a name. Every lookup is bounded by ElementsCount, which is the length of Values.
 */
using SoltaRen.Resx;

namespace SoltaRen.Consts
{
	/// <summary>
	/// 納品/分解の選択肢
	/// </summary>
	public class CheckInspectionCategory
	{
	    /// <summary>コア返却</summary>
	    public static readonly string[] Values = { "CSR1", "CSR2", "CSR3", "CSR4" };

		/// <summary>Feed切替、PhotosView切替 項目名リスト</summary>
		public static readonly string[] DisplayNames = {
			AppResources.Title_InspectionName_Core,
			AppResources.Title_InspectionName_CoreLost,
			AppResources.Title_InspectionName_Receive,
			AppResources.Title_InspectionName_ManualReceive,
			AppResources.Title_InspectionName_Disassemble,
			AppResources.Title_InspectionName_ManualDisassemble
		};

	    /// <summary>
		/// 要素数を返します.
		/// </summary>
		public static int ElementsCount => Values.Length;

		/// <summary>
		/// Named positions into DisplayNames, so callers can write Indexes.Core instead of 0.
		/// </summary>
		public static class Indexes
		{
		    public const int Core= 0;
            public const int CoreLost = 1;
            public const int Receive = 2;
            public const int ManualReceive = 3;
            public const int Disassemble = 4;
            public const int MenualDisassemble = 5;
	    }

		/// <summary>
		/// //要素番目の値文字列を返します
		/// </summary>
		/// <param name="index">0から始まる要素番目</param>
		/// <returns></returns>
        public static string ValueOf(int index)
        {
            // Negative or too-large indexes give an empty string instead of throwing: ValueOf(1)
            // is "CSR2" and ValueOf(-1) is "".
            return (index < 0 || ElementsCount <= index) ? string.Empty : Values[index];
        }
		
		/// <summary>
		/// 要素番目の表示値文字列を返します
		/// </summary>
		/// <param name="index">0から始まる要素番目</param>
		/// <returns></returns>
        public static string DisplayNameOf(int index)
        {
            return (index < 0 || ElementsCount <= index) ? string.Empty : DisplayNames[index];
        }

	    /// <summary>
	    /// 納品選択肢番目の位置を返します.
	    /// </summary>
	    /// <param name="value">値文字列</param>
	    /// <returns></returns>
	    public static int ValueToIndex(string value)
	    {
	        // Linear scan with ordinal, case-sensitive comparison: ValueToIndex("CSR3") returns 2,
	        // while "csr3", null or an unknown code falls through to -1.
	        for (int total = ElementsCount, at = 0; at < total; at++)
	        {
	            if (string.Equals(value, Values[at]))
	            {
	                return at;
	            }
	        }
	        return -1;
        }

        /// <summary>
        /// 納品TYPE値から表示名を返します.
        /// </summary>
        /// <param name="value">値文字列</param>
        /// <returns></returns>
        public static string ValueToName(string value)
        {
            for (int total = ElementsCount, at = 0; at < total; at++)
            {
                if (string.Equals(value, Values[at]))
                {
                    // Same scan as ValueToIndex, but it returns the label at the matched position,
                    // so "CSR1" gives the label at position 0. No match gives an empty string.
                    return DisplayNames[at];
                }
            }
            return string.Empty;
        }
	}
}
