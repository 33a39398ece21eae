// Stands in for Android.Widget of Mono.Android: widgets keep what is set and raise their events when their state changes; nothing is drawn.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Graphics;
using Android.Graphics.Drawables;
using Android.Text;
using Android.Util;
using Android.Views;
using Android.Views.InputMethods;
using Java.Lang;

namespace Android.Widget
{
    public enum ScrollState { Idle = 0, TouchScroll = 1, Fling = 2 }

    public class TextView : View
    {
        public TextView(Context context) : base(context) { }
        public TextView(Context context, IAttributeSet attrs) : base(context, attrs) { }

        string text = "";
        /// <summary>Setting the text raises TextChanged and AfterTextChanged, as typing does.</summary>
        public virtual string Text
        {
            get => text;
            set
            {
                var v = value ?? "";
                if (v == text) return;
                text = v;
                // Only AfterTextChanged is raised here, and not when the new text equals the old.
                // Android's setText also raises BeforeTextChanged and TextChanged to the watchers,
                // and it raises them for equal text too.
                AfterTextChanged?.Invoke(this, new AfterTextChangedEventArgs(new Editable(v)));
            }
        }
        public virtual string Hint { get; set; }
        /// <summary>
        /// The setter here stores the number as pixels, and the default is a fixed 42 whatever the
        /// display metrics. Android's TextSize setter takes scaled pixels (sp), while its getter
        /// gives pixels.
        /// </summary>
        public virtual float TextSize { get; set; } = 14f * 3;
        public virtual Color CurrentTextColor { get; private set; } = Color.Black;
        public virtual Color CurrentHintTextColor { get; private set; } = Color.Gray;
        public virtual Typeface Typeface { get; set; } = Typeface.Default;
        public virtual ImeAction ImeOptions { get; set; }
        public virtual InputTypes InputType { get; set; } = InputTypes.ClassText;
        public bool SingleLine { get; private set; }
        public bool AllCaps { get; private set; }
        public IInputFilter[] Filters { get; private set; } = new IInputFilter[0];
        public virtual int LineHeight => (int)System.Math.Ceiling(TextSize * 1.17f);
        /// <summary>
        /// This counts only newline-separated lines, with no wrapping and never fewer than 1.
        /// Android counts the laid-out lines, wrapped ones included, and gives 0 before layout.
        /// </summary>
        public virtual int LineCount => SingleLine ? 1 : System.Math.Max(1, text.Split('\n').Length);
        public virtual void SetTextSize(ComplexUnitType unit, float size) { TextSize = TypedValue.ApplyDimension(unit, size, Resources.DisplayMetrics); }
        public virtual void SetTextColor(Color color) { CurrentTextColor = color; }
        public virtual void SetHintTextColor(Color color) { CurrentHintTextColor = color; }
        public virtual void SetSingleLine(bool singleLine) { SingleLine = singleLine; }
        public virtual void SetAllCaps(bool allCaps) { AllCaps = allCaps; }
        public virtual void SetFilters(IInputFilter[] filters) { Filters = filters ?? new IInputFilter[0]; }

        public event EventHandler<AfterTextChangedEventArgs> AfterTextChanged;
        public event EventHandler<EditorActionEventArgs> EditorAction;
        /// <summary>The keyboard's action key (e.g. Done): the EditorAction listeners run; there is no keyboard to hide.</summary>
        public virtual void OnEditorAction(ImeAction actionCode) => EditorAction?.Invoke(this, new EditorActionEventArgs(true, actionCode, null));

        public class EditorActionEventArgs : EventArgs
        {
            public EditorActionEventArgs(bool handled, ImeAction actionId, KeyEvent e) { Handled = handled; ActionId = actionId; Event = e; }
            public bool Handled { get; set; }
            public ImeAction ActionId { get; }
            public KeyEvent Event { get; }
        }
    }

    public class EditText : TextView
    {
        public EditText(Context context) : base(context) { FocusableInTouchMode = true; }
        public EditText(Context context, IAttributeSet attrs) : base(context, attrs) { FocusableInTouchMode = true; }
        /// <summary>The text as typed, cut to the length filter if one is set.</summary>
        public override string Text
        {
            get => base.Text;
            set
            {
                // Only length filters are applied, and only in EditText. Android's
                // TextView.setText runs every filter that is set, in any TextView.
                var max = Filters.OfType<InputFilterLengthFilter>().Select(f => f.Max).DefaultIfEmpty(int.MaxValue).Min();
                base.Text = value != null && value.Length > max ? value.Substring(0, max) : value;
            }
        }
    }

