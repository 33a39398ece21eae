// Stands in for Android.Views (+ Animations, InputMethods) of Mono.Android: a view tree that keeps what is set, nothing is drawn; LayoutInflater builds res/layout files.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Xml.Linq;
using Android.Content;
using Android.Content.Res;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.OS;
using Android.Util;
using Android.Views.Animations;

namespace Android.Views
{
    public enum ViewStates { Visible = 0, Invisible = 4, Gone = 8 }
    public enum DescendantFocusability { BeforeDescendants = 131072, AfterDescendants = 262144, BlockDescendants = 393216 }
    public enum FocusSearchDirection { Down = 130 }
    public enum KeyEventActions { Down = 0, Up = 1 }
    public enum Keycode { Back = 4, Enter = 66 }
    public enum MeasureSpecMode { Unspecified = 0, Exactly = 1073741824, AtMost = -2147483648 }
    [Flags] public enum MotionEventActions { Down = 0, Up = 1, Move = 2, Cancel = 3 }
    [Flags] public enum SoftInput { AdjustResize = 16, AdjustPan = 32 }
    public enum TextAlignment { Inherit = 0, Gravity = 1, TextStart = 2, TextEnd = 3, Center = 4 }

    public class View : Java.Lang.Object
    {
        public View(Context context) { Context = context; }
        public View(Context context, IAttributeSet attrs) : this(context) { }
        public View(Context context, IAttributeSet attrs, int defStyleAttr) : this(context) { }

        public Context Context { get; }
        public Resources Resources => Context?.Resources ?? Resources.System;
        public ViewGroup Parent { get; internal set; }
        public virtual int Id { get; set; } = -1;
        static int nextGeneratedId = 1;
        /// <summary>An id no other call gave, below the range aapt gives resources (0x00FFFFFF and under).</summary>
        public static int GenerateViewId() => System.Threading.Interlocked.Increment(ref nextGeneratedId) - 1;
        public virtual ViewStates Visibility { get; set; }
        public virtual bool Enabled { get; set; } = true;
        public virtual bool Selected { get; set; }
        public virtual bool LongClickable { get; set; }
        static View focused;   // the focused view of the window (there is one window here)
        public virtual bool IsFocused => focused == this;
        public virtual bool HasFocus { get { for (var v = focused; v != null; v = v.Parent) if (v == this) return true; return false; } }
        public virtual bool FocusableInTouchMode { get; set; }
        public virtual float Alpha { get; set; } = 1f;
        public virtual float Rotation { get; set; }
        public virtual float ScaleX { get; set; } = 1f;
        public virtual float ScaleY { get; set; } = 1f;
        public virtual float TranslationY { get; set; }
        public virtual TextAlignment TextAlignment { get; set; }
        public virtual Android.Views.Animations.Animation Animation { get; set; }
        public virtual Drawable Background { get; set; }
        ViewGroup.LayoutParams layoutParams;
        public virtual ViewGroup.LayoutParams LayoutParameters
        {
            get => layoutParams ?? (layoutParams = new ViewGroup.LayoutParams(ViewGroup.LayoutParams.WrapContent, ViewGroup.LayoutParams.WrapContent));
            set => layoutParams = value;
        }
        public virtual int PaddingLeft { get; private set; }
        public virtual int PaddingTop { get; private set; }
        public virtual int PaddingRight { get; private set; }
        public virtual int PaddingBottom { get; private set; }
        public virtual void SetPadding(int left, int top, int right, int bottom) { PaddingLeft = left; PaddingTop = top; PaddingRight = right; PaddingBottom = bottom; }

        // Nothing is laid out on screen here unless a driver plays the screen (Layout, Draw, touches through OnTouchEvent).
        public int Width { get; private set; }
        public int Height { get; private set; }
        /// <summary>
        /// Only records the size; no position is kept and no OnLayout or size-change callback runs,
        /// unlike Android.
        /// </summary>
        public void Layout(int l, int t, int r, int b) { Width = r - l; Height = b - t; }
        public void Draw(Canvas canvas) => OnDraw(canvas);
        public int MeasuredWidth { get; private set; }
        public int MeasuredHeight { get; private set; }
        /// <summary>
        /// Only the translation, since no position is kept; Android adds the view's top.
        /// </summary>
        public virtual float GetY() => TranslationY;
        protected virtual void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
            => SetMeasuredDimension(widthMeasureSpec & 0x3FFFFFFF, heightMeasureSpec & 0x3FFFFFFF);
        protected void SetMeasuredDimension(int measuredWidth, int measuredHeight) { MeasuredWidth = measuredWidth; MeasuredHeight = measuredHeight; }

