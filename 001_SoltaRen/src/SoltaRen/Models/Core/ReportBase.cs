using Prism.Mvvm;

namespace SoltaRen.Models.Core
{
    /// <summary>
    /// Base of the four report models. The category is worked out from the inspection category
    /// code the report was created with ("CSR1".."CSR5", "CS06", "CS07").
    /// </summary>
    public abstract class ReportBase : BindableBase
    {
        public enum Category
        {
            None,
            Core,
            CoreLost,
            Receive,
            ManualReceive,
            Disassembly,
            ManualDisassembly,
            Installation,

            // The Android report list names the same seven categories by the cell each is drawn
            // with (schedule/working history: Report, inspection/alert: CommonInspectionReport,
            // mobile pattern/other: DisassemblyInspectionReport, deinstallation: installation).
            ItinerantReportSchedule = Core,
            ItinerantReportWorkingHistory = CoreLost,
            ItinerantReportInspection = Receive,
            ItinerantReportAlert = ManualReceive,
            ItinerantReportMobilePattern = Disassembly,
            ItinerantReportOther = ManualDisassembly,
            ItinerantReportDeinstallation = Installation,
        }

        public long Id { get; set; }

        private string _reportId;
        public string ReportId
        {
            get { return _reportId; }
            set { SetProperty(ref _reportId, value); }
        }

        public Category GetCategory()
        {
            switch ((this as IReportHeader)?.InspectionCategory)
            {
                case "CSR1": return Category.Core;
                case "CSR2": return Category.CoreLost;
                case "CSR3": return Category.Receive;
                case "CSR4": return Category.ManualReceive;
                case "CSR5": return Category.Disassembly;
                case "CS06": return Category.ManualDisassembly;
                case "CS07": return Category.Installation;
            }
            return Category.None;
        }
    }
}