    public class AutoCompleteTextView : EditText, Filter.IFilterListener
    {
        public AutoCompleteTextView(Context context) : base(context) { AfterTextChanged += RefreshAutoCompleteResults; }
        public AutoCompleteTextView(Context context, IAttributeSet attrs) : base(context, attrs) { AfterTextChanged += RefreshAutoCompleteResults; }
        bool blockCompletion, popupCanBeUpdated = true;
        int listSelection = -1;
        public IListAdapter Adapter { get; set; }
        public virtual int DropDownAnchor { get; set; } = -1;
        /// <summary>
        /// Any value is kept here, where Android's setThreshold turns zero or less into 1.
        /// </summary>
        public virtual int Threshold { get; set; } = 2;
        public event EventHandler<AdapterView.ItemClickEventArgs> ItemClick;
        public virtual bool EnoughToFilter() => Text.Length >= Threshold;
        /// <summary>A text change (not a completion's) filters when EnoughToFilter, else the drop-down goes.</summary>
        void RefreshAutoCompleteResults(object sender, AfterTextChangedEventArgs e)
        {
            if (blockCompletion) return;
            if (EnoughToFilter()) { popupCanBeUpdated = true; PerformFiltering(new Java.Lang.String(Text), 0); }
            else DismissDropDown();
        }
        /// <summary>Runs the adapter's filter on the text, then OnFilterComplete (here at once, not on a worker thread).</summary>
        public virtual void PerformFiltering(ICharSequence text, int keyCode) { if (Adapter is IFilterable f) f.Filter?.InvokeFilter(text, this); }
        public void PerformFiltering(string text, int keyCode) => PerformFiltering(new Java.Lang.String(text ?? ""), keyCode);
        /// <summary>The drop-down shows when the filter found rows, the text is enough to filter and the view has the focus; else it goes.</summary>
        public virtual void OnFilterComplete(int count)
        {
            if (count > 0 && EnoughToFilter()) { if (HasFocus && popupCanBeUpdated) ShowDropDown(); }
            else if (IsPopupShowing) { DismissDropDown(); popupCanBeUpdated = true; }
        }
        /// <summary>Whether the drop-down of the adapter's rows shows (nothing is drawn).</summary>
        public virtual bool IsPopupShowing { get; private set; }
        public virtual void ShowDropDown() { IsPopupShowing = true; }
        public virtual void DismissDropDown() { IsPopupShowing = false; listSelection = -1; popupCanBeUpdated = false; }
        /// <summary>The selected row of the drop-down shown (-1: none).</summary>
        public virtual int ListSelection { get => IsPopupShowing ? listSelection : -1; set { if (IsPopupShowing && value >= 0) listSelection = value; } }
        /// <summary>Completes to the selected row: the text becomes its item, the ItemClick listeners run with its position, the drop-down goes.</summary>
        public virtual void PerformCompletion()
        {
            if (IsPopupShowing)
            {
                int position = listSelection;
                var item = position < 0 ? null : Adapter.GetItem(position);
                if (item == null) return;
                blockCompletion = true;
                Text = item.ToString();
                blockCompletion = false;
                // This passes null for the list and the row view. Android passes the drop-down's
                // list view and the selected row.
                ItemClick?.Invoke(this, new AdapterView.ItemClickEventArgs(null, null, position, Adapter.GetItemId(position)));
            }
            DismissDropDown();
        }
        protected override void OnFocusChanged(bool gainFocus, FocusSearchDirection direction, Rect previouslyFocusedRect)
        {
            base.OnFocusChanged(gainFocus, direction, previouslyFocusedRect);
            if (!gainFocus) DismissDropDown();
        }
    }

