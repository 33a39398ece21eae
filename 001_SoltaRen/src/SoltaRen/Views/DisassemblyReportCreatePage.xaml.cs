using SoltaRen.Base;

namespace SoltaRen.Views
{
    /// <summary>
    /// 分解処理報告作成ページ
    /// </summary>
    public partial class DisassemblyReportCreatePage : PageBase
    {
        #region メンバ定数定義(const)
        /// <summary>
        /// 画面遷移時の引数キー、画面名定数
        /// </summary>
        public const string Name = "DisassemblyReportCreatePage";
        #endregion

        #region コンストラクタ
        /// <summary>
        /// コンストラクタ
        /// </summary>
        public DisassemblyReportCreatePage()
        {
            // Builds the controls declared in this page's XAML; named elements are unset until
            // this call returns.
            InitializeComponent();
        }
        #endregion
    }
}
