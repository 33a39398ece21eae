using SoltaRen.Base;
using SoltaRen.ViewModels;

namespace SoltaRen.Views
{
    public partial class DisassemblyCapturePage : PageBase
    {
        public const string Name = "DisassemblyCapturePage";
        public DisassemblyCapturePage()
        {
            // Builds the layout from XAML; named elements are null until then.
            InitializeComponent();
        }
    }
}
