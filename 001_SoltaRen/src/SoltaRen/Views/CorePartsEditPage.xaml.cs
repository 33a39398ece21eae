/*
 * Code-behind for a compiled XAML page built on Base.PageBase; its constructor only loads the
 * layout.
 */
using Prism.Navigation;

using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class CorePartsEditPage : Base.PageBase
    {
        public new const string Name = "CorePartsEditPage";

        public CorePartsEditPage()
        {
            // Builds the XAML-defined elements, so it must run before any code touches them.
            InitializeComponent();
        }
    }
}
