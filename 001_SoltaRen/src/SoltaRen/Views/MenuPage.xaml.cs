/*
 * Xamarin.Forms page whose constructor builds its XAML-defined layout and which reads its view
 * model from BindingContext.
 */
using SoltaRen.Base;
using SoltaRen.ViewModels;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class MenuPage : PageBase
    {
        public const string Name = nameof(MenuPage);

        /// <summary>
        /// Null when BindingContext is unset or not a RootPageViewModel.
        /// </summary>
        RootPageViewModel ViewModel => BindingContext as RootPageViewModel;

        public MenuPage()
        {
            InitializeComponent();
        }
    }
}
