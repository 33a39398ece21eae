/*
 * A Xamarin.Forms page derived from PageBase, with its layout built from markup.
 */
using SoltaRen.Base;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    public partial class CoreCapturePage : PageBase
    {
	    public const string Name = "CoreCapturePage";

        public CoreCapturePage()
        {
            // Builds the markup-defined controls; they stay unset until this call runs.
            InitializeComponent();
        }
    }
}
