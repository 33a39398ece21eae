using SoltaRen.Resx;

namespace SoltaRen.Consts
{
	/// <summary>
	/// 写真区分.
	/// </summary>
    public static class CaptureCategory
    {
		/// <summary>
		/// 撮影カテゴリ数を返します.
		/// </summary>
		public static int ElementsCount => DisplayNames.Length;

		/// <summary>
		/// 撮影カテゴリ名を返します.
		/// </summary>
		/// <param name="index">0から"ElementsCount -1"の添字.</param>
		/// <returns>指定位置の撮影カテゴリ名.</returns>
		public static string DisplayNameOf(int index)
        {
            // Out-of-range indexes, including negatives, return an empty string instead of
            // throwing. ElementsCount comes from DisplayNames, so adding a name widens the valid
            // range.
            if (0 <= index && ElementsCount > index)
            {
                return DisplayNames[index];
            }
            return string.Empty;
        }

        /// <summary>Feed切替、PhotosView切替 項目名リスト</summary>
        public static readonly string[] DisplayNames = { 
			AppResources.Title_Capture_Category_Entire,
			AppResources.Title_Capture_Category_Parts,
			AppResources.Title_Capture_Category_Other,
			AppResources.Title_Capture_Category_Photo
			};

		/// <summary>
		/// 写真保存カテゴリ
		/// </summary>
		public class Codes
		{
			/// <summary>
			/// 全体目視
			/// </summary>
			public const string entire = "entire";

			/// <summary>
			/// 部品目視.
			/// </summary>
			public const string parts = "parts";

			/// <summary>
			/// その他.
			/// </summary>
			public const string other = "other";

			/// <summary>
			/// アルバム.
			/// </summary>
			public const string photo = "photo";
		}

		/// <summary>
		/// These positions must stay in step with the DisplayNames order and match Codes by name.
		/// For example, photo = 3 picks Title_Capture_Category_Photo.
		/// </summary>
		public static class Indexes
		{
			/// <summary>
			/// 全体目視
			/// </summary>
			public const int entire = 0;

			/// <summary>
			/// 部品目視.
			/// </summary>
			public const int parts = 1;

			/// <summary>
			/// その他.
			/// </summary>
			public const int other = 2;

			/// <summary>
			/// アルバム.
			/// </summary>
			public const int photo = 3;
		}
    }
}
