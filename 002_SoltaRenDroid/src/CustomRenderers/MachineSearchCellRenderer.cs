/*
 * Supplies native views for MachineSearchCell items, reusing a recycled NativeMachineSearchCell
 * when one is passed in and creating one otherwise.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.CustomRenderers;

[assembly: ExportRenderer(typeof(SoltaRen.Controls.Cell.MachineSearchCell), typeof(MachineSearchCellRenderer))]
namespace SoltaRen.Droid.CustomRenderers
{
    public class MachineSearchCellRenderer : ViewCellRenderer
    {
        protected override Android.Views.View GetCellCore(Cell item, Android.Views.View convertView, Android.Views.ViewGroup parent, Android.Content.Context context)
        {
            var convert = convertView as NativeMachineSearchCell;
            if (convert == null)
            {
                convert = new NativeMachineSearchCell(context, item);
            }
            // Unhooks the view from the cell it showed before, so a recycled view stops reacting
            // to its previous item's property changes.
            convert.FormsCell.PropertyChanged -= convert.CellPropertyChanged;
            convert.FormsCell = item;
            item.PropertyChanged += convert.CellPropertyChanged;
            convert.UpdateCell();

            return convert;
        }

    }
}
