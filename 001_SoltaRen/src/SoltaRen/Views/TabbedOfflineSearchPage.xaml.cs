/*
 * Code-behind for a tabbed page whose content comes from XAML compiled at build time.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using Prism.Mvvm;
using SoltaRen.Behaviors;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TabbedOfflineSearchPage : TabbedPage
	{
		/// <summary>
		/// nameof keeps this string equal to the class name, even after a rename.
		/// </summary>
		public const string Name = nameof(TabbedOfflineSearchPage);
		public TabbedOfflineSearchPage ()
		{
			InitializeComponent ();
		}
	}
}
