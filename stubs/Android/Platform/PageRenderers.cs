// Stands in for what Xamarin.Forms.Platform.Android does when it shows a page: the renderers of the page's elements.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;

namespace Xamarin.Forms.Platform.Android
{
    /// <summary>
    /// The renderers of one page: for each element of the page (not of a page inside it) whose type has a renderer
    /// registered, that renderer made with the Activity as context and set to the element (its effects attach to it);
    /// elements added or removed later get or lose theirs; all are disposed when the page goes. Nothing is drawn.
    /// </summary>
    internal sealed class PageRenderers : IDisposable
    {
        readonly Page page;
        readonly Context context;
        readonly Dictionary<VisualElement, IVisualElementRenderer> renderers = new Dictionary<VisualElement, IVisualElementRenderer>();

        public PageRenderers(Page page, Context context)
        {
            this.page = page;
            this.context = context;
            page.DescendantAdded += Added;
            page.DescendantRemoved += Removed;
            foreach (var e in page.Descendants()) Render(e);
        }

        void Added(object sender, ElementEventArgs e) => Render(e.Element);

        void Removed(object sender, ElementEventArgs e)
        {
            if (e.Element is VisualElement v && renderers.TryGetValue(v, out var renderer)) { renderers.Remove(v); renderer.Dispose(); }
        }

        void Render(Element element)
        {
            if (!(element is VisualElement v) || v is Page || renderers.ContainsKey(v) || OwnerOf(v) != page) return;
            var renderer = Platform.CreateRendererWithContext(v, context);
            if (renderer != null) renderers[v] = renderer;
        }

        static Page OwnerOf(Element e)
        {
            for (var p = e.Parent; p != null; p = p.Parent) if (p is Page page) return page;
            return null;
        }

        public void Dispose()
        {
            page.DescendantAdded -= Added;
            page.DescendantRemoved -= Removed;
            foreach (var r in renderers.Values.ToList()) r.Dispose();
            renderers.Clear();
        }
    }
}
