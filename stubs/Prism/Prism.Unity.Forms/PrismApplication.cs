// Stands in for Prism.Unity.Forms (PrismApplication, UnityExtensions) over the Unity container: called members only.
using Prism.Mvvm;
using Prism.Navigation;
using Prism.Services;
using Unity;
using Unity.Injection;
using Unity.Resolution;
using Xamarin.Forms;

namespace Prism.Unity
{
    /// <summary>
    /// The constructor makes the container, registers Prism's services, then calls RegisterTypes() and
    /// OnInitialized() (so the derived constructor's body runs after both).
    /// </summary>
    public abstract class PrismApplication : Application
    {
        public IUnityContainer Container { get; }

        protected INavigationService NavigationService { get; set; }

        protected PrismApplication(IPlatformInitializer initializer = null)
        {
            Container = new UnityContainer();
            Container.RegisterInstance<IUnityContainer>(Container);
            Container.RegisterType<IPageDialogService, FormsPageDialogService>();
            Container.RegisterType<IDependencyService, FormsDependencyService>();
            ViewModelLocator.ViewModelFactory = (view, type) => Container.Resolve(type,
                new DependencyOverride<INavigationService>(CreateNavigationService(view as Page)));
            NavigationService = CreateNavigationService(null);
            RegisterTypes();
            OnInitialized();
        }

        INavigationService CreateNavigationService(Page page)
            => new PageNavigationService(name => Container.IsRegistered<object>(name) ? (Page)Container.Resolve<object>(name) : null, page);

        protected abstract void RegisterTypes();

        protected abstract void OnInitialized();
    }

    public static class UnityExtensions
    {
        /// <summary>Registers the page for navigation under the given name, by default its class name.</summary>
        public static IUnityContainer RegisterTypeForNavigation<TView>(this IUnityContainer container, string name = null)
            => container.RegisterType(typeof(object), typeof(TView), name ?? typeof(TView).Name, new InjectionConstructor());
    }
}
