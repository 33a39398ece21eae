/*
 * A Dictionary whose Get returns default(TValue), such as null or 0, for a missing key instead of
 * throwing KeyNotFoundException.
 */
using System.Collections.Generic;

namespace SoltaRen.Droid.Utils
{
    public class DictionaryExt<TKey, TValue> : Dictionary<TKey, TValue>
    {
        public TValue Get(TKey key)
        {
            TValue value;
            TryGetValue(key, out value);
            return value;
        }
    }
}
