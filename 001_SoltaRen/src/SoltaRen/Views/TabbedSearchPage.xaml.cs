/*
 * Code-behind for a second tabbed page, also built from compiled XAML.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;
using SoltaRen.Behaviors;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedSearchPage : TabbedPage
	{
		public const string Name = nameof(TabbedSearchPage);

		public TabbedSearchPage ()
		{
			// Loads the content declared in XAML into this page.
			InitializeComponent ();
		}
	}
}
