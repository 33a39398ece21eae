// Stands in for Android.Util, Android.Text (+ Style, Method) and Android.Animation of Mono.Android.
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Views;
using Java.Lang;

namespace Android.Util
{
    public interface IAttributeSet : IJavaObject
    {
        int AttributeCount { get; }
        string GetAttributeValue(string ns, string name);
    }

    public class DisplayMetrics : Java.Lang.Object
    {
        public float Density;
        public int HeightPixels;
        public float ScaledDensity;
        public int WidthPixels;
    }

    public enum ComplexUnitType { Px = 0, Dip = 1, Sp = 2 }

    public static class TypedValue
    {
        public static float ApplyDimension(ComplexUnitType unit, float value, DisplayMetrics metrics)
        {
            switch (unit)
            {
                case ComplexUnitType.Dip: return value * metrics.Density;
                case ComplexUnitType.Sp: return value * metrics.ScaledDensity;
                default: return value;
            }
        }
    }

    /// <summary>A cache holding at most maxSize entries, dropping the least recently used.</summary>
    public class LruCache : Java.Lang.Object
    {
        readonly int maxSize;
        int size;
        readonly LinkedList<KeyValuePair<Java.Lang.Object, Java.Lang.Object>> order = new LinkedList<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>();
        readonly Dictionary<Java.Lang.Object, LinkedListNode<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>> map = new Dictionary<Java.Lang.Object, LinkedListNode<KeyValuePair<Java.Lang.Object, Java.Lang.Object>>>();
        public LruCache(int maxSize) { if (maxSize <= 0) throw new ArgumentException("maxSize <= 0"); this.maxSize = maxSize; }
        /// <summary>An entry's size in the units of maxSize: 1 (an entry count) unless overridden.</summary>
        protected virtual int SizeOf(Java.Lang.Object key, Java.Lang.Object value) => 1;
        /// <summary>
        /// A null key throws ArgumentNullException from the Dictionary here, where Android's
        /// LruCache throws NullPointerException.
        /// </summary>
        public Java.Lang.Object Get(Java.Lang.Object key)
        {
            lock (map)
            {
                if (!map.TryGetValue(key, out var node)) return null;
                order.Remove(node); order.AddFirst(node);
                return node.Value.Value;
            }
        }
        /// <summary>
        /// Null values are stored, and replaced or evicted entries get no EntryRemoved callback,
        /// unlike Android's LruCache, which rejects a null key or value and calls entryRemoved in
        /// both cases.
        /// </summary>
        public Java.Lang.Object Put(Java.Lang.Object key, Java.Lang.Object value)
        {
            lock (map)
            {
                var previous = Remove(key);
                map[key] = order.AddFirst(new KeyValuePair<Java.Lang.Object, Java.Lang.Object>(key, value));
                size += SizeOf(key, value);
                while (size > maxSize && order.Last != null) Remove(order.Last.Value.Key);
                return previous;
            }
        }
        public Java.Lang.Object Remove(Java.Lang.Object key)
        {
            lock (map)
            {
                if (!map.TryGetValue(key, out var node)) return null;
                order.Remove(node); map.Remove(key);
                size -= SizeOf(key, node.Value.Value);
                return node.Value.Value;
            }
        }
    }

}

namespace Android.Text
{
    [Flags]
    public enum InputTypes
    {
        ClassText = 1, ClassNumber = 2, ClassPhone = 3, TextVariationUri = 16, TextVariationEmailAddress = 32,
        NumberFlagSigned = 4096, NumberFlagDecimal = 8192, TextFlagCapSentences = 16384, TextFlagImeMultiLine = 262144, TextFlagNoSuggestions = 524288
    }

    public interface ISpanned : ICharSequence
    {
        Java.Lang.Object[] GetSpans(int start, int end, Class type);
        int Length();
    }
    public interface IEditable : ISpanned { }
    public interface IInputFilter : IJavaObject { }

