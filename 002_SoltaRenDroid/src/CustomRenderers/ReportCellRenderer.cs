/*
 * Chooses the native list cell view for a report by its category and binds it to the Forms cell.
 * Seven categories map to four view types. Schedule and working history use
 * SpecialInspectionReportCell, and inspection and alert use CommonInspectionReportCell. Mobile
 * pattern and other use DisassemblyInspectionReportCell, and deinstallation uses
 * InstallationInspectionReportCell. A recycled view is kept when it already has the needed type
 * and is replaced otherwise.
 */
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

using SoltaRen.Controls.Cell;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Droid.CustomViews.Base;
using SoltaRen.Models.Core;

using Android.Content;
using Android.Views;

using View = Android.Views.View;

[assembly: Xamarin.Forms.ExportRenderer(typeof(SoltaRen.Controls.Cell.ReportCell), typeof(SoltaRen.Droid.CustomRenderers.ReportCellRenderer))]

namespace SoltaRen.Droid.CustomRenderers
{
    public class ReportCellRenderer : ViewCellRenderer
    {
        protected override View GetCellCore(Cell item, View convertView, ViewGroup parent, Context context)
        {
            // item is expected to be a ReportCell, and its Item supplies the category.
            var cell = item as ReportCell;
            var view = convertView as NativeCellBase;
            if (view != null)
            {
                // The recycled view is detached from its old cell before any replacement; a
                // replaced view would otherwise stay subscribed to the old cell's PropertyChanged.
                view.FormsCell.PropertyChanged -= view.CellPropertyChanged;
            }

            // The checks are independent ifs, and a category that none of them lists leaves the
            // recycled view as it came.
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportSchedule)
            {
                if (view == null || !(view is SpecialInspectionReportCell))
                {
                    view = new SpecialInspectionReportCell(context, item);
                }
            }
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportWorkingHistory)
            {
                if (view == null || !(view is SpecialInspectionReportCell))
                {
                    view = new SpecialInspectionReportCell(context, item);
                }
            }
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportInspection)
            {
                if (view == null || !(view is CommonInspectionReportCell))
                {
                    view = new CommonInspectionReportCell(context, item);
                }
            }
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportAlert)
            {
                if (view == null || !(view is CommonInspectionReportCell))
                {
                    view = new CommonInspectionReportCell(context, item);
                }
            }
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportMobilePattern)
            {
                if (view == null || !(view is DisassemblyInspectionReportCell))
                {
                    view = new DisassemblyInspectionReportCell(context, item);
                }
            }
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportOther)
            {
                if (view == null || !(view is DisassemblyInspectionReportCell))
                {
                    view = new DisassemblyInspectionReportCell(context, item);
                }
            }
            if (cell.Item.GetCategory() == ReportBase.Category.ItinerantReportDeinstallation)
            {
                if (view == null || !(view is InstallationInspectionReportCell))
                {
                    view = new InstallationInspectionReportCell(context, item);
                }
            }
            // Binding happens after the type checks, so the cell is subscribed once, on the view
            // that is returned.
            view.FormsCell = item;
            item.PropertyChanged += view.CellPropertyChanged;
            view.UpdateCell();
            return view;
        }
    }
}
