using System;
using SoltaRen.Resx;

namespace SoltaRen.Consts
{
	/// <summary>
	/// アプリ内constsクラス.
	/// </summary>
	public static class AppConstants
	{
		/// <summary>デバッグ.</summary>
		public const string DebugMode = "DebugMode";

        /// <summary>ベータ版</summary>
        public const string BetaBuild = "beta";

		/// <summary>Ok:ファイルを開けました.</summary>
		public const int FileOpenSuccess = 0;
		/// <summary>%NG：ファイルが存在しない.</summary>
		public const int FileOpenFailueFileNoExists = -1;
		/// <summary>%NG：ファイルを開くアプリケーションが存在しない</summary>
		public const int FileOpenFailueApplicationNoExists = -2;

		/// <summary>利用規約ファイル名(言語略称を付けて検索する).</summary>
		public const string TermsOfServiceAssetFileName = "Terms_";

		/// <summary>\n</summary>
		public const string LF = "\n";

		/// <summary>電波版レポート作成・記入画面へのパラメータ形式(RMF0012[レポート詳細(レポート情報記入)])タイトルリンク用</summary>
		public const string StrFormatReportDetailParameters = "P_SCREENID=RMF0012_ReportDetails.aspx,P_REPORT_NO={0}";
		/// <summary>デフォルトの機体シリアル番号</summary>
		public const string DefaultSerialNumber = "000000";

		/// <summary>区切り文字</summary>
		public const char ChrSplitterOfTypes = ',';

		/// <summary>日付文字フォーマット(yyyy/MM/dd)</summary>
		public const string StrFormatDateTime = "yyyy/MM/dd";
		/// <summary>使用時間文字フォーマット(0'H')</summary>
		public const string StrFormatReportInfoOperatingTime = "0'H'";
		/// <summary>使用時間文字フォーマット({0}H)</summary>
		public const string StrFormatOperatingTime = "{0}H";
		/// <summary>コードと名称フォーマット</summary>
		public const string StrFormatCodeAndName = "{0}:{1}";
		/// <summary>機体名称(モデル名 + シリアル番号)フォーマット</summary>
		public const string StrFormatModelNameAndSerial = "{0} #{1}";
		/// <summary>機体名称(モデル名 + シリアル番号)フォーマット</summary>
		public const string StrFormatNameAndSerial = "{0} {1}";
		/// <summary>コードと名称、シリアル番号フォーマット</summary>
		public const string StrFormatCodeAndNameWithSerial = "{0}:{1} #{2}";
		/// <summary>注番・工場管理No フォーマット</summary>
		public const string StrFormatOrderNoAndFactoryManageNo = "{0} /{1}";
		/// <summary>工場管理No フォーマット</summary>
		public const string StrFormatFactoryManageNo = "/{0}";
		/// <summary>　部品No/S/N(発見NO/交換NO)</summary>
		public const string StrFormatPartsNoAndPartsSerialNumber = "{0}/{1}";
		/// <summary>メール件名レポート番号</summary>
		public const string StrFormatSendReportTitle = "GarteLix Remanufacturing Report ID={0}";

		/// <summary>Androidデータフォルダ名(drawable)</summary>
		public const string DroidResTypeDrawable = "drawable";

		/// <summary>Android部品写真保存フォルダ名(疑似的に非表示にする為ドットを付加)</summary>
		public static readonly string PartsPhotoDirectoryName = ".parts";
		/// <summary>Android分解写真保存フォルダ名(疑似的に非表示にする為ドットを付加)</summary>
		public static readonly string DisPartsPhotoDirectoryName = ".disparts";
		/// <summary>部品写真ファイル名フォーマット</summary>
		public static readonly string StrFormatPartsFileName = "yyyyMMddHHmmssfff";
		/// <summary>部品写真サムネイルフォーマット({0}_s)</summary>
		public static readonly string StrFormatPartsThumbnail = "{0}_s";

		/// <summary>HP整備レポート検索URL</summary>
		public static readonly string ReportSearchBaseUrl = "<https://www.portal.example/RemanufacturingShot/RMF0010_ReportSearch.aspx?pMM={0}>";

		/// <summary>HP URL</summary>
		public static readonly string GlobalEServiceUrl = "https://www.portal.example";

		/// <summary>日付の最小値</summary>
		public static readonly DateTime MinDateTime = DateTime.Now;
		/// <summary>日付の最大値</summary>
		public static readonly DateTime MaxDateTime = new DateTime(2050, 3, 31);

		/// <summary>レポート一覧</summary>
		public static readonly string[] ReportTypeList = {
			AppResources.Choices_Core_Return,
			AppResources.Choices_Core_Total_Loss,
			AppResources.Choices_Acceptance_Inspection,
			AppResources.Choices_Acceptance_Inspection_Manual_Input,
			AppResources.Choices_Disassembly_Report,
			AppResources.Choices_Disassembly_Report_Manual_Input,
			AppResources.Choices_Installation_Report
		};

		/// <summary>カメラ/ギャラリー選択肢</summary>
		public static readonly string[] CameraOrGalleryList = {
			AppResources.Choices_Camera,
			AppResources.Choices_Gallery
		};
	}
}
