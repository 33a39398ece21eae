/*
 * Android cell for a report row that inflates its layout into itself and forwards the bound Report
 * to the inner NativeReportListCell. When the Forms cell's Item property changes, UpdateCell
 * passes the item on only if it is a Report. ButtonClicked runs the cell's Command with the item
 * when both exist and the command allows it.
 */
using System;
using System.ComponentModel;
using System.Windows.Input;
using Android.Content;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls.Cell;
using SoltaRen.Droid.CustomViews.Base;
using SoltaRen.Models;
using SoltaRen.Models.Core;
using Prism.Events;
using Xamarin.Forms;

namespace SoltaRen.Droid.CustomViews
{
    public class SpecialInspectionReportCell : NativeCellBase
    {
        /// <summary>
        /// Null when the Forms cell is not a ReportCell.
        /// </summary>
        ReportCell ReportCell => FormsCell as ReportCell;
        private bool _disposing;
        private NativeReportListCell _cell;

        public SpecialInspectionReportCell(Context context, Cell formsCell) : base(context, formsCell)
        {
            // With attachToRoot true, the inflated content becomes a child of this cell, so the
            // lookup searches inside it.
            var view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.CellSpecialInspectionReport, this, true);
            _cell = view.FindViewById<NativeReportListCell>(Resource.Id.report_base);
        }

        protected override void Dispose(bool disposing)
        {
            // Recorded before base disposal; LoadImage checks it after its await.
            _disposing = disposing;
            base.Dispose(disposing);
        }
        
        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        public override void CellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Other property changes are ignored.
            if (e.PropertyName == SoltaRen.Controls.Cell.ReportCell.ItemProperty.PropertyName)
            {
                UpdateCell();
            }
        }

        public override void UpdateCell()
        {
            // The type pattern skips items that are null or not a Report.
            if (((FormsCell as SoltaRen.Controls.Cell.ReportCell).Item is Report report))
            {
                _cell.SetItem(report);
            }
        }


        void OnClicked(object sender, EventArgs e)
        {
        }

        private async void LoadImage(string path, bool isResizing = true)
        {
            await SoltaRen.Droid.Utils.ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing, 640);

            if (_disposing)
            {
                return;
            }

            Invalidate();
        }

        private void ButtonClicked(object sender, EventArgs e)
        {
            if (ReportCell == null)
            {
                return;
            }

            ICommand command = ReportCell.Command;
            ReportBase item = ReportCell.Item;

            // Executes only when command and item are present and CanExecute accepts the item.
            if (command != null && item != null && command.CanExecute(item))
            {
                command.Execute(item);
            }
        }
    }
}