        public virtual void Invalidate() { }
        public virtual void PostInvalidateDelayed(long delayMilliseconds) { }
        public virtual void RequestLayout() { }
        protected virtual void OnDraw(Canvas canvas) { }

        public virtual void SetBackground(Drawable background) { Background = background; }
        public virtual void SetBackgroundColor(Color color) { Background = new ColorDrawable(color); }
        public virtual void SetBackgroundResource(int resid) { Background = new Drawable { ResourceId = resid }; }
        public virtual ViewTreeObserver ViewTreeObserver { get; } = new ViewTreeObserver();
        /// <summary>
        /// Always null here; Android gives the window's token once the view is attached.
        /// </summary>
        public virtual IBinder WindowToken => null;

        public event EventHandler Click;
        /// <summary>A tap: the click listeners run; false when there is none.</summary>
        public virtual bool PerformClick() { Click?.Invoke(this, EventArgs.Empty); return Click != null; }
        public event EventHandler<FocusChangeEventArgs> FocusChange;
        public event EventHandler<TouchEventArgs> Touch;
        IOnTouchListener touchListener;
        /// <summary>
        /// Only stores the listener: nothing here calls it or raises Touch, where Android hands
        /// each touch to OnTouch before OnTouchEvent.
        /// </summary>
        public virtual void SetOnTouchListener(IOnTouchListener l) { touchListener = l; }

        /// <summary>Gives this view the window's focus if it can take it (visible, enabled, focusable in touch mode): the view that had
        /// it loses it first, then this one gains it (FocusChange on each).</summary>
        public bool RequestFocus()
        {
            // Ancestors are not checked, so a hidden parent or one with BlockDescendants does not
            // stop it, unlike Android.
            if (Visibility != ViewStates.Visible || !Enabled || !FocusableInTouchMode) return false;
            if (focused == this) return true;
            var old = focused;
            focused = this;
            old?.OnFocusChanged(false, 0, null);
            OnFocusChanged(true, FocusSearchDirection.Down, null);
            return true;
        }
        /// <summary>The focus leaves this view (or the descendant that has it); no other view takes it here.</summary>
        public virtual void ClearFocus()
        {
            if (!HasFocus) return;
            var v = focused;
            focused = null;
            v.OnFocusChanged(false, 0, null);
        }
        protected virtual void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect) => FocusChange?.Invoke(this, new FocusChangeEventArgs(gainFocus));
        public virtual bool OnTouchEvent(MotionEvent e) => false;
        public virtual bool OnKeyPreIme(Keycode keyCode, KeyEvent e) => false;

        public T FindViewById<T>(int id) where T : View => (T)FindViewById(id);
        public View FindViewById(int id) => FindViewTraversal(id);
        internal virtual View FindViewTraversal(int id) => Id == id ? this : null;


        public interface IOnTouchListener : Java.Lang.IJavaObject { bool OnTouch(View v, MotionEvent e); }

        public class FocusChangeEventArgs : EventArgs { public FocusChangeEventArgs(bool hasFocus) { HasFocus = hasFocus; } public bool HasFocus { get; } }
        public class TouchEventArgs : EventArgs
        {
            public TouchEventArgs(bool handled, MotionEvent e) { Handled = handled; Event = e; }
            public bool Handled { get; set; }
            public MotionEvent Event { get; }
        }