    public class Button : TextView
    {
        public Button(Context context) : base(context) { }
        public Button(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public abstract class CompoundButton : Button
    {
        protected CompoundButton(Context context) : base(context) { }
        protected CompoundButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
        bool isChecked;
        public virtual bool Checked
        {
            get => isChecked;
            set { if (isChecked == value) return; isChecked = value; CheckedChange?.Invoke(this, new CheckedChangeEventArgs(this, value)); }
        }
        public event EventHandler<CheckedChangeEventArgs> CheckedChange;
        public virtual void Toggle() { Checked = !Checked; }
        /// <summary>A tap toggles the button, then the click listeners run.</summary>
        public override bool PerformClick() { Toggle(); return base.PerformClick(); }
        public class CheckedChangeEventArgs : EventArgs
        {
            public CheckedChangeEventArgs(CompoundButton buttonView, bool isChecked) { ButtonView = buttonView; IsChecked = isChecked; }
            public CompoundButton ButtonView { get; }
            public bool IsChecked { get; }
        }
    }
    public class CheckBox : CompoundButton
    {
        public CheckBox(Context context) : base(context) { }
        public CheckBox(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class Switch : CompoundButton
    {
        public Switch(Context context) : base(context) { }
        public Switch(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class ImageView : View
    {
        public ImageView(Context context) : base(context) { }
        public ImageView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public Bitmap ImageBitmap { get; private set; }
        public int ImageResource { get; private set; }
        public virtual void SetImageBitmap(Bitmap bm) { ImageBitmap = bm; ImageResource = 0; }
        public virtual void SetImageResource(int resId) { ImageResource = resId; ImageBitmap = null; }
    }
    public class ImageButton : ImageView
    {
        public ImageButton(Context context) : base(context) { }
        public ImageButton(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class Space : View
    {
        public Space(Context context) : base(context) { }
        public Space(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class FrameLayout : ViewGroup
    {
        public FrameLayout(Context context) : base(context) { }
        public FrameLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class LinearLayout : ViewGroup
    {
        public LinearLayout(Context context) : base(context) { }
        public LinearLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class RelativeLayout : ViewGroup
    {
        public RelativeLayout(Context context) : base(context) { }
        public RelativeLayout(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }

    public class NumberPicker : LinearLayout
    {
        public NumberPicker(Context context) : base(context) { }
        public NumberPicker(Context context, IAttributeSet attrs) : base(context, attrs) { }
        int value, min, max;
        /// <summary>A new limit pulls the value inside it.</summary>
        public virtual int MinValue { get => min; set { min = value; if (this.value < min) this.value = min; } }
        public virtual int MaxValue { get => max; set { max = value; if (this.value > max) this.value = max; } }
        /// <summary>Setting the value from code raises nothing (as Android): one outside the limits is wrapped round
        /// the wheel, or clamped on a wheel of fewer than three values.</summary>
        public virtual int Value { get => value; set => this.value = Wrapped(value); }
        public event EventHandler<ValueChangeEventArgs> ValueChanged;
        bool Wraps => max - min + 1 >= 3;
        int Wrapped(int v) => !Wraps ? System.Math.Max(min, System.Math.Min(max, v))
            : v > max ? min + (v - max) % (max - min) - 1 : v < min ? max - (min - v) % (max - min) + 1 : v;
        /// <summary>The user turns the wheel by this many values (up +, down -): each value passed is set and raises ValueChanged.</summary>
        internal void Turn(int steps)
        {
            for (int i = 0; i < System.Math.Abs(steps); i++)
            {
                int old = value;
                value = Wrapped(value + System.Math.Sign(steps));
                if (value != old) ValueChanged?.Invoke(this, new ValueChangeEventArgs(this, old, value));
            }
        }
        public class ValueChangeEventArgs : EventArgs
        {
            public ValueChangeEventArgs(NumberPicker picker, int oldVal, int newVal) { Picker = picker; OldVal = oldVal; NewVal = newVal; }
            public NumberPicker Picker { get; }
            public int OldVal { get; }
            public int NewVal { get; }
        }
    }

    public class ProgressBar : View
    {
        public ProgressBar(Context context) : base(context) { }
        public ProgressBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        int progress;
        /// <summary>
        /// Lowering Max here leaves a larger Progress as it is, whereas Android's setMax pulls the
        /// progress down to the new max.
        /// </summary>
        public virtual int Max { get; set; } = 100;
        public virtual int Progress { get => progress; set => SetProgressCore(value, false); }
        internal virtual void SetProgressCore(int value, bool fromUser) { progress = System.Math.Max(0, System.Math.Min(Max, value)); }
    }
    public abstract class AbsSeekBar : ProgressBar
    {
        protected AbsSeekBar(Context context) : base(context) { }
        protected AbsSeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
    }
    public class SeekBar : AbsSeekBar
    {
        public SeekBar(Context context) : base(context) { }
        public SeekBar(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public event EventHandler<ProgressChangedEventArgs> ProgressChanged;
        internal override void SetProgressCore(int value, bool fromUser)
        {
            int old = Progress; base.SetProgressCore(value, fromUser);
            if (old != Progress) ProgressChanged?.Invoke(this, new ProgressChangedEventArgs(this, Progress, fromUser));
        }
        public class ProgressChangedEventArgs : EventArgs
        {
            public ProgressChangedEventArgs(SeekBar seekBar, int progress, bool fromUser) { SeekBar = seekBar; Progress = progress; FromUser = fromUser; }
            public SeekBar SeekBar { get; }
            public int Progress { get; }
            public bool FromUser { get; }
        }
    }

    // ---- adapters and lists

    public interface IAdapter : IJavaObject
    {
        int Count { get; }
        Java.Lang.Object GetItem(int position);
        long GetItemId(int position);
        View GetView(int position, View convertView, ViewGroup parent);
    }
    public interface IListAdapter : IAdapter { }
    public interface IFilterable : IJavaObject { Filter Filter { get; } }

    public abstract class BaseAdapter : Java.Lang.Object, IListAdapter
    {
        protected BaseAdapter() { }
        public abstract int Count { get; }
        public abstract Java.Lang.Object GetItem(int position);
        public abstract long GetItemId(int position);
        public abstract View GetView(int position, View convertView, ViewGroup parent);
        internal event Action DataSetChanged;
        public virtual void NotifyDataSetChanged() { DataSetChanged?.Invoke(); }
    }

    public class ArrayAdapter : BaseAdapter, IFilterable
    {
        readonly List<object> items = new List<object>();
        readonly int resource, textViewResourceId;
        public ArrayAdapter(Context context, int resource) : this(context, resource, 0) { }
        public ArrayAdapter(Context context, int resource, int textViewResourceId) { Context = context; this.resource = resource; this.textViewResourceId = textViewResourceId; }
        public Context Context { get; }
        public override int Count => items.Count;
        public virtual void AddAll(ICollection collection) { foreach (var o in collection) items.Add(o); NotifyDataSetChanged(); }
        public virtual void Clear() { items.Clear(); NotifyDataSetChanged(); }
        public override Java.Lang.Object GetItem(int position) => items[position] as Java.Lang.Object ?? new Java.Lang.String(items[position]?.ToString());
        public override long GetItemId(int position) => position;
        /// <summary>A row: the item layout inflated, its text field showing the item.</summary>
        public override View GetView(int position, View convertView, ViewGroup parent)
        {
            var view = convertView;
            if (view == null)
                view = LayoutInflater.FromContext(Context).Inflate(resource, parent, false);
            // If the text field is missing or is not a TextView, the row is returned as inflated
            // here. Android's ArrayAdapter throws an IllegalStateException instead.
            var text = textViewResourceId == 0 ? view as TextView : view.FindViewById<TextView>(textViewResourceId);
            if (text != null) text.Text = GetItem(position)?.ToString();
            return view;
        }
        /// <summary>
        /// This is always null here, so an AutoCompleteTextView with this adapter never filters or
        /// shows its drop-down. Android's ArrayAdapter gives a filter that keeps the items whose
        /// text, or a word of it, starts with the typed text.
        /// </summary>
        public virtual Filter Filter => null;
    }
    public class ArrayAdapter<T> : ArrayAdapter
    {
        public ArrayAdapter(Context context, int textViewResourceId) : base(context, textViewResourceId) { }
    }

    public abstract class Filter : Java.Lang.Object
    {
        protected Filter() { }
        protected abstract FilterResults PerformFiltering(ICharSequence constraint);
        protected abstract void PublishResults(ICharSequence constraint, FilterResults results);
        /// <summary>Filters for the constraint, publishes the results and tells the listener their count (at once; Android does it on a worker thread, then the UI thread).</summary>
        public void InvokeFilter(ICharSequence constraint, IFilterListener listener)
        {
            var results = PerformFiltering(constraint);
            PublishResults(constraint, results);
            listener?.OnFilterComplete(results?.Count ?? -1);
        }
        public interface IFilterListener : IJavaObject { void OnFilterComplete(int count); }
        protected class FilterResults : Java.Lang.Object
        {
            public int Count { get; set; }
            public Java.Lang.Object Values { get; set; }
        }
    }

    public class AdapterView : ViewGroup
    {
        public AdapterView(Context context) : base(context) { }
        public AdapterView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public event EventHandler<ItemClickEventArgs> ItemClick;
        public event EventHandler<ItemLongClickEventArgs> ItemLongClick;

        // As Android lays a list out after its adapter was set or its data changed: the rows are asked of the adapter
        // (each row shown before offered for reuse) and become the list's children. Every row counts as on screen.
        BaseAdapter rowsAdapter;
        bool layoutPosted;
        internal void SetRowsAdapter(BaseAdapter adapter)
        {
            if (rowsAdapter != null) rowsAdapter.DataSetChanged -= RequestRows;
            rowsAdapter = adapter;
            if (adapter != null) adapter.DataSetChanged += RequestRows;
            RequestRows();
        }
        internal void RequestRows()
        {
            if (layoutPosted) return;
            layoutPosted = true;
            Android.Host.UiThread.Post(() => { layoutPosted = false; LayoutRows(); });
        }
        internal virtual void LayoutRows()
        {
            var shown = Enumerable.Range(0, ChildCount).Select(GetChildAt).ToList();
            RemoveAllViews();
            for (int i = 0; rowsAdapter != null && i < rowsAdapter.Count; i++) AddView(rowsAdapter.GetView(i, i < shown.Count ? shown[i] : null, this));
        }
        /// <summary>A tap on the item at this position: the ItemClick listeners run; false when there is none.</summary>
        public virtual bool PerformItemClick(View view, int position, long id) { ItemClick?.Invoke(this, new ItemClickEventArgs(this, view, position, id)); return ItemClick != null; }
        public class ItemClickEventArgs : EventArgs
        {
            public ItemClickEventArgs(AdapterView parent, View view, int position, long id) { Parent = parent; View = view; Position = position; Id = id; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
        public class ItemLongClickEventArgs : EventArgs
        {
            public ItemLongClickEventArgs(bool handled, AdapterView parent, View view, int position, long id) { Handled = handled; Parent = parent; View = view; Position = position; Id = id; }
            public bool Handled { get; set; }
            public AdapterView Parent { get; }
            public View View { get; }
            public int Position { get; }
            public long Id { get; }
        }
    }

    public abstract class AbsListView : AdapterView
    {
        protected AbsListView(Context context) : base(context) { }
        protected AbsListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public event EventHandler<ScrollEventArgs> Scroll;
        public event EventHandler<ScrollStateChangedEventArgs> ScrollStateChanged;
        public bool DrawSelectorOnTop { get; private set; }
        public int SelectorResource { get; private set; }
        public virtual void SetDrawSelectorOnTop(bool onTop) { DrawSelectorOnTop = onTop; }
        public virtual void SetSelector(int resID) { SelectorResource = resID; }
        public class ScrollEventArgs : EventArgs
        {
            public ScrollEventArgs(AbsListView view, int firstVisibleItem, int visibleItemCount, int totalItemCount) { View = view; FirstVisibleItem = firstVisibleItem; VisibleItemCount = visibleItemCount; TotalItemCount = totalItemCount; }
            public AbsListView View { get; }
            public int FirstVisibleItem { get; }
            public int VisibleItemCount { get; }
            public int TotalItemCount { get; }
        }
        public class ScrollStateChangedEventArgs : EventArgs
        {
            public ScrollStateChangedEventArgs(AbsListView view, ScrollState scrollState) { View = view; ScrollState = scrollState; }
            public AbsListView View { get; }
            public ScrollState ScrollState { get; }
        }
    }

    public class ListView : AbsListView
    {
        public ListView(Context context) : base(context) { }
        public ListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        IListAdapter adapter;
        public IListAdapter Adapter { get => adapter; set { adapter = value; SetRowsAdapter(value as BaseAdapter); } }
        public virtual Drawable Divider { get; set; }
    }

    public class GridView : AbsListView
    {
        public GridView(Context context) : base(context) { }
        public GridView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        IListAdapter adapter;
        public IListAdapter Adapter { get => adapter; set { adapter = value; SetRowsAdapter(value as BaseAdapter); } }
    }

    public interface IExpandableListAdapter : IJavaObject
    {
        int GroupCount { get; }
        bool HasStableIds { get; }
        Java.Lang.Object GetChild(int groupPosition, int childPosition);
        long GetChildId(int groupPosition, int childPosition);
        View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        int GetChildrenCount(int groupPosition);
        Java.Lang.Object GetGroup(int groupPosition);
        long GetGroupId(int groupPosition);
        View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        bool IsChildSelectable(int groupPosition, int childPosition);
    }

    public abstract class BaseExpandableListAdapter : Java.Lang.Object, IExpandableListAdapter
    {
        protected BaseExpandableListAdapter() { }
        public abstract int GroupCount { get; }
        public abstract bool HasStableIds { get; }
        public abstract Java.Lang.Object GetChild(int groupPosition, int childPosition);
        public abstract long GetChildId(int groupPosition, int childPosition);
        public abstract View GetChildView(int groupPosition, int childPosition, bool isLastChild, View convertView, ViewGroup parent);
        public abstract int GetChildrenCount(int groupPosition);
        public abstract Java.Lang.Object GetGroup(int groupPosition);
        public abstract long GetGroupId(int groupPosition);
        public abstract View GetGroupView(int groupPosition, bool isExpanded, View convertView, ViewGroup parent);
        public abstract bool IsChildSelectable(int groupPosition, int childPosition);
        internal event Action DataSetChanged;
        public virtual void NotifyDataSetChanged() { DataSetChanged?.Invoke(); }
    }

    /// <summary>
    /// The inherited Adapter setter accepts a list adapter here. Android's ExpandableListView
    /// throws when given one and takes only an expandable adapter through SetAdapter.
    /// </summary>
    public class ExpandableListView : ListView
    {
        readonly HashSet<int> expanded = new HashSet<int>();
        public ExpandableListView(Context context) : base(context) { }
        public ExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs) { }
        public virtual IExpandableListAdapter ExpandableListAdapter { get; private set; }
        public virtual void SetAdapter(IExpandableListAdapter adapter)
        {
            if (ExpandableListAdapter is BaseExpandableListAdapter old) old.DataSetChanged -= RequestRows;
            ExpandableListAdapter = adapter;
            if (adapter is BaseExpandableListAdapter b) b.DataSetChanged += RequestRows;
            expanded.Clear();
            RequestRows();
        }
        public virtual void SetGroupIndicator(Drawable groupIndicator) { }
        public virtual void SetChildIndicator(Drawable childIndicator) { }
        public virtual bool ExpandGroup(int groupPos) { RequestRows(); return expanded.Add(groupPos); }
        public virtual bool CollapseGroup(int groupPos) { RequestRows(); return expanded.Remove(groupPos); }
        /// <summary>The rows: each group's view, then the views of the children of an expanded group.</summary>
        internal override void LayoutRows()
        {
            var shown = new Dictionary<(int, int), View>();
            foreach (var v in Enumerable.Range(0, ChildCount).Select(GetChildAt)) if (rowPositions.TryGetValue(v, out var at)) shown[at] = v;
            RemoveAllViews();
            rowPositions.Clear();
            var a = ExpandableListAdapter;
            for (int g = 0; a != null && g < a.GroupCount; g++)
            {
                Row((g, -1), a.GetGroupView(g, expanded.Contains(g), shown.GetValueOrDefault((g, -1)), this));
                int n = expanded.Contains(g) ? a.GetChildrenCount(g) : 0;
                for (int c = 0; c < n; c++) Row((g, c), a.GetChildView(g, c, c == n - 1, shown.GetValueOrDefault((g, c)), this));
            }
        }
        readonly Dictionary<View, (int, int)> rowPositions = new Dictionary<View, (int, int)>();
        void Row((int, int) position, View view) { rowPositions[view] = position; AddView(view); }
        /// <summary>A tap on the row at this position: a group row expands its group, or collapses it when expanded
        /// (no group-click listener is set here to consume it); a child row has no listener.</summary>
        public override bool PerformItemClick(View view, int position, long id)
        {
            var row = GetChildAt(position);
            if (row == null || !rowPositions.TryGetValue(row, out var at) || at.Item2 >= 0) return false;
            if (expanded.Contains(at.Item1)) CollapseGroup(at.Item1); else ExpandGroup(at.Item1);
            return true;
        }
        public interface IOnGroupClickListener : IJavaObject { bool OnGroupClick(ExpandableListView parent, View clickedView, int groupPosition, long id); }
        public interface IOnGroupCollapseListener : IJavaObject { void OnGroupCollapse(int groupPosition); }
    }

}
