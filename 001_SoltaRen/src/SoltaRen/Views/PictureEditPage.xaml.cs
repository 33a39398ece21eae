/*
 * A Xamarin.Forms page built on PageBase whose constructor only loads its XAML-defined layout.
 */
using SoltaRen.Base;
using Xamarin.Forms;

namespace SoltaRen.Views
{
    public partial class PictureEditPage : PageBase
    {
        public const string Name = "PictureEditPage";

        public PictureEditPage()
        {
            InitializeComponent();
        }
    }
}
