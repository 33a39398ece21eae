// Stands in for Prism.Forms' Prism.Navigation (INavigationService, NavigationParameters, INavigationAware, ...): called members only.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using Prism.Mvvm;
using Xamarin.Forms;

namespace Prism.Navigation
{
    public enum NavigationMode { Back, New }

    public interface INavigationAware
    {
        void OnNavigatedFrom(NavigationParameters parameters);
        void OnNavigatedTo(NavigationParameters parameters);
        void OnNavigatingTo(NavigationParameters parameters);
    }

    public interface IDestructible
    {
        void Destroy();
    }

    public interface INavigationService
    {
        Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
        Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true);
    }

    public class NavigationParameters : IEnumerable<KeyValuePair<string, object>>
    {
        readonly List<KeyValuePair<string, object>> _entries = new List<KeyValuePair<string, object>>();

        internal NavigationMode Mode { get; set; } = NavigationMode.New;

        public void Add(string key, object value) => _entries.Add(new KeyValuePair<string, object>(key, value));

        public bool ContainsKey(string key) => _entries.Any(e => e.Key == key);

        public T GetValue<T>(string key)
        {
            TryGetValue(key, out T value);
            return value;
        }

        public bool TryGetValue<T>(string key, out T value)
        {
            foreach (var entry in _entries.Where(e => e.Key == key))
            {
                value = entry.Value == null ? default(T)
                    : entry.Value is T typed ? typed
                    : (T)Convert.ChangeType(entry.Value, Nullable.GetUnderlyingType(typeof(T)) ?? typeof(T));
                return true;
            }
            value = default(T);
            return false;
        }

        public IEnumerator<KeyValuePair<string, object>> GetEnumerator() => _entries.GetEnumerator();

        IEnumerator IEnumerable.GetEnumerator() => GetEnumerator();
    }

    public static class NavigationParametersExtensions
    {
        public static NavigationMode GetNavigationMode(this NavigationParameters parameters) => parameters.Mode;
    }

    /// <summary>
    /// Navigation by page names ("A/B" relative to the page this service belongs to, "/A/B" from a new
    /// Application.MainPage). Each name is a page registered for navigation; after a MasterDetailPage (FlyoutPage) the next
    /// page is its Detail, after a NavigationPage it is pushed onto it, after a TabbedPage a name of one of its
    /// children selects that tab; elsewhere pages go onto the enclosing NavigationPage, or modally when there is none.
    /// </summary>
    public class PageNavigationService : INavigationService
    {
        readonly Func<string, Page> _createPage;
        readonly Page _page;

        /// <param name="createPage">makes the page registered under a name</param>
        /// <param name="page">the page whose view model uses this service; null for the application's</param>
        public PageNavigationService(Func<string, Page> createPage, Page page)
        {
            _createPage = createPage;
            _page = page;
        }

        static Application App => Application.Current;

        /// <summary>
        /// Unlike Prism, no IConfirmNavigation or IConfirmNavigationAsync check runs before the
        /// current pages are left, here or in GoBackAsync.
        /// </summary>
        public async Task NavigateAsync(string name, NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            parameters.Mode = NavigationMode.New;
            // Segments are split only on '/'. A query such as 'ViewA?id=1', which Prism turns into
            // navigation parameters, is looked up here as a whole page name.
            var segments = new Queue<string>(name.Split(new[] { '/' }, StringSplitOptions.RemoveEmptyEntries));
            var before = ShownChain();
            var arrived = new List<Page>();
            var removed = new List<Page>();

            if (name.StartsWith("/"))
            {
                var first = Create(segments.Dequeue(), parameters, arrived);
                await Place(first, first as NavigationPage, segments, parameters, arrived, removed, animated);
                if (App.MainPage != null)
                {
                    while (App.MainPage.Navigation.ModalStack.Count > 0)
                        removed.Add(await App.MainPage.Navigation.PopModalAsync(false));
                    removed.Add(App.MainPage);
                }
                App.MainPage = first;
            }
            else
            {
                var host = _page ?? before.LastOrDefault();
                if (useModalNavigation == true && segments.Count > 0)
                {
                    var first = Create(segments.Dequeue(), parameters, arrived);
                    await App.MainPage.Navigation.PushModalAsync(first, animated);
                    host = first;
                }
                await Place(host, EnclosingNavigationPage(host), segments, parameters, arrived, removed, animated);
            }

            Finish(before, arrived, removed, parameters);
        }

        public async Task<bool> GoBackAsync(NavigationParameters parameters = null, bool? useModalNavigation = null, bool animated = true)
        {
            parameters = parameters ?? new NavigationParameters();
            parameters.Mode = NavigationMode.Back;
            var page = _page ?? ShownChain().LastOrDefault();
            if (page == null) return false;
            var before = ShownChain();
            var modals = App.MainPage.Navigation.ModalStack;

            NavigationPage stack = null;
            for (var p = page.Parent as Page; p != null && useModalNavigation != true; p = p.Parent as Page)
            {
                if (p is NavigationPage nav && nav.Navigation.NavigationStack.Count > 1) { stack = nav; break; }
            }
            var top = page;
            while (top.Parent is Page parent) top = parent;

            Page popped;
            List<Page> shownAgain;
            if (stack != null)
            {
                var pages = stack.Navigation.NavigationStack;
                shownAgain = Subtree(pages[pages.Count - 2]);
                Call(shownAgain, a => a.OnNavigatingTo(parameters));
                _servicePop = true;
                try { popped = await stack.PopAsync(animated); }
                finally { _servicePop = false; }
            }
            else if (modals.Contains(top))
            {
                shownAgain = Subtree(modals.Count > 1 ? modals[modals.Count - 2] : App.MainPage);
                Call(shownAgain, a => a.OnNavigatingTo(parameters));
                popped = await App.MainPage.Navigation.PopModalAsync(animated);
            }
            else
            {
                return false;
            }
            Finish(before, shownAgain, new List<Page> { popped }, parameters);
            return true;
        }

        Page Create(string name, NavigationParameters parameters, List<Page> arrived)
        {
            var page = _createPage(name) ?? throw new InvalidOperationException($"No page registered for navigation as '{name}'.");
            if (ViewModelLocator.GetAutowireViewModel(page) == null) ViewModelLocator.SetAutowireViewModel(page, true);
            if (page is NavigationPage navigationPage) navigationPage.Popped += OnSystemPopped;
            arrived.Add(page);
            Call(new[] { page }, a => a.OnNavigatingTo(parameters));
            return page;
        }

        static bool _servicePop;

        // A page popped by the NavigationPage itself (the device's back button), not by GoBackAsync.
        static void OnSystemPopped(object sender, NavigationEventArgs e)
        {
            if (_servicePop) return;
            var parameters = new NavigationParameters { Mode = NavigationMode.Back };
            Call(Subtree(e.Page), a => a.OnNavigatedFrom(parameters));
            Call(Subtree(((NavigationPage)sender).CurrentPage), a => a.OnNavigatedTo(parameters));
            Destroy(e.Page, ShownChain(), new HashSet<object>());
        }

        // Puts the pages named by the remaining segments after 'host'; 'stack' is the NavigationPage holding host.
        async Task Place(Page host, NavigationPage stack, Queue<string> segments, NavigationParameters parameters,
            List<Page> arrived, List<Page> removed, bool animated)
        {
            if (host is TabbedPage tabbed)
            {
                var child = segments.Count > 0 ? tabbed.Children.FirstOrDefault(c => c.GetType().Name == segments.Peek()) : null;
                if (child != null)
                {
                    segments.Dequeue();
                    tabbed.CurrentPage = child;
                }
                if (tabbed.CurrentPage != null && (child != null || arrived.Contains(tabbed)) && !arrived.Contains(tabbed.CurrentPage))
                {
                    arrived.Add(tabbed.CurrentPage);
                    Call(new[] { tabbed.CurrentPage }, a => a.OnNavigatingTo(parameters));
                }
            }
            if (segments.Count == 0) return;

            var next = Create(segments.Dequeue(), parameters, arrived);
            if (host is FlyoutPage master)
            {
                if (master.Detail != null) removed.Add(master.Detail);
                master.Detail = next;
                // The menu is always closed here. Prism instead lets the flyout page or its view
                // model choose, through IsPresentedAfterNavigation, whether it stays open after
                // navigation.
                master.IsPresented = false;
                stack = next as NavigationPage;
            }
            else if (host is NavigationPage navigationPage)
            {
                await navigationPage.PushAsync(next, animated);
                stack = next as NavigationPage ?? navigationPage;
            }
            else if (stack != null)
            {
                await stack.PushAsync(next, animated);
                if (next is NavigationPage nested) stack = nested;
            }
            else
            {
                await App.MainPage.Navigation.PushModalAsync(next, animated);
                stack = next as NavigationPage;
            }
            await Place(next, stack, segments, parameters, arrived, removed, animated);
        }

        static NavigationPage EnclosingNavigationPage(Page page)
        {
            for (Element e = page; e != null; e = e.Parent)
                if (e is NavigationPage nav) return nav;
            return null;
        }

        // The pages shown now: the top modal page (else MainPage) and, inside it, the current/detail pages.
        static List<Page> ShownChain()
        {
            var main = App?.MainPage;
            if (main == null) return new List<Page>();
            return Subtree(main.Navigation.ModalStack.LastOrDefault() ?? main);
        }

        static List<Page> Subtree(Page page)
        {
            var list = new List<Page>();
            while (page != null)
            {
                list.Add(page);
                page = page is NavigationPage nav ? nav.CurrentPage
                    : page is FlyoutPage master ? master.Detail
                    : page is TabbedPage tabbed ? tabbed.CurrentPage
                    : null;
            }
            return list;
        }

        void Finish(List<Page> before, List<Page> arrived, List<Page> removed, NavigationParameters parameters)
        {
            var after = ShownChain();
            Call(before.Where(p => !after.Contains(p)), a => a.OnNavigatedFrom(parameters));
            Call(arrived, a => a.OnNavigatedTo(parameters));
            var destroyed = new HashSet<object>();
            foreach (var page in removed) Destroy(page, after, destroyed);
        }

        static void Destroy(Page page, List<Page> stillShown, HashSet<object> destroyed)
        {
            if (page == null || stillShown.Contains(page)) return;
            IEnumerable<Page> children =
                page is NavigationPage nav ? nav.Navigation.NavigationStack.ToList()
                : page is FlyoutPage master ? new[] { master.Flyout, master.Detail }
                : page is TabbedPage tabbed ? tabbed.Children.ToList()
                : Enumerable.Empty<Page>();
            foreach (var child in children) Destroy(child, stillShown, destroyed);
            foreach (var target in Targets(page))
                if (target is IDestructible destructible && destroyed.Add(target)) destructible.Destroy();
        }

        // The page itself and the view model it was given (not one inherited from a parent page).
        static IEnumerable<object> Targets(Page page)
        {
            yield return page;
            if (page.IsSet(BindableObject.BindingContextProperty) && page.BindingContext != null) yield return page.BindingContext;
        }

        static void Call(IEnumerable<Page> pages, Action<INavigationAware> action)
        {
            var done = new HashSet<object>();
            foreach (var target in pages.ToList().SelectMany(Targets))
                if (target is INavigationAware aware && done.Add(target)) action(aware);
        }
    }
}
