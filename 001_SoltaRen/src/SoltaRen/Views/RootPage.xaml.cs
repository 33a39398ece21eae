/*
 * Code-behind for a XAML-compiled master-detail root page, exposing its class name as a constant.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class RootPage : MasterDetailPage
    {

        /// <summary>
        /// nameof keeps this string in step with the class name if it is renamed.
        /// </summary>
        public const string Name = nameof(RootPage);

        public RootPage()
        {
            InitializeComponent();
        }
    }
}
