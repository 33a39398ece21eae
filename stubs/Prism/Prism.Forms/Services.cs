// Stands in for Prism.Forms' Prism.Services (IPageDialogService, IDependencyService): called members only.
using System.Linq;
using System.Threading.Tasks;
using Xamarin.Forms;

namespace Prism.Services
{
    public interface IPageDialogService
    {
        Task DisplayAlertAsync(string title, string message, string cancelButton);
        Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton);
        Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons);
    }

    public interface IDependencyService
    {
        T Get<T>() where T : class;
    }

    /// <summary>Dialogs over the page shown (top modal page, else Application.MainPage).</summary>
    public class FormsPageDialogService : IPageDialogService
    {
        static Page CurrentPage
        {
            get
            {
                var main = Application.Current.MainPage;
                return main?.Navigation.ModalStack.LastOrDefault() ?? main;
            }
        }

        public Task DisplayAlertAsync(string title, string message, string cancelButton)
            => CurrentPage.DisplayAlert(title, message, cancelButton);

        public Task<bool> DisplayAlertAsync(string title, string message, string acceptButton, string cancelButton)
            => CurrentPage.DisplayAlert(title, message, acceptButton, cancelButton);

        public Task<string> DisplayActionSheetAsync(string title, string cancelButton, string destroyButton, params string[] otherButtons)
            => CurrentPage.DisplayActionSheet(title, cancelButton, destroyButton, otherButtons);
    }

    /// <summary>Over Xamarin.Forms' DependencyService.</summary>
    public class FormsDependencyService : IDependencyService
    {
        public T Get<T>() where T : class => DependencyService.Get<T>();
    }
}
