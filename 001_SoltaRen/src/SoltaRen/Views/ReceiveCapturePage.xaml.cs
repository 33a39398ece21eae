/*
 * Code-behind for a Xamarin.Forms page that loads its layout from XAML and exposes a constant
 * name.
 */
using SoltaRen.Base;

using Xamarin.Forms;
using Xamarin.Forms.Xaml;

using SoltaRen.Utils;

namespace SoltaRen.Views
{
    public partial class ReceiveCapturePage : PageBase
    {
        public const string Name = "ReceiveCapturePage";



        public ReceiveCapturePage()
        {
            // Builds the controls declared in XAML; they stay null until this runs.
            InitializeComponent();
        }

    }

}
