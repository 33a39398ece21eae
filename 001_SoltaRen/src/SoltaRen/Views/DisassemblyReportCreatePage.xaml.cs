/*
 * Defines a Xamarin.Forms page built from compiled XAML on PageBase; it builds its controls, then
 * links the named parts list view for code access.
 */
using SoltaRen.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    /// <summary>
    /// 分解処理報告作成ページ
    /// </summary>
    [XamlCompilation(XamlCompilationOptions.Compile)]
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
            InitializeComponent();
        }
        #endregion

        private void __InitComponentRuntime()
        {
            // Loading the XAML must come first, because FindByName only finds elements that
            // already exist.
            this.LoadFromXaml(typeof(DisassemblyReportCreatePage));
            // Wires the XAML element named DisplayPartsView to its field.
            this.DisplayPartsView = this.FindByName<SoltaRen.Controls.DisplaySelectPartsListView>("DisplayPartsView");
        }
    }
}
