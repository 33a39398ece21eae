/*
 * Xamarin.Forms page on PageBase whose constructor only loads its XAML-compiled layout.
 */
using SoltaRen.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchByLocationPage : PageBase
    {
        /// <summary>
        /// Matches the class name exactly.
        /// </summary>
        public const string Name = "SearchByLocationPage";



        public SearchByLocationPage()
        {
            InitializeComponent();
            
        }
    }
}
