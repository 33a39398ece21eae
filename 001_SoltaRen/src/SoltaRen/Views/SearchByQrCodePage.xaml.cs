/*
 * Fades the qr element out soon after the page appears, then stops the fade and restores full
 * opacity when the page disappears, so each visit starts visible.
 */
using System.Threading.Tasks;
using Xamarin.Forms;
using Xamarin.Forms.Xaml;

namespace SoltaRen.Views
{
    [XamlCompilation(XamlCompilationOptions.Compile)]
    public partial class SearchByQrCodePage
    {
        public const string Name = nameof(SearchByQrCodePage);

        public SearchByQrCodePage()
        {
            InitializeComponent();
        }

        protected override async void OnAppearing()
        {
            base.OnAppearing();
			await Task.Run(async () =>
			{
				await Task.Delay(350);
				await qr.FadeTo(0, 500);
			});
        }

		protected override void OnDisappearing()
		{
            base.OnDisappearing();
			// Cancelling first keeps an unfinished fade from overriding the opacity reset.
			qr.CancelAnimations();
			qr.Opacity = 1d;
		}
	}
}
