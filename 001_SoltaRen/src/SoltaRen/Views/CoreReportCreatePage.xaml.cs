/*
 * Page deriving from PageBase whose constructor builds its XAML-declared interface.
 */
using SoltaRen.Base;

namespace SoltaRen.Views
{
    public partial class CoreReportCreatePage : PageBase
    {
        /// <summary>
        /// Holds the class name as a string constant.
        /// </summary>
        public const string Name = "CoreReportCreatePage";

        public CoreReportCreatePage()
        {
            InitializeComponent();
        }
    }
}
