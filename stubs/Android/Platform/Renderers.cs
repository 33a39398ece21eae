// Stands in for Xamarin.Forms.Platform.Android (renderer base classes, extensions, ExportRendererAttribute): renderers
// hold their element and native control and follow the element's changes; there is no screen, so nothing is drawn.
using System;
using System.Collections.Generic;
using System.ComponentModel;
using Android.Content;
using Android.Text;
using Android.Views;
using Xamarin.Forms.Internals;
using AColor = Android.Graphics.Color;
using AView = Android.Views.View;

namespace Xamarin.Forms
{
    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportRendererAttribute : HandlerAttribute
    {
        public ExportRendererAttribute(Type handler, Type target) : base(handler, target) { }
    }

    [AttributeUsage(AttributeTargets.Assembly, AllowMultiple = true)]
    public sealed class ExportCellAttribute : HandlerAttribute
    {
        public ExportCellAttribute(Type handler, Type target) : base(handler, target) { }
    }
}

namespace Xamarin.Forms.Platform.Android
{
    public class ElementChangedEventArgs<TElement> : EventArgs where TElement : Element
    {
        public ElementChangedEventArgs(TElement oldElement, TElement newElement) { OldElement = oldElement; NewElement = newElement; }
        public TElement NewElement { get; }
        public TElement OldElement { get; }
    }
    public class VisualElementChangedEventArgs : ElementChangedEventArgs<VisualElement>
    {
        public VisualElementChangedEventArgs(VisualElement oldElement, VisualElement newElement) : base(oldElement, newElement) { }
    }

    public interface IVisualElementRenderer : IRegisterable, IDisposable
    {
        VisualElement Element { get; }
        AView View { get; }
        event EventHandler<VisualElementChangedEventArgs> ElementChanged;
        SizeRequest GetDesiredSize(int widthConstraint, int heightConstraint);
        void SetElement(VisualElement element);
        void UpdateLayout();
    }

    public class FormsViewGroup : ViewGroup
    {
        public FormsViewGroup(Context context) : base(context) { }
        public FormsViewGroup(Context context, global::Android.Util.IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class VisualElementRenderer<TElement> : FormsViewGroup, IVisualElementRenderer, IEffectControlProvider where TElement : VisualElement
    {
        protected VisualElementRenderer(Context context) : base(context) { }

        public TElement Element { get; private set; }
        VisualElement IVisualElementRenderer.Element => Element;
        public AView View => this;
        public event EventHandler<ElementChangedEventArgs<TElement>> ElementChanged;
        EventHandler<VisualElementChangedEventArgs> visualElementChanged;
        event EventHandler<VisualElementChangedEventArgs> IVisualElementRenderer.ElementChanged { add => visualElementChanged += value; remove => visualElementChanged -= value; }

        void IVisualElementRenderer.SetElement(VisualElement element)
        {
            if (!(element is TElement e)) throw new ArgumentException("Element is not of type " + typeof(TElement), nameof(element));
            SetElement(e);
        }

        /// <summary>Takes the element: OnElementChanged runs, then its property changes reach OnElementPropertyChanged and its effects attach here.</summary>
        public void SetElement(TElement element)
        {
            var old = Element;
            Element = element;
            if (old != null) { old.PropertyChanged -= OnElementPropertyChanged; Platform.Unregister(old, this); }
            if (element != null) { element.PropertyChanged += OnElementPropertyChanged; Platform.SetRenderer(element, this); }
            OnElementChanged(new ElementChangedEventArgs<TElement>(old, element));
            if (element != null) element.EffectControlProvider = this;
            visualElementChanged?.Invoke(this, new VisualElementChangedEventArgs(old, element));
        }

        protected virtual void OnElementChanged(ElementChangedEventArgs<TElement> e) => ElementChanged?.Invoke(this, e);
        protected virtual void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e) { }

        void IEffectControlProvider.RegisterEffect(Effect effect)
        {
            if (effect is PlatformEffect pe) { pe.SetContainer(this); pe.SetControl(ControlView); }
        }
        internal virtual AView ControlView => null;

        /// <summary>
        /// Ignores both constraints and returns the last measured size (0 by 0 until something sets
        /// it), where Xamarin.Forms measures the native view against the constraints.
        /// </summary>
        public virtual SizeRequest GetDesiredSize(int widthConstraint, int heightConstraint) => new SizeRequest(new Size(MeasuredWidth, MeasuredHeight));
        /// <summary>
        /// Does nothing in this stub, unlike Xamarin.Forms, where it updates the layout of the
        /// renderer's native view.
        /// </summary>
        public void UpdateLayout() { }

        /// <summary>As the platform does when the element's page goes: the element's effects detach and it has no renderer.</summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null) { Element.PropertyChanged -= OnElementPropertyChanged; Platform.Unregister(Element, this); Element = null; }
            base.Dispose(disposing);
        }
    }

