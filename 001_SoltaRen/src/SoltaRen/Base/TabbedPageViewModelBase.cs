/*
 * Base for view models of tabbed pages. Every navigation into one stores its NavigationParameters
 * in a single process-wide holder, and destroying one clears that holder. The holder has only one
 * slot. The latest navigation overwrites the earlier parameters, and destroying any of these view
 * models clears them for all the others.
 */
using Prism.Navigation;
using Prism.Services;

namespace SoltaRen.Base
{
    public class TabbedPageViewModelBase : ViewModelBase
    {
        protected TabbedPageViewModelBase(INavigationService navigationService, IPageDialogService pageDialogService, IDependencyService dependencyService)
            : base(navigationService, pageDialogService, dependencyService)
        {
        }

        public override void OnNavigatingTo(NavigationParameters parameters)
        {
            base.OnNavigatingTo(parameters);
            // Stored only after the base method has run the New/Back hooks, so those hooks still
            // see the holder's previous value.
            TabbedPageSharingProperties.Instance.NavigationParameters = parameters;
        }

        public override void Destroy()
        {
            base.Destroy();
            // Runs after base.Destroy has disposed this view model's disposables, and it clears
            // the shared slot even if another view model set it.
            TabbedPageSharingProperties.Instance.Reset();
        }

        public class TabbedPageSharingProperties
        {
            private static readonly TabbedPageSharingProperties _instance = new TabbedPageSharingProperties();

            public static TabbedPageSharingProperties Instance => _instance;

            private TabbedPageSharingProperties()
            {
            }

            public NavigationParameters NavigationParameters { get; set; }

            public void Reset()
            {
                NavigationParameters = null;
            }
        }
    }

}
