using SoltaRen.Base;
using SoltaRen.Common;
using SoltaRen.Controls;
using SoltaRen.Models;
using Prism.Mvvm;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class DisassemblyReportCreatePage : PageBase
    {
        private void __InitComponentRuntime()
        {
            this.LoadFromXaml(typeof(DisassemblyReportCreatePage));
            // Must follow LoadFromXaml, which creates the named element; an absent name leaves
            // DisplayPartsView null.
            this.DisplayPartsView = this.FindByName<SoltaRen.Controls.DisplaySelectPartsListView>("DisplayPartsView");
        }
    }
}
