/*
 * A login page, built on PageBase, whose layout comes from compiled XAML.
 */
using SoltaRen.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class LoginPage : PageBase
    {
        public const string Name = "LoginPage";

        public LoginPage()
        {
            // Creates the controls declared in the XAML; they cannot be used until this runs.
            InitializeComponent();
        }
    }
}
