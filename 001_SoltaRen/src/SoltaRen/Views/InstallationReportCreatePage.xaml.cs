using SoltaRen.Base;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
#if false // XamlG gives the generated part of the class this attribute; a second one does not compile (CS0579)
    [XamlFilePath("Views/InstallationReportCreatePage.xaml")]
#endif
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class InstallationReportCreatePage : PageBase
    {
        public const string Name = "InstallationReportCreatePage";

        public InstallationReportCreatePage()
        {
            // Builds the controls declared in the XAML file; named elements stay null until then.
            this.InitializeComponent();
        }
    }
}
