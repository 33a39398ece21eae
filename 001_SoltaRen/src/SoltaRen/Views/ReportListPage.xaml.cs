/*
 * A Xamarin.Forms page whose content comes from its paired XAML, with no code-side logic.
 */
using Xamarin.Forms;
using Xamarin.Forms.Xaml;
using SoltaRen.Base;
using SoltaRen.Utils;
using SoltaRen.Consts;
using SoltaRen.Controls;
using SoltaRen.Controls.Cell;
using SoltaRen.Behaviors;
using SoltaRen.Effect;

namespace SoltaRen.Views
{
    public partial class ReportListPage : PageBase
	{
		public const string Name = "ReportListPage";

		public ReportListPage()
		{
			// Builds the controls declared in the XAML; they exist only after this call.
			InitializeComponent();
		}
	}
}