    public abstract class ViewRenderer<TView, TNativeView> : VisualElementRenderer<TView> where TView : Xamarin.Forms.View where TNativeView : AView
    {
        protected ViewRenderer(Context context) : base(context) { }
        public TNativeView Control { get; private set; }
        internal override AView ControlView => Control;
        /// <summary>The native view this renderer shows: it becomes the renderer's only child and takes the element's enabled state.</summary>
        protected void SetNativeControl(TNativeView control)
        {
            if (Control != null) RemoveView(Control);
            Control = control;
            if (control == null) return;
            if (control.Parent != null) control.Parent.RemoveView(control);
            AddView(control);
            if (Element != null) control.Enabled = Element.IsEnabled;
        }
        protected virtual TNativeView CreateNativeControl() => default(TNativeView);
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == VisualElement.IsEnabledProperty.PropertyName && Control != null && Element != null) Control.Enabled = Element.IsEnabled;
            base.OnElementPropertyChanged(sender, e);
        }
    }

    public class FormsEditText : global::Android.Widget.EditText
    {
        public FormsEditText(Context context) : base(context) { }
    }

    /// <summary>Shows an Entry in an edit text; what is typed goes to Entry.Text, and the Entry's text to the field.</summary>
    public abstract class EntryRendererBase<TControl> : ViewRenderer<Entry, TControl> where TControl : AView
    {
        protected EntryRendererBase(Context context) : base(context) { }
        protected abstract global::Android.Widget.EditText EditText { get; }
        /// <summary>
        /// Follows only Text, Placeholder and IsEnabled, where the Xamarin.Forms Entry renderer
        /// also applies keyboard, colors, font, alignment and max length.
        /// </summary>
        protected override void OnElementChanged(ElementChangedEventArgs<Entry> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) { SetNativeControl(CreateNativeControl()); EditText.AfterTextChanged += (s, a) => { if (Element != null && Element.Text != EditText.Text) ((IElementController)Element).SetValueFromRenderer(Entry.TextProperty, EditText.Text); }; }
            UpdateText(); EditText.Hint = Element.Placeholder;
        }
        void UpdateText() { if (EditText.Text != (Element.Text ?? "")) EditText.Text = Element.Text; }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Entry.TextProperty.PropertyName) UpdateText();
            else if (e.PropertyName == Entry.PlaceholderProperty.PropertyName) EditText.Hint = Element.Placeholder;
            base.OnElementPropertyChanged(sender, e);
        }
    }
    public class EntryRenderer : EntryRendererBase<FormsEditText>
    {
        public EntryRenderer(Context context) : base(context) { }
        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
        protected override global::Android.Widget.EditText EditText => Control;
    }

    public abstract class EditorRendererBase<TControl> : ViewRenderer<Editor, TControl> where TControl : AView
    {
        protected EditorRendererBase(Context context) : base(context) { }
        protected abstract global::Android.Widget.EditText EditText { get; }
        protected override void OnElementChanged(ElementChangedEventArgs<Editor> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) { SetNativeControl(CreateNativeControl()); EditText.AfterTextChanged += (s, a) => { if (Element != null && Element.Text != EditText.Text) ((IElementController)Element).SetValueFromRenderer(Editor.TextProperty, EditText.Text); }; }
            if (EditText.Text != (Element.Text ?? "")) EditText.Text = Element.Text;
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Editor.TextProperty.PropertyName && EditText.Text != (Element.Text ?? "")) EditText.Text = Element.Text;
            base.OnElementPropertyChanged(sender, e);
        }
    }
    public class EditorRenderer : EditorRendererBase<FormsEditText>
    {
        public EditorRenderer(Context context) : base(context) { }
        protected override FormsEditText CreateNativeControl() => new FormsEditText(Context);
        protected override global::Android.Widget.EditText EditText => Control;
    }

    /// <summary>Shows a Button; a tap on the native button sends the Button's Clicked and Command.</summary>
    public class ButtonRenderer : ViewRenderer<Button, global::Android.Widget.Button>
    {
        public ButtonRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.Button CreateNativeControl() => new global::Android.Widget.Button(Context);
        protected override void OnElementChanged(ElementChangedEventArgs<Button> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            // A tap sends only Clicked and Command here, where Xamarin.Forms also sends Pressed
            // and Released from the button's touches.
            if (Control == null) { SetNativeControl(CreateNativeControl()); Control.Click += (s, a) => ((IButtonController)Element)?.SendClicked(); }
            Control.Text = Element.Text;
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Button.TextProperty.PropertyName) Control.Text = Element.Text;
            base.OnElementPropertyChanged(sender, e);
        }
    }

    public class LabelRenderer : ViewRenderer<Label, global::Android.Widget.TextView>
    {
        public LabelRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.TextView CreateNativeControl() => new global::Android.Widget.TextView(Context);
        protected override void OnElementChanged(ElementChangedEventArgs<Label> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement == null) return;
            if (Control == null) SetNativeControl(CreateNativeControl());
            Control.Text = Element.Text;
        }
        protected override void OnElementPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            if (e.PropertyName == Label.TextProperty.PropertyName) Control.Text = Element.Text;
            base.OnElementPropertyChanged(sender, e);
        }
    }

    /// <summary>Shows a ListView in a native list whose rows are its cells, each made by the cell renderer registered for it.</summary>
    public class ListViewRenderer : ViewRenderer<ListView, global::Android.Widget.ListView>
    {
        public ListViewRenderer(Context context) : base(context) { }
        protected override global::Android.Widget.ListView CreateNativeControl() => new global::Android.Widget.ListView(Context);
        protected override void OnElementChanged(ElementChangedEventArgs<ListView> e)
        {
            base.OnElementChanged(e);
            if (e.NewElement != null && Control == null) { SetNativeControl(CreateNativeControl()); Control.ItemClick += OnItemClick; }
            // Each new element gets a fresh adapter that shows only the templated cells, with no
            // header, footer, group headers or separators, unlike the Xamarin.Forms list renderer.
            if (e.NewElement != null) Control.Adapter = new CellAdapter(Context, e.NewElement);
        }

        /// <summary>A tap on a row tells the list, as Forms' list adapter does: the row's item is selected (ItemSelected), then ItemTapped.</summary>
        void OnItemClick(object sender, global::Android.Widget.AdapterView.ItemClickEventArgs e)
            => Element?.NotifyRowTapped(e.Position, ((ITemplatedItemsView<Cell>)Element).TemplatedItems[e.Position]);

        sealed class CellAdapter : global::Android.Widget.BaseAdapter
        {
            readonly Context context;
            readonly ITemplatedItemsList<Cell> cells;
            public CellAdapter(Context context, ListView list)
            {
                this.context = context;
                cells = ((ITemplatedItemsView<Cell>)list).TemplatedItems;
                cells.CollectionChanged += (s, e) => NotifyDataSetChanged();
            }
            public override int Count => cells.Count;
            public override Java.Lang.Object GetItem(int position) => null;
            public override long GetItemId(int position) => position;
            public override AView GetView(int position, AView convertView, ViewGroup parent)
            {
                var cell = cells[position];
                var renderer = Registrar.Registered.GetHandlerForObject<CellRenderer>(cell);
                return renderer != null ? renderer.GetCell(cell, convertView, parent, context) : new FormsViewGroup(context);
            }
        }
    }

    /// <summary>
    /// A plain frame that does not scroll, makes no renderer for the ScrollView's content and
    /// ignores its property changes, where Xamarin.Forms' ScrollViewRenderer is a native scroll
    /// view that renders the content.
    /// </summary>
    public class ScrollViewRenderer : global::Android.Widget.FrameLayout, IVisualElementRenderer, IEffectControlProvider
    {
        public ScrollViewRenderer(Context context) : base(context) { }
        public VisualElement Element { get; private set; }
        public AView View => this;
        public event EventHandler<VisualElementChangedEventArgs> ElementChanged;
        public void SetElement(VisualElement element)
        {
            var old = Element; Element = element;
            if (element != null) { Platform.SetRenderer(element, this); element.EffectControlProvider = this; }
            ElementChanged?.Invoke(this, new VisualElementChangedEventArgs(old, element));
        }
        protected override void Dispose(bool disposing)
        {
            if (disposing && Element != null) { Platform.Unregister(Element, this); Element = null; }
            base.Dispose(disposing);
        }
        void IEffectControlProvider.RegisterEffect(Effect effect) { if (effect is PlatformEffect pe) { pe.SetContainer(this); pe.SetControl(this); } }
        public SizeRequest GetDesiredSize(int widthConstraint, int heightConstraint) => new SizeRequest(new Size(MeasuredWidth, MeasuredHeight));
        /// <summary>
        /// Does nothing here, unlike Xamarin.Forms, which lays out the scroll view and its content.
        /// </summary>
        public void UpdateLayout() { }
    }

    public class CellRenderer : IRegisterable
    {
        public CellRenderer() { }
        /// <summary>The row view of the cell (convertView: a row this renderer made before, to reuse).</summary>
        public AView GetCell(Cell item, AView convertView, ViewGroup parent, Context context) => GetCellCore(item, convertView, parent, context);
        protected virtual AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context) => new AView(context);
    }
    public class ViewCellRenderer : CellRenderer
    {
        public ViewCellRenderer() { }
        protected override AView GetCellCore(Cell item, AView convertView, ViewGroup parent, Context context)
        {
            var view = ((ViewCell)item).View;
            // Makes a new renderer and view on every call and ignores convertView, where
            // Xamarin.Forms reuses a row it made before for the new cell.
            var renderer = view == null ? null : Platform.CreateRendererWithContext(view, context);
            return renderer?.View ?? new FormsViewGroup(context);
        }
    }

    public abstract class PlatformEffect : PlatformEffect<ViewGroup, AView>
    {
        protected PlatformEffect() { }
    }

    /// <summary>Which renderer shows which element, and renderer creation through the Forms registrar.</summary>
    public static class Platform
    {
        static readonly System.Runtime.CompilerServices.ConditionalWeakTable<VisualElement, IVisualElementRenderer> renderers = new System.Runtime.CompilerServices.ConditionalWeakTable<VisualElement, IVisualElementRenderer>();
        public static IVisualElementRenderer GetRenderer(VisualElement bindable) => bindable != null && renderers.TryGetValue(bindable, out var r) ? r : null;
        public static void SetRenderer(VisualElement bindable, IVisualElementRenderer value)
        {
            renderers.Remove(bindable);
            if (value != null) renderers.Add(bindable, value);
        }
        internal static void Unregister(VisualElement element, IVisualElementRenderer renderer)
        {
            if (element.EffectControlProvider == renderer) element.EffectControlProvider = null;
            if (GetRenderer(element) == renderer) SetRenderer(element, null);
        }
        /// <summary>The registered renderer for the element's type (or its nearest base type), set to the element; null when none is registered.</summary>
        public static IVisualElementRenderer CreateRendererWithContext(VisualElement element, Context context)
        {
            // Gives null when no renderer is registered for the type, where Xamarin.Forms falls
            // back to a default renderer.
            var renderer = Registrar.Registered.GetHandlerForObject<IVisualElementRenderer>(element, context);
            renderer?.SetElement(element);
            return renderer;
        }
    }

    public static class ColorExtensions
    {
        static byte Channel(double v) => (byte)Math.Round(255 * Math.Max(0, Math.Min(1, v)));
        /// <summary>
        /// Clamps each channel to 0..1 and rounds, so 0.5 gives 128, and maps Color.Default to
        /// black, where Xamarin.Forms casts 255 times the channel without rounding, so 0.5 gives
        /// 127.
        /// </summary>
        public static AColor ToAndroid(this Color self) => self.IsDefault ? AColor.Black : new AColor(Channel(self.R), Channel(self.G), Channel(self.B), Channel(self.A));
    }

    public static class FontExtensions
    {
        public static global::Android.Graphics.Typeface ToTypeface(this Font self)
        {
            var style = (self.FontAttributes & FontAttributes.Bold) != 0 ? global::Android.Graphics.TypefaceStyle.Bold : global::Android.Graphics.TypefaceStyle.Normal;
            if ((self.FontAttributes & FontAttributes.Italic) != 0) style |= global::Android.Graphics.TypefaceStyle.Italic;
            return self.FontFamily == null && style == global::Android.Graphics.TypefaceStyle.Normal ? global::Android.Graphics.Typeface.Default
                 : self.FontFamily == null && style == global::Android.Graphics.TypefaceStyle.Bold ? global::Android.Graphics.Typeface.DefaultBold
                 : global::Android.Graphics.Typeface.Create(self.FontFamily, style);
        }
    }

    public static class KeyboardExtensions
    {
        public static InputTypes ToInputType(this Keyboard self)
        {
            if (self == Keyboard.Numeric) return InputTypes.ClassNumber | InputTypes.NumberFlagDecimal | InputTypes.NumberFlagSigned;
            if (self == Keyboard.Telephone) return InputTypes.ClassPhone;
            if (self == Keyboard.Email) return InputTypes.ClassText | InputTypes.TextVariationEmailAddress;
            if (self == Keyboard.Url) return InputTypes.ClassText | InputTypes.TextVariationUri;
            if (self == Keyboard.Chat) return InputTypes.ClassText | InputTypes.TextFlagCapSentences | InputTypes.TextFlagNoSuggestions;
            if (self == Keyboard.Text) return InputTypes.ClassText | InputTypes.TextFlagCapSentences;
            return InputTypes.ClassText | InputTypes.TextFlagNoSuggestions;
        }
    }
}
