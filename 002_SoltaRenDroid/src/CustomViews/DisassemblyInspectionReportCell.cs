/*
 * Android view that hosts a Xamarin.Forms report cell. The constructor inflates the
 * native_disassembly_report_cell layout into this view and keeps a reference to its inner
 * NativeDisassemblyReportListCell. Whenever the Forms cell's Item property changes, UpdateCell
 * hands that item to the inner view, provided it is a DisassemblyInspectionReport.
 */
using Android.Content;
using Android.Content.Res;
using Android.Runtime;
using Android.Util;
using Android.Views;
using Android.Widget;
using SoltaRen.Droid.CustomRenderers;
using SoltaRen.Droid.CustomViews.Base;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using SoltaRen.Utils;
using System;
using Xamarin.Forms;
using Xamarin.Forms.Platform.Android;

namespace SoltaRen.Droid.CustomViews
{
    public class DisassemblyInspectionReportCell : NativeCellBase
    {
        private bool _disposing;
        /// <summary>
        /// Null when FormsCell is not a ReportCell.
        /// </summary>
        private Controls.Cell.ReportCell ReportCell => FormsCell as Controls.Cell.ReportCell;

        private NativeDisassemblyReportListCell _cell;

        public DisassemblyInspectionReportCell(Context context, Cell formsCell) : base(context, formsCell)
        {
            // Passing true attaches the inflated layout to this view, so root is this view and the
            // inner cell is found beneath it.
            var root = Android.Views.LayoutInflater.FromContext(context).Inflate(SoltaRen.Droid.Resource.Layout.native_disassembly_report_cell, this, true);
            var cell = root.FindViewById<NativeDisassemblyReportListCell>(SoltaRen.Droid.Resource.Id.item_cell);
            _cell = cell;
        }

        protected override void Dispose(bool disposing)
        {
            // Remembers whether this is an explicit dispose before the base class does the
            // teardown.
            _disposing = disposing;

            base.Dispose(disposing);
        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        public override void CellPropertyChanged(object sender, System.ComponentModel.PropertyChangedEventArgs e)
        {
            // Only a change of Item refreshes the inner view; other property changes are ignored.
            if (e.PropertyName == Controls.Cell.ReportCell.ItemProperty.PropertyName)
            {
                UpdateCell();
            }
        }

        public override void UpdateCell()
        {
            // A null Item, or an item of any other type, leaves the inner view showing whatever it
            // showed before.
            var orderEditorData = ((Controls.Cell.ReportCell)FormsCell).Item as Models.DisassemblyInspectionReport;
            if (orderEditorData == null)
                return;
            _cell.SetItem(orderEditorData);
        }

        private void OnClicked(object sender, EventArgs e)
        {
        }

        private async void LoadImage(string path, bool isResizing = true)
        {
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing, resizingSize: 640);
            if (!_disposing)
            {
                Invalidate();
            }
        }

        private void ButtonClicked(object sender, EventArgs e)
        {
            if (ReportCell == null)
            {
                return;
            }
            var command = ReportCell.Command;
            var param = ReportCell.Item;
            if (command != null && param != null)
            {
                if (command.CanExecute(param))
                {
                    command.Execute(param);
                }
            }
        }
    }
}
