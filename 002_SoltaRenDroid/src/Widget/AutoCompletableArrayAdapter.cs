/*
 * ArrayAdapter that keeps a full list of strings and the subset matching the typed text, filtering
 * by substring through its own Filter. Matches are computed on the filter's worker thread and
 * handed over. PublishResults then stores them as the match list and refills the ArrayAdapter,
 * which drives Count and the rows GetView draws. Row text comes from the match array. Callers read
 * a chosen entry with GetMatchedItem, because GetItem returns only an empty string.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using Android.Content;
using Android.Widget;
using SoltaRen.Consts;
using SoltaRen.Logger;
using Java.Lang;

namespace SoltaRen.Droid.Widget
{
    public class AutoCompletableArrayAdapter : ArrayAdapter
    {
        private static readonly bool IsDebugLog = BuildConfig.IsDebug ? BuildConfig.IsShowAdapterDebugLog : BuildConfig.IsAdapterReleaseDebugLog;
        public AutoCompletableArrayAdapter(Context context, IList<string> items)
            : base(context, Android.Resource.Layout.SimpleListItem1, Android.Resource.Id.Text1)
        {
            // The filter is created and linked even when items is null, so Filter always exists;
            // with null items, filtering returns no results.
            _filter = new FilterExt();
            _filter.SetAdapter(this);

            if (items == null) return;
            // The base ArrayAdapter stays empty here; rows appear only after the first published
            // filter result.
            _items = items.ToArray();
            _matchItems = items.ToArray();
        }

        public void AddItems(IList<string> items)
        {
            _items = null;
            // Replaces both arrays without notifying, so the displayed rows change only on the
            // next filter pass.
            _items = items.ToArray();
            _matchItems = null;
            _matchItems = items.ToArray();
        }

        /// <summary>
        /// True when the count or any entry differs.
        /// </summary>
        public bool IsElementsChanged(IList<string> items)
        {
            if (_items == null || items == null) return true;

            var pre = _items.Length;
            var current = items.Count;
            if (pre != current) return true;

            // Order matters and the comparison is ordinal, so the same strings in another order
            // count as changed.
            return !_items.SequenceEqual(items);
        }

        public string GetMatchedItem(int position)
        {
            // position indexes the current matches, which are what the rows show; an out-of-range
            // position throws.
            return _matchItems[position];
        }

        // これらのメソッドオーバーライドしなければ、Deviceと紐付いていないクラスだと別のクラスに見做されてしまう
        public override Java.Lang.Object GetItem(int position)
        {
            // Every position yields an empty string; the real text is in _matchItems.
            return new Java.Lang.String("");
        }

        public override long GetItemId(int position)
        {
            return position;
        }

        // 文字列エントリーのビュー
        public override Android.Views.View GetView(int position, Android.Views.View convertView, Android.Views.ViewGroup parent)
        {
            // inflate view.
            if (convertView == null)
            {
                var inflater = Android.Views.LayoutInflater.FromContext(Context);
                convertView = inflater.Inflate(Android.Resource.Layout.SimpleListItem1, null);
            }

            // 文字列の入力項目表示(このサンプルでは候補と同じレイアウトを使用)
            var text = convertView.FindViewById(Android.Resource.Id.Text1) as TextView;
            // The bound guards against a row count larger than the match array.
            if (position < _matchItems.Length && text != null)
            {
                text.Text = _matchItems[position];
            }

            return convertView;
        }

        protected override void Dispose(bool disposing)
        {
            base.Dispose(disposing);

            // References are dropped only on explicit disposal. Unlinking the filter stops a late
            // PublishResults from touching this adapter.
            if (!disposing) return;

            _items = null;
            _matchItems = null;
            _filter.SetAdapter(null);
            _filter = null;
        }

        /// <summary>
        /// Filter that narrows _items by substring. PerformFiltering hands the new matches over,
        /// and PublishResults stores them in the adapter and pushes them into the ArrayAdapter.
        /// </summary>
        private class FilterExt : Filter
        {
            /// <summary>
            /// Match count before the current pass, used only in the debug log.
            /// </summary>
            private int _previousCount;
            /// <summary>
            /// Matches handed from PerformFiltering to PublishResults; null means there is nothing
            /// to publish.
            /// </summary>
            private string[] _pendingMatches;
            private AutoCompletableArrayAdapter _adapter;
            protected override FilterResults PerformFiltering(ICharSequence constraint)
            {
                var result = new FilterResults();

                if (constraint == null || _adapter._items == null) return result;

                // candidate list: _item
                var searchFor = constraint.ToString();
                if (string.IsNullOrEmpty(searchFor)) return result;
                _previousCount = _adapter._matchItems.Length;

                // Only the query is upper-cased; items are compared as stored. So "ab" matches
                // "XABY" but not "xaby".
                searchFor = searchFor.ToUpper();

                var matches = _adapter._items.Where(x => x != null && x.Contains(searchFor));
                // Filter.PerformFiltering runs on a worker thread, so the new matches are handed
                // over and _matchItems is replaced in PublishResults on the UI thread.
                var matchArray = matches.ToArray();
                // If two passes finish before a publish, the later list replaces the earlier one.
                System.Threading.Interlocked.Exchange(ref _pendingMatches, matchArray);
                result.Count = matchArray.Length;

                return result;
            }

            protected override void PublishResults(ICharSequence constraint, FilterResults results)
            {
                if (results == null) return;
                // A pass that did not filter hands over no matches, so the old list is kept.
                var newItems = System.Threading.Interlocked.Exchange(ref _pendingMatches, null);
                if (newItems == null) return;
                if (_adapter == null || _adapter._items == null) return;
                _adapter._matchItems = newItems;

                var current = _adapter._items.Length;
                var pre = _previousCount;
                var result = results.Count;
                if (IsDebugLog) DeviceLogger.Debug("Search_TAG" ,$"current={current}, 前回の件数={pre}, 検索結果={result}");

                // Refilling the base ArrayAdapter sets Count and the rows to the new matches,
                // keeping them in step with _matchItems.
                _adapter?.Clear();// 前回の候補リストをクリアし
                _adapter?.AddAll(newItems);// 今回の候補リストを格納
                _adapter?.NotifyDataSetChanged();// リストビューに通知して、再描画
            }

            public void SetAdapter(AutoCompletableArrayAdapter adapter)
            {
                _adapter = adapter;
            }
        }


        // 絞込みに使われるフィルタ
        public override Filter Filter => _filter;
        private FilterExt _filter;
        private string[] _items;
        private string[] _matchItems;
    }
}
