/*
 * Master table of inspection comment codes. Values holds three-digit code strings and DisplayNames
 * the matching localized labels, paired by position, with Indexs naming each position. OtherIndex,
 * OtherCode and GoodConditionIndex repeat single entries of that table as constants. Unselected
 * uses "-1", which is not among Values, so it cannot be mistaken for a real code.
 */
using SoltaRen.Resx;

namespace SoltaRen.Consts
{
    /// <summary>
    ///コメントコードマスタ
    /// </summary>
    public class CommentCode
    {
        /// <summary>
        /// 23 codes: "001" to "022" in order, then "999" last. Position n here pairs with
        /// DisplayNames[n], so "005" is shown with the Rust label.
        /// </summary>
        public static readonly string[] Values =
        {
            "001",
            "002",
            "003",
            "004",
            "005",
            "006",
            "007",
            "008",
            "009",
            "010",
            "011",
            "012",
            "013",
            "014",
            "015",
            "016",
            "017",
            "018",
            "019",
            "020",
            "021",
            "022",
            "999",
        };

        /// <summary>
        /// Same order and count as Values and Indexs: 23 labels, with GoodCondition first and
        /// Others last.
        /// </summary>
        public static readonly string[] DisplayNames =
        {
            AppResources.Common_CommentCode_GoodCondition,
            AppResources.Common_CommentCode_NormalWear,
            AppResources.Common_CommentCode_Worn,
            AppResources.Common_CommentCode_Scratch,
            AppResources.Common_CommentCode_Rust,
            AppResources.Common_CommentCode_Crack,
            AppResources.Common_CommentCode_Chipped,
            AppResources.Common_CommentCode_Fracture,
            AppResources.Common_CommentCode_Deformation,
            AppResources.Common_CommentCode_Convitation,
            AppResources.Common_CommentCode_Erosion,
            AppResources.Common_CommentCode_Flaking,
            AppResources.Common_CommentCode_Pitching,
            AppResources.Common_CommentCode_Fretting,
            AppResources.Common_CommentCode_Distorted,
            AppResources.Common_CommentCode_Discoloration,
            AppResources.Common_CommentCode_Galling,
            AppResources.Common_CommentCode_Disconnection,
            AppResources.Common_CommentCode_BurnOut,
            AppResources.Common_CommentCode_Corrosion,
            AppResources.Common_CommentCode_CannotDisassemble,
            AppResources.Common_CommentCode_Imitation,
            AppResources.Common_CommentCode_Others
        };

        /// <summary>
        /// Each constant is a position shared by Values and DisplayNames. For example, Indexs.Crack
        /// is 5, which selects code "006".
        /// </summary>
        public static class Indexs
        {
            public const int GoodCondition = 0;
            public const int NormalWear = 1;
            public const int Worn = 2;
            public const int Scratch = 3;
            public const int Rust = 4;
            public const int Crack = 5;
            public const int Chipped = 6;
            public const int Fracture = 7;
            public const int Deformation = 8;
            public const int Cavitation = 9;
            public const int Erosion = 10;
            public const int Flaking = 11;
            public const int Pitching = 12;
            public const int Fretting = 13;
            public const int Distorted = 14;
            public const int Discoloration = 15;
            public const int Galling = 16;
            public const int Disconnection = 17;
            public const int BurnOut = 18;
            public const int Corrosion = 19;
            public const int CannotDisassemble = 20;
            public const int Imitation = 21;
            public const int Others = 22;
        }

        /// <summary>
        /// Same position as Indexs.Others, where Values holds "999", the same string as OtherCode.
        /// </summary>
        public const int OtherIndex = 22;

        public const string OtherCode = "999";

        /// <summary>
        /// Same position as Indexs.GoodCondition, which selects code "001".
        /// </summary>
        public const int GoodConditionIndex = 0;

        /// <summary> 要素数を返します. </summary>
        public static int ElementsCount => Values.Length;

        /// <summary>
        /// 要素番目のコードを返します.
        /// </summary>
        /// <param name="index">0から始まる要素番目.</param>
        /// <returns></returns>
        public static string ValueOf(int index)
        {
			if (Values == null)
			{
				return default(string);
			}

            // Out-of-range indexes give an empty string: ValueOf(22) is "999", while ValueOf(23)
            // and ValueOf(-1) are "".
            return (0 > index || ElementsCount <= index) ? string.Empty : Values[index];
        }

		/// <summary>Value値：未選択</summary>
		public const string Unselected = "-1";
    }
}
