/*
 * Code-behind for a compiled XAML page built on PageBase, with a constant name.
 */
using SoltaRen.Base;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
	[XamlCompilation(XamlCompilationOptions.Compile)]
	public partial class SearchByMachineryInformationPage : PageBase
	{
		public const string Name = "SearchByMachineryInformationPage";

		public SearchByMachineryInformationPage()
		{
			// Builds the controls declared in this page's XAML markup.
			InitializeComponent();
		}
	}
}