        public static class MeasureSpec
        {
            public static int MakeMeasureSpec(int size, MeasureSpecMode mode) => (size & 0x3FFFFFFF) | (int)mode;
        }
    }

    public class ViewGroup : View
    {
        readonly List<View> children = new List<View>();
        public ViewGroup(Context context) : base(context) { }
        public ViewGroup(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public ViewGroup(Context context, IAttributeSet attrs, int defStyleAttr) : base(context, attrs) { }

        public int ChildCount => children.Count;
        public virtual DescendantFocusability DescendantFocusability { get; set; } = DescendantFocusability.BeforeDescendants;
        public virtual View GetChildAt(int index) => index >= 0 && index < children.Count ? children[index] : null;
        public virtual void AddView(View child) => AddView(child, -1);
        public virtual void AddView(View child, int index)
        {
            if (child == null) throw new ArgumentNullException(nameof(child));
            // Throws InvalidOperationException here, where Xamarin.Android raises
            // Java.Lang.IllegalStateException.
            if (child.Parent != null) throw new InvalidOperationException("The specified child already has a parent.");
            if (index < 0 || index > children.Count) children.Add(child); else children.Insert(index, child);
            child.Parent = this;
        }
        public virtual void RemoveView(View view) { if (children.Remove(view)) view.Parent = null; }
        public virtual void RemoveAllViews() { foreach (var c in children) c.Parent = null; children.Clear(); }
        public virtual void RemoveAllViewsInLayout() => RemoveAllViews();
        public virtual bool OnInterceptTouchEvent(MotionEvent ev) => false;
        internal override View FindViewTraversal(int id)
        {
            if (Id == id) return this;
            foreach (var c in children) { var v = c.FindViewTraversal(id); if (v != null) return v; }
            return null;
        }

        public class LayoutParams : Java.Lang.Object
        {
            public const int MatchParent = -1, FillParent = -1, WrapContent = -2;
            public LayoutParams(int width, int height) { Width = width; Height = height; }
            public int Width { get; set; }
            public int Height { get; set; }
        }
    }

    public class ViewTreeObserver : Java.Lang.Object
    {
        /// <summary>
        /// Nothing here raises it, so its handlers never run; Android raises it after a layout
        /// pass.
        /// </summary>
        public event EventHandler GlobalLayout;
    }

    public class MotionEvent : Java.Lang.Object
    {
        // made only by a driver that touches the screen
        float x, y;
        MotionEvent() { }
        public static MotionEvent Obtain(long downTime, long eventTime, MotionEventActions action, float x, float y, int metaState)
            => new MotionEvent { Action = action, x = x, y = y };
        public MotionEventActions Action { get; private set; }
        public float GetX() => x;
        public float GetY() => y;
    }

    public class KeyEvent : Java.Lang.Object
    {
        KeyEvent() { }
        public KeyEventActions Action { get; }
    }

    /// <summary>Gestures from the touches it is given: a down, scrolls while moving (distance from the last point), a tap when lifted without moving.</summary>
    public class GestureDetector : Java.Lang.Object
    {
        readonly IOnGestureListener listener;
        MotionEvent down, last;
        public GestureDetector(Context context, IOnGestureListener listener) { this.listener = listener; }
        public virtual bool IsLongpressEnabled { get; set; } = true;
        /// <summary>
        /// Never calls OnFling, OnLongPress or OnShowPress, and any Move cancels the tap, where
        /// Android lets a tap move within the touch slop and reports long presses while
        /// IsLongpressEnabled.
        /// </summary>
        public virtual bool OnTouchEvent(MotionEvent ev)
        {
            var (first, previous) = (down, last);
            if (ev.Action == MotionEventActions.Down) { down = last = ev; return listener.OnDown(ev); }
            if (first == null) return false;
            if (ev.Action == MotionEventActions.Move) { last = ev; return listener.OnScroll(first, ev, previous.GetX() - ev.GetX(), previous.GetY() - ev.GetY()); }
            down = last = null;
            return ev.Action == MotionEventActions.Up && previous == first && listener.OnSingleTapUp(ev);
        }

        public interface IOnGestureListener : Java.Lang.IJavaObject
        {
            bool OnDown(MotionEvent e);
            bool OnFling(MotionEvent e1, MotionEvent e2, float velocityX, float velocityY);
            void OnLongPress(MotionEvent e);
            bool OnScroll(MotionEvent e1, MotionEvent e2, float distanceX, float distanceY);
            void OnShowPress(MotionEvent e);
            bool OnSingleTapUp(MotionEvent e);
        }
    }

    /// <summary>
    /// Never detects a pinch: OnTouchEvent gives false, ScaleFactor stays 1 and the listener is
    /// never called, unlike Android.
    /// </summary>
    public class ScaleGestureDetector : Java.Lang.Object
    {
        public ScaleGestureDetector(Context context, IOnScaleGestureListener listener) { }
        public virtual float ScaleFactor => 1f;
        public virtual bool OnTouchEvent(MotionEvent e) => false;

        public interface IOnScaleGestureListener : Java.Lang.IJavaObject
        {
            bool OnScale(ScaleGestureDetector detector);
            bool OnScaleBegin(ScaleGestureDetector detector);
            void OnScaleEnd(ScaleGestureDetector detector);
        }
        public class SimpleOnScaleGestureListener : Java.Lang.Object, IOnScaleGestureListener
        {
            public virtual bool OnScale(ScaleGestureDetector detector) => false;
            public virtual bool OnScaleBegin(ScaleGestureDetector detector) => true;
            public virtual void OnScaleEnd(ScaleGestureDetector detector) { }
        }
    }

    /// <summary>Builds the views of a res/layout file: each element becomes its view class (by name) with its android:id; nothing else is read.</summary>
    public class LayoutInflater : Java.Lang.Object
    {
        static readonly XNamespace android = "http://schemas.android.com/apk/res/android";
        readonly Context context;
        LayoutInflater(Context context) { this.context = context; }
        public static LayoutInflater From(Context context) => new LayoutInflater(context);
        public static LayoutInflater FromContext(Context context) => new LayoutInflater(context);

        public virtual View Inflate(int resource, ViewGroup root) => Inflate(resource, root, root != null);
        public virtual View Inflate(int resource, ViewGroup root, bool attachToRoot)
        {
            if (resource == Android.Resource.Layout.SimpleListItem1)   // the framework's one-line row: a TextView, android:id/text1
                return Attached(new Android.Widget.TextView(context) { Id = Android.Resource.Id.Text1 }, root, attachToRoot);
            var name = ResourceTable.NameOf(resource) ?? throw new Resources.NotFoundException("layout #0x" + resource.ToString("X"));
            var file = ResourceTable.ResFile("layout", name) ?? throw new InflateException("res/layout/" + name + ".xml not found (under " + Android.Host.DeviceState.ProjectFolder + ")");
            var xml = XElement.Load(file);
            if (xml.Name.LocalName == "merge")
            {
                if (root == null || !attachToRoot) throw new InflateException("<merge /> can be used only with a valid ViewGroup root and attachToRoot=true");
                foreach (var c in xml.Elements()) AddChild(root, c);
                return root;
            }
            return Attached(Build(xml), root, attachToRoot);
        }

        static View Attached(View view, ViewGroup root, bool attachToRoot)
        {
            if (root == null || !attachToRoot) return view;
            root.AddView(view);
            return root;
        }

        void AddChild(ViewGroup parent, XElement e)
        {
            if (e.Name.LocalName == "include")
            {
                var layout = ((string)e.Attribute("layout") ?? "").Replace("@layout/", "");
                var id = ResourceTable.Lookup("layout", layout);
                var v = Inflate(id, parent, false);
                var idAttr = (string)e.Attribute(android + "id");
                if (idAttr != null) v.Id = IdOf(idAttr);
                parent.AddView(v);
                return;
            }
            // The tag is dropped, where Android gives its parent view the focus.
            if (e.Name.LocalName == "requestFocus") return;
            parent.AddView(Build(e));
        }

        View Build(XElement e)
        {
            var attrs = new AttributeSet(e);
            var view = Create(e.Name.LocalName, attrs, e.HasElements);
            var id = (string)e.Attribute(android + "id");
            if (id != null) view.Id = IdOf(id);
            // Layout params are always the base ViewGroup.LayoutParams with width and height,
            // where Android makes the parent's own kind, with margins, weight or gravity.
            view.LayoutParameters = new ViewGroup.LayoutParams(Dimension((string)e.Attribute(android + "layout_width")), Dimension((string)e.Attribute(android + "layout_height")));
            if (view is ViewGroup g) foreach (var c in e.Elements()) AddChild(g, c);
            else if (e.HasElements) throw new InflateException($"<{e.Name.LocalName}> ({view.GetType().Name}) is not a ViewGroup but has children");
            return view;
        }

        static int IdOf(string value)
        {
            var name = value.Substring(value.IndexOf('/') + 1);
            if (value.StartsWith("@android:id/"))
                return name == "text1" ? Android.Resource.Id.Text1 : name == "content" ? Android.Resource.Id.Content : name.GetHashCode() | 0x01000000;
            return ResourceTable.Lookup("Id", name);
        }

        int Dimension(string v)
        {
            if (v == null || v == "wrap_content") return ViewGroup.LayoutParams.WrapContent;
            if (v == "match_parent" || v == "fill_parent") return ViewGroup.LayoutParams.MatchParent;
            var m = System.Text.RegularExpressions.Regex.Match(v, @"^([0-9.]+)(dp|dip|sp|px)$");
            // Values it cannot parse, such as @dimen references, become wrap_content here, where
            // Android resolves them and fails on an invalid one.
            if (!m.Success) return ViewGroup.LayoutParams.WrapContent;
            var n = float.Parse(m.Groups[1].Value, System.Globalization.CultureInfo.InvariantCulture);
            var dm = (context?.Resources ?? Resources.System).DisplayMetrics;
            // Truncates: 5dp at density 2.75 is 13.75, giving 13 here and 14 in Android, which
            // rounds and gives at least one pixel to a nonzero size.
            return (int)(m.Groups[2].Value == "px" ? n : n * (m.Groups[2].Value == "sp" ? dm.ScaledDensity : dm.Density));
        }

        static readonly string[] prefixes = { "Android.Widget.", "Android.Views.", "Android.Webkit." };
        View Create(string element, IAttributeSet attrs, bool hasChildren)
        {
            var type = FindViewType(element);
            if (type == null) throw new InflateException("Binary XML: Error inflating class " + element);
            var ctor2 = type.GetConstructor(new[] { typeof(Context), typeof(IAttributeSet) });
            if (ctor2 != null) return (View)Invoke(ctor2, new object[] { context, attrs });
            var ctor1 = type.GetConstructor(new[] { typeof(Context) }) ?? throw new InflateException(type + " has no (Context) or (Context, IAttributeSet) constructor");
            return (View)Invoke(ctor1, new object[] { context });
        }

        static object Invoke(System.Reflection.ConstructorInfo c, object[] args)
        {
            try { return c.Invoke(args); }
            catch (System.Reflection.TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); throw; }
        }

        static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
        /// <summary>Framework views by their short name ("LinearLayout", "View"), AndroidX/Material ones by their
        /// class name, the app's own by full name (any letter case, as Xamarin lowercases the namespace).</summary>
        static Type FindViewType(string element)
        {
            lock (typeCache)
            {
                if (typeCache.TryGetValue(element, out var t)) return t;
                var simple = element.Substring(element.LastIndexOf('.') + 1);
                var own = typeof(View).Assembly;
                if (!element.Contains('.')) t = prefixes.Select(p => own.GetType(p + element)).FirstOrDefault(x => x != null);
                if (t == null)
                {
                    var candidates = AppDomain.CurrentDomain.GetAssemblies().Where(a => !a.IsDynamic)
                        .SelectMany(a => { try { return a.GetTypes(); } catch (System.Reflection.ReflectionTypeLoadException ex) { return ex.Types.Where(x => x != null).ToArray(); } })
                        .Where(x => typeof(View).IsAssignableFrom(x) && !x.IsAbstract && x.Name == simple).ToList();
                    t = candidates.FirstOrDefault(x => string.Equals(x.FullName, element, StringComparison.OrdinalIgnoreCase))
                        ?? (candidates.Count == 1 ? candidates[0] : null)
                        ?? prefixes.Select(p => own.GetType(p + simple)).FirstOrDefault(x => x != null);
                }
                // AndroidX / Material containers no stand-in models (Toolbar, TabLayout, CardView, ...): a frame keeps their children
                if (t == null && element.Contains('.')) t = typeof(Android.Widget.FrameLayout);
                typeCache[element] = t;
                return t;
            }
        }

        class AttributeSet : Java.Lang.Object, IAttributeSet
        {
            readonly XElement e;
            public AttributeSet(XElement e) { this.e = e; }
            public int AttributeCount => e.Attributes().Count();
            public string GetAttributeValue(string ns, string name) => (string)e.Attribute(XName.Get(name, ns ?? ""));
        }
    }

    public class InflateException : Java.Lang.Exception { public InflateException(string message) : base(message) { } }
}

