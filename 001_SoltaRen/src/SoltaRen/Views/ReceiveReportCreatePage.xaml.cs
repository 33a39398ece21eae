using SoltaRen.Base;
using Xamarin.Forms;

namespace SoltaRen.Views
{
    /// <summary>
    /// 受領報告書登録ページ
    /// </summary>
    public partial class ReceiveReportCreatePage : PageBase
    {
        /// <summary>
        /// ページ名。
        /// </summary>
        public const string Name = nameof(ReceiveReportCreatePage);

        /// <summary>
        /// コンストラクタ
        /// </summary>
        public ReceiveReportCreatePage()
        {
            // Builds the controls declared in this page's XAML; named elements stay null until it
            // runs.
            InitializeComponent();
        }
    }
}
