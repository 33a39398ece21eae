/*
 * Native cell for a ReportCell whose Item is an InstallationInspectionReport. It inflates its
 * layout into itself and hands the item to the NativeInstallationReportListCell inside that
 * layout. An Item property change refreshes the inner cell. A dispose flag lets async image
 * loading skip the redraw once the cell is disposed. Button clicks run the ReportCell's Command
 * with its Item.
 */
using Android.Content;
using Android.Runtime;
using Android.Views;
using SoltaRen.Controls.Cell;
using SoltaRen.Droid.CustomViews.Base;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using SoltaRen.Models.Core;
using System;
using System.ComponentModel;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SoltaRen.Droid.CustomViews
{
    public class InstallationInspectionReportCell : NativeCellBase
    {
        private bool _disposing;
        protected override void Dispose(bool disposing)
        {
            _disposing = disposing;
            base.Dispose(disposing);
        }

        private ReportCell ReportCell
        {
            get { return FormsCell as ReportCell; }
        }
        private readonly NativeInstallationReportListCell _cell;
        public InstallationInspectionReportCell(
            Context context, Cell formsCell)
            : base(context, formsCell)
        {
            // Inflating with this cell as root and attachToRoot true returns the cell itself, so
            // the lookup below searches inside this cell.
            var view = LayoutInflater.FromContext(context).Inflate(Resource.Layout.InstallationInspectionReportCell, this, true);
            _cell = view.FindViewById<NativeInstallationReportListCell>(Resource.Id.ProductListCell);
        }

        protected override void OnMeasure(
            int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        public override void CellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {

            if (e.PropertyName == ReportCell.ItemProperty.PropertyName)
                UpdateCell();
        }

        public override void UpdateCell()
        {
            // Items that are null or not an InstallationInspectionReport leave the inner cell
            // showing what it had.
            var item = (FormsCell as ReportCell).Item as InstallationInspectionReport;
            if (item == null) return;
            _cell.SetItem(item);

        }

        private void OnClicked(object sender, EventArgs e)
        {
        }
        
        /// <summary>
        /// Waits for the image cache to load the file, resized against 640 when isResizing is set,
        /// then redraws. The loaded bitmap itself is not used here.
        /// </summary>
        private async void LoadImage(string path, bool isResizing = true)
        {
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing, 640);

            // Dispose(true) sets this flag, so a load that finishes after disposal does not touch
            // the view.
            if (_disposing) return;
            Invalidate();
        }

        /// <summary>
        /// Runs the ReportCell's Command with its Item when both exist and CanExecute allows it.
        /// </summary>
        private void ButtonClicked(object sender, EventArgs e)
        {
            if (ReportCell == null) return;

            var command = ReportCell.Command;
            var buttonItem = ReportCell.Item;

            if (command != null && buttonItem != null)
            {
                if (command.CanExecute(buttonItem))
                {
                    command.Execute(buttonItem);
                }
            }
        }
    }

}
