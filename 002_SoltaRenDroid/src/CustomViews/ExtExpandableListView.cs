/*
 * Expandable list view that measures itself at the full height of its content and reports that
 * height in dp through the SizeChange event on every measure pass.
 */
using Android.Content;
using Android.Util;
using Android.Views;
using Android.Widget;

namespace SoltaRen.Droid.CustomViews
{
    public class ExtExpandableListView : ExpandableListView
    {
        public delegate void SizeChangeEvent(int height);
        public event SizeChangeEvent SizeChange;

        public ExtExpandableListView(Context context) : base(context)
        {
        }

        public ExtExpandableListView(Context context, IAttributeSet attrs) : base(context, attrs)
        {
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            // MeasureSpec keeps its mode in the top two bits, so the size is shifted right by two
            // to fit; AtMost with this large limit lets the list take as much height as its rows
            // need.
            int expandSpec = MeasureSpec.MakeMeasureSpec(int.MaxValue >> 2, MeasureSpecMode.AtMost);
            base.OnMeasure(widthMeasureSpec, expandSpec);
            // For example, a measured height of 900 px at density 3 is reported as 300 dp.
            var px = MeasuredHeight;
            // dp換算
            var dp = (int)(px / Context.Resources.DisplayMetrics.Density);

            // 親クラスに通知
            this.SizeChange?.Invoke(dp);
        }
    }
}
