// Stands in for Xamarin.Forms.Platform.Android.FormsAppCompatActivity: runs the Forms application and follows the page shown (nothing is drawn).
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using Xamarin.Forms.Platform.Android;
using Android.OS;
using Xamarin.Forms;

namespace Xamarin.Forms.Platform.Android
{
    public class FormsAppCompatActivity : AndroidX.AppCompat.App.AppCompatActivity
    {
        global::Xamarin.Forms.Application application;
        bool started, stopped;

        public static int TabLayoutResource { get; set; }
        public static int ToolbarResource { get; set; }

        protected void LoadApplication(global::Xamarin.Forms.Application application)
        {
            this.application = application ?? throw new ArgumentNullException(nameof(application));
            global::Xamarin.Forms.Application.Current = application;
            Screen.Attach(application, this);
            // Created after OnStart already ran (LoadApplication outside OnCreate): start now.
            if (started && !stopped) application.SendStart();
        }

        protected override void OnStart()
        {
            base.OnStart();
            if (application != null)
            {
                if (!started) application.SendStart();
                else if (stopped) application.SendResume();
            }
            started = true;
            stopped = false;
        }

        protected override void OnStop()
        {
            base.OnStop();
            stopped = true;
            application?.SendSleep();
        }

        public override void OnBackPressed()
        {
            // As Forms' Android platform: the back key goes to the top modal page (whose default pops it), else MainPage.
            var top = application?.NavigationProxy.ModalStack.LastOrDefault() ?? application?.MainPage;
            if (top != null && top.SendBackButtonPressed()) return;
            base.OnBackPressed();
        }
    }
}

namespace Android.Host
{
    /// <summary>The page the running Forms application shows; pages get Appearing/Disappearing as Android's renderers would send them,
    /// and the renderers of their elements from when they are first shown until they leave the application.</summary>
    public static class Screen
    {
        static Application app;
        static global::Android.Content.Context context;
        static readonly Dictionary<Page, PageRenderers> rendered = new Dictionary<Page, PageRenderers>();
        static List<Page> shownChain = new List<Page>();
        static bool refreshPosted;

        /// <summary>The innermost page shown (top of the modal stack, else MainPage; inside navigation, flyout and tabbed pages).</summary>
        public static Page CurrentPage => shownChain.LastOrDefault();

        public static event Action<Page> PageShown;

        internal static void Attach(Application application, global::Android.Content.Context activity)
        {
            app = application;
            context = activity;
            application.DescendantAdded += (s, e) => Track(e.Element);
            application.PropertyChanged += (s, e) => { if (e.PropertyName == nameof(Application.MainPage)) { PostRefresh(); foreach (var d in application.MainPage?.Descendants().Prepend(application.MainPage) ?? Enumerable.Empty<Element>()) Track(d); } }; // a new MainPage raises no DescendantAdded
            application.ModalPushed += (s, e) => { e.Modal.DescendantAdded += (o, d) => Track(d.Element); foreach (var d in e.Modal.Descendants().Prepend(e.Modal)) Track(d); }; // modal pages are no descendants of the app
            application.ModalPopped += (s, e) => PostRefresh();
            if (application.MainPage != null) Track(application.MainPage);
            foreach (var e in application.MainPage?.Descendants() ?? Enumerable.Empty<Element>()) Track(e);
            PostRefresh();
        }

        static void Track(Element element)
        {
            if (!(element is Page page)) return;
            page.IsPlatformEnabled = true; // lets Forms send its alerts and action sheets
            page.PropertyChanged -= PageChanged;
            page.PropertyChanged += PageChanged;
            PostRefresh();
        }

        static void PageChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            if (e.PropertyName == "CurrentPage" || e.PropertyName == "Detail") PostRefresh();
        }

        static void PostRefresh()
        {
            if (refreshPosted) return;
            refreshPosted = true;
            MainThread.Post(Refresh);
        }

        static void Refresh()
        {
            refreshPosted = false;
            var chain = new List<Page>();
            var modal = app.NavigationProxy.ModalStack;
            for (Page p = modal.Count > 0 ? modal[modal.Count - 1] : app.MainPage; p != null && !chain.Contains(p);)
            {
                chain.Add(p);
                p = p is FlyoutPage f ? f.Detail : (p as IPageContainer<Page>)?.CurrentPage;
            }
            // a flyout page shows its flyout beside its detail
            foreach (var p in chain.Concat(chain.OfType<FlyoutPage>().Select(f => f.Flyout)).Where(p => p != null && !rendered.ContainsKey(p)))
                rendered[p] = new PageRenderers(p, context);
            var inApp = modal.Prepend(app.MainPage).Where(p => p != null).SelectMany(p => p.Descendants().OfType<Page>().Prepend(p)).ToList();
            foreach (var p in rendered.Keys.Except(inApp).ToList()) { rendered[p].Dispose(); rendered.Remove(p); }
            if (chain.SequenceEqual(shownChain)) return;
            var old = shownChain;
            shownChain = chain;
            foreach (var p in Enumerable.Reverse(old).Where(p => !chain.Contains(p))) p.SendDisappearing();
            foreach (var p in chain) p.SendAppearing();
            var current = CurrentPage;
            if (current != null && current != old.LastOrDefault())
            {
                Console.WriteLine($"[screen] {current.GetType().FullName} ({current.BindingContext?.GetType().FullName ?? "no BindingContext"})");
                PageShown?.Invoke(current);
            }
        }
    }
}