namespace Android.Views.Animations
{
    public class DecelerateInterpolator : Java.Lang.Object, Android.Animation.ITimeInterpolator { public float GetInterpolation(float input) => 1f - (1f - input) * (1f - input); }

    /// <summary>A view animation: there are no frames here, so it starts and ends at once.</summary>
    public class Animation : Java.Lang.Object
    {
        /// <summary>
        /// Nothing here raises it; Android raises it when a started animation ends.
        /// </summary>
        public event EventHandler<AnimationEndEventArgs> AnimationEnd;
        public int ResourceId { get; internal set; }
        public class AnimationEndEventArgs : EventArgs { public AnimationEndEventArgs(Animation a) { Animation = a; } public Animation Animation { get; } }
    }
    public class AnimationUtils : Java.Lang.Object
    {
        /// <summary>
        /// Keeps only the id and reads no animation resource, where Android builds the animation
        /// from the resource and throws for a missing one.
        /// </summary>
        public static Animation LoadAnimation(Context context, int id) => new Animation { ResourceId = id };
    }
}

namespace Android.Views.InputMethods
{
    public enum ImeAction { Unspecified = 0, None = 1, Go = 2, Search = 3, Send = 4, Next = 5, Done = 6 }
    /// <summary>There is no soft keyboard to show or hide.</summary>
    public class InputMethodManager : Java.Lang.Object
    {
        public bool HideSoftInputFromWindow(IBinder windowToken, int flags) => false;
    }
}
