using SoltaRen.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class DisassemblyCapturePage : PageBase
	{
		public DisassemblyCapturePage()
		{
			// Loads the compiled XAML layout; named elements stay null until then.
			InitializeComponent();
		}
	}
}
