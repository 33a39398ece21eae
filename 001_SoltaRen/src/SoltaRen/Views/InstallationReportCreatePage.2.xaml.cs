using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SoltaRen.ViewModels;
using SoltaRen.Base;

namespace SoltaRen.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class InstallationReportCreatePage : PageBase
	{
	    public InstallationReportCreatePage()
	    {
	        // Builds the compiled XAML layout; named elements stay null until this runs.
	        InitializeComponent();
	    }
	}
}
