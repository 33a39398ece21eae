/*
 * Hosts a native Android row for a Xamarin.Forms ReportCell. The constructor inflates the
 * NativeCommonReportListCell layout into this view and keeps its inner cell view. When the Forms
 * cell's Item property changes, UpdateCell passes the item to that inner view if it is a
 * CommonInspectionReport. The Forms cell is reached through the FormsCell held by the base class.
 */
using Android.Content;
using Android.Views;
using Android.Widget;
using SoltaRen.Controls.Cell;
using SoltaRen.Droid.CustomViews.Base;
using SoltaRen.Droid.Utils;
using SoltaRen.Models;
using System;
using System.ComponentModel;
using Xamarin.Forms;

using CommonInspectionReport = SoltaRen.Models.CommonInspectionReport;
using CommonInspectionPhoto = SoltaRen.Models.CommonInspectionPhoto;

namespace SoltaRen.Droid.CustomViews
{
    public class CommonInspectionReportCell : NativeCellBase
    {
        /// <summary>
        /// Set by Dispose and read by LoadImage after its await, so a view disposed while a bitmap
        /// was still loading is not invalidated.
        /// </summary>
        private bool _disposing;

        NativeCommonReportListCell _cell;

        #region Properties

        private ReportCell ReportCell { get => FormsCell as ReportCell; }

        #endregion Properties

        #region Constructor

        public CommonInspectionReportCell(Context context, Cell formsCell) : base(context, formsCell)
        {
            // Inflating with this view as root and attachToRoot true adds the layout as a child of
            // this view; the returned view is then searched by id for the inner list cell.
            var cell = LayoutInflater.FromContext(context).Inflate(Resource.Layout.NativeCommonReportListCell, this, true);

            _cell = cell.FindViewById<NativeCommonReportListCell>(Resource.Id.nativeCommonReportListCellLayoutView);
        }

        #endregion Constructor

        #region Disposable

        protected override void Dispose(bool disposing)
        {
            _disposing = disposing;
            base.Dispose(disposing);

        }

        protected override void OnMeasure(int widthMeasureSpec, int heightMeasureSpec)
        {
            base.OnMeasure(widthMeasureSpec, heightMeasureSpec);
        }

        #endregion Disposable

        #region Public methods

        public override void CellPropertyChanged(object sender, PropertyChangedEventArgs e)
        {
            // Changes to any other property of the Forms cell are ignored; only a new Item
            // refreshes the row.
            if (e.PropertyName == ReportCell.ItemProperty.PropertyName)
            {
                UpdateCell();
            }
        }

        public override void UpdateCell()
        {
            var report = (FormsCell as SoltaRen.Controls.Cell.ReportCell).Item as CommonInspectionReport;
            // A null Item, or one that is not a CommonInspectionReport, leaves the inner view
            // showing its previous content.
            if (report == null)
            {
                return;
            }

            _cell.SetItem(report);
        }

        #region Event handlers

        private void OnClicked(object sender, EventArgs e)
        {
        }

        #endregion Event handlers

        private async void LoadImage(string path, bool isResizing = true)
        {
            await ImageCache.GetInstance().CreateBitmapFromFile(path, isResizing, 640);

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

            var command = ReportCell.Command;
            var report = ReportCell.Item;
            // The command runs only when both the command and the item are set and CanExecute
            // accepts the item.
            if (command != null && report != null && command.CanExecute(report))
            {
                command.Execute(report);
            }
        }

        #endregion
    }
}
