/*
 * Code-behind for a Xamarin.Forms page whose layout is defined in XAML and compiled into the
 * assembly at build time.
 */
using SoltaRen.Base;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlFilePath("Views/InstallationReportCreatePage.xaml")]
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstallationReportCreatePage : PageBase
    {
        public const string Name = "InstallationReportCreatePage";

        public InstallationReportCreatePage()
        {
            // Builds the controls declared in the XAML; without this call, the page would show
            // none of them.
            this.InitializeComponent();
        }
    }
}
