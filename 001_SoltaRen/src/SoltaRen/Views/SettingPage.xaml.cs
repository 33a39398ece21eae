/*
 * Xamarin.Forms page with compiled XAML, deriving from PageBase, whose constructor only builds its
 * XAML-declared content.
 */
using SoltaRen.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SettingPage : PageBase
    {
        public const string Name = "SettingPage";

        public SettingPage()
        {
            // Builds the XAML-declared controls, so named elements are null until this has run.
            InitializeComponent();
        }
    }
}
