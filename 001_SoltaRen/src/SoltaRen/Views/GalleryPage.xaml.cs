/*
 * Xamarin.Forms page built on PageBase whose layout is defined in XAML compiled at build time and
 * loaded when the page is constructed.
 */
using SoltaRen.Base;
using SoltaRen.Controls;
using SoltaRen.Utils;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class GalleryPage : PageBase
    {
        public const string Name = "GalleryPage";

        public GalleryPage()
        {
            // Creates the controls declared in the XAML, so named elements are null until this
            // call returns.
            InitializeComponent();
        }

        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(GalleryPage));
        }
    }
}
