using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Linq;
using System.Threading.Tasks;
using Prism.Mvvm;
using SoltaRen.Consts;
using SoltaRen.Database;
using SoltaRen.Models.Core;

namespace SoltaRen.Models
{
    /// <summary>
    /// The report list: every local report not deleted, in the chosen order, and the report
    /// types the "+" button offers.
    /// </summary>
    public class ReportListManager
    {
        public class ListProperties : BindableBase
        {
            private bool _sortable;
            public bool Sortable
            {
                get { return _sortable; }
                set { SetProperty(ref _sortable, value); }
            }

            private int _reportCount;
            public int ReportCount
            {
                get { return _reportCount; }
                set { SetProperty(ref _reportCount, value); }
            }
        }

        public static ReportListManager Instance { get; } = new ReportListManager();

        public ObservableCollection<ReportBase> DisplayReportList { get; } = new ObservableCollection<ReportBase>();

        public ListProperties Properties { get; } = new ListProperties();

        /// <summary>
        /// Texts of the report types offered, the AppResources strings the list page matches.
        /// </summary>
        public List<string> _reportType { get; private set; } = new List<string>();

        private int _sortCondition;

        private ReportListManager()
        {
        }

        public async Task Initialize(int reportSortingConditions)
        {
            _sortCondition = reportSortingConditions;
            await Update();
        }

        /// <summary>
        /// Reads the reports again from the database.
        /// </summary>
        public async Task Update()
        {
            Show(SQLiteManager.GetInstance().LoadReportAll());
            await Task.CompletedTask;
        }

        public async Task Sort(int index)
        {
            _sortCondition = index;
            Show(DisplayReportList.ToList());
            await Task.CompletedTask;
        }

        /// <summary>
        /// All types when the "show report types" setting is on; otherwise only the core return
        /// and total loss reports.
        /// </summary>
        public async Task SetReportTypeList()
        {
            var all = AppConstants.ReportTypeList;
            // The list the "+" button is bound to is refilled, not replaced (the binding does not see a new list).
            _reportType.Clear();
            _reportType.AddRange(ApplicationManager.Instance.ApplicationSettings.IsVisiableReportType ? all : all.Take(2));
            await Task.CompletedTask;
        }

        private void Show(List<ReportBase> reports)
        {
            DisplayReportList.Clear();
            foreach (var report in Order(reports))
            {
                DisplayReportList.Add(report);
            }
            Properties.ReportCount = DisplayReportList.Count;
            Properties.Sortable = 1 < DisplayReportList.Count;
        }

        private IEnumerable<ReportBase> Order(List<ReportBase> reports)
        {
            Func<ReportBase, DateTime> date = x => (x as IReportHeader)?.InspectionDate ?? default(DateTime);
            Func<ReportBase, int> hours = x => (x as IMachineryStatus)?.OperatingTime ?? (x as Report)?.OperatingTime ?? -1;
            switch (_sortCondition)
            {
                case DataSortCondition.Indexes.CreateDateInc:
                    return reports.OrderBy(date).ThenBy(x => x.Id);
                case DataSortCondition.Indexes.OperatingTimeDec:
                    return reports.OrderByDescending(hours).ThenByDescending(date);
                case DataSortCondition.Indexes.OperatingTimeInc:
                    return reports.OrderBy(hours).ThenByDescending(date);
                default:
                    return reports.OrderByDescending(date).ThenByDescending(x => x.Id);
            }
        }
    }
}
