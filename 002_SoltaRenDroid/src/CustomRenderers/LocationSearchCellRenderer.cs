/*
 * Supplies the native view for location search list cells, reusing a recycled
 * NativeLocationSearchCell when one is passed in and rebinding it to the current Forms cell.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using SoltaRen.Controls.Cell;
using SoltaRen.Droid.CustomViews;

using Android.Content;
using Android.Views;

using View = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.Cell.LocationSearchCell), typeof(SoltaRen.Droid.CustomRenderers.LocationSearchCellRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class LocationSearchCellRenderer : ViewCellRenderer
    {
        protected override global::Android.Views.View GetCellCore(Cell item, View convertView,
            ViewGroup parent, Context context)
        {
            var view = convertView as NativeLocationSearchCell;
            if (view == null)
            {
                view = new NativeLocationSearchCell(context, item);
            }
            // Detaching from the previous cell first keeps a recycled view from reacting to the
            // changes of two cells at once.
            view.FormsCell.PropertyChanged -= view.CellPropertyChanged;
            view.FormsCell = item;
            item.PropertyChanged += view.CellPropertyChanged;
            view.UpdateCell();
            return view;
        }
    }
}
