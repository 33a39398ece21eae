/*
 * Each time the page appears, element qr2 waits 350 ms and then fades to fully transparent over
 * 500 ms; when the page disappears, the fade stops and qr2 returns to full opacity.
 */
using SoltaRen.Base;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace SoltaRen.Views
{
    public partial class SearchReportQRCodePage : PageBase
    {
        public const string Name = "SearchReportQRCodePage";

        public SearchReportQRCodePage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();

            await Task.Run(async () =>
            {
                await Task.Delay(350);
                await qr2.FadeTo(0, 500);
            });
        }

        protected override void OnDisappearing()
        {
            base.OnDisappearing();

            qr2.CancelAnimations();
            // Resetting here lets the fade replay from visible on the next appearance.
            qr2.Opacity = 1;
        }
    }
}