    /// <summary>The editable text of a text field; spans (styling) are kept by whoever sets them, here none.</summary>
    public class Editable : Java.Lang.Object, IEditable
    {
        readonly string text;
        public Editable(string text) { this.text = text ?? ""; }
        public int Length() => text.Length;
        public Java.Lang.Object[] GetSpans(int start, int end, Class type) => new Java.Lang.Object[0];
        public override string ToString() => text;
    }

    public class InputFilterLengthFilter : Java.Lang.Object, IInputFilter
    {
        public InputFilterLengthFilter(int max) { Max = max; }
        public int Max { get; }
    }

    public class AfterTextChangedEventArgs : EventArgs
    {
        public AfterTextChangedEventArgs(IEditable editable) { Editable = editable; }
        public IEditable Editable { get; }
    }
}

namespace Android.Text.Style
{
    public class UnderlineSpan : Java.Lang.Object { }
}

namespace Android.Text.Method { }

namespace Android.Animation
{
    public interface ITimeInterpolator : IJavaObject { float GetInterpolation(float input); }

    /// <summary>An animation: there are no frames here, so Start runs it to its end at once (end values set, Start/End raised).</summary>
    public abstract class Animator : Java.Lang.Object
    {
        public event EventHandler AnimationStart;
        public event EventHandler AnimationEnd;
        public ITimeInterpolator Interpolator { get; private set; }
        public virtual long Duration { get; protected set; } = 300;
        public virtual void SetInterpolator(ITimeInterpolator value) { Interpolator = value; }
        public abstract Animator SetDuration(long duration);
        public virtual void Start() { AnimationStart?.Invoke(this, EventArgs.Empty); Apply(); AnimationEnd?.Invoke(this, EventArgs.Empty); }
        internal virtual void Apply() { }
    }

    public class ValueAnimator : Animator
    {
        public override Animator SetDuration(long duration) { Duration = duration; return this; }
    }

    public class PropertyValuesHolder : Java.Lang.Object
    {
        PropertyValuesHolder(string name, float[] values) { PropertyName = name; Values = values; }
        public string PropertyName { get; }
        internal float[] Values { get; }
        public static PropertyValuesHolder OfFloat(string propertyName, params float[] values) => new PropertyValuesHolder(propertyName, values);
    }

    public class ObjectAnimator : ValueAnimator
    {
        Java.Lang.Object target; PropertyValuesHolder[] holders;
        public static ObjectAnimator OfFloat(Java.Lang.Object target, string propertyName, params float[] values)
            => new ObjectAnimator { target = target, holders = new[] { PropertyValuesHolder.OfFloat(propertyName, values) } };
        public static ObjectAnimator OfPropertyValuesHolder(Java.Lang.Object target, params PropertyValuesHolder[] values)
            => new ObjectAnimator { target = target, holders = values };
        public override Animator SetDuration(long duration) { base.SetDuration(duration); return this; }
        /// <summary>
        /// Only these five property names on a View target take effect, and any other name or
        /// target is silently ignored, whereas Android's ObjectAnimator looks up a setter for any
        /// property name on any object.
        /// </summary>
        internal override void Apply()
        {
            if (!(target is View v)) return;
            foreach (var h in holders)
            {
                if (h.Values.Length == 0) continue;
                float end = h.Values[h.Values.Length - 1];
                switch (h.PropertyName)
                {
                    case "alpha": v.Alpha = end; break;
                    case "rotation": v.Rotation = end; break;
                    case "scaleX": v.ScaleX = end; break;
                    case "scaleY": v.ScaleY = end; break;
                    case "translationY": v.TranslationY = end; break;
                }
            }
        }
    }

    public class AnimatorSet : Animator
    {
        readonly List<Animator> items = new List<Animator>();
        public void PlayTogether(ICollection<Animator> items) { this.items.AddRange(items); }
        public override Animator SetDuration(long duration) { Duration = duration; foreach (var a in items) a.SetDuration(duration); return this; }
        internal override void Apply() { foreach (var a in items) a.Start(); }
    }
}
