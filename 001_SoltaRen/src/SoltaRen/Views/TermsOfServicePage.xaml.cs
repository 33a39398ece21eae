/*
 * A Xamarin.Forms page whose content is defined entirely in compiled XAML, loaded when it is
 * constructed.
 */
using SoltaRen.Base;
using SoltaRen.Utils;
using SoltaRen.Controls;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class TermsOfServicePage : PageBase
    {
        /// <summary>
        /// Holds the class name as a string, "TermsOfServicePage".
        /// </summary>
        public const string Name = nameof(TermsOfServicePage);

        public TermsOfServicePage()
        {
            // Builds the controls declared in the XAML.
            InitializeComponent();
        }
    }
}
