/*
 * Keeps one installation report and the unit list of its machine model in memory while it is
 * edited, and writes both to the local SQLite store. Create or Load starts an edit, the unit and
 * parts setters fill report fields, and SaveTemporary, Delete or Save persist through Store. Store
 * writes the report row first and then each unit row under the report's key. Units dropped from
 * the list but already stored wait in a separate list, so Store can write them as deleted. A JSON
 * snapshot of the report row, retaken after create, load and saves, is what IsReportEdited
 * compares against.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GarteLix.Network;
using Newtonsoft.Json;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.ViewModels;

namespace SoltaRen.Models
{
    /// <summary>
    /// The installation report being edited (CS07) and the unit list of its machine model.
    /// </summary>
    public class InstallationInspectionManager
    {
        /// <summary>
        /// The single shared instance; its report and units carry over from one call to the next.
        /// </summary>
        public static InstallationInspectionManager Instance { get; } = new InstallationInspectionManager();

        /// <summary>
        /// Create and Load replace this object rather than clearing it, so a reference taken
        /// earlier keeps pointing at the old report.
        /// </summary>
        public InstallationInspectionReport CReport { get; private set; } = new InstallationInspectionReport();

        /// <summary>Units of the machine model (from /Reman_Unit_Search), kept with the report.</summary>
        public List<UnitCodes> Units { get; } = new List<UnitCodes>();

        /// <summary>Unit names for the unit picker.</summary>
        public List<string> UnitNames => Units.Select(x => x.UnitName).ToList();

        /// <summary>
        /// Stored units taken out of Units by SetRemanUnitData, kept so Store can write their
        /// Deleted flag; Create and Load clear it.
        /// </summary>
        private readonly List<UnitCodes> _deletedUnits = new List<UnitCodes>();
        /// <summary>
        /// JSON of the report row at the last create, load or save. Units are not part of it, so a
        /// unit-list change counts as an edit only through UnitCd or UnitType.
        /// </summary>
        private string _snapshot;

        private InstallationInspectionManager()
        {
            // The empty default report is the first baseline, so IsReportEdited is false before
            // any Create or Load.
            _snapshot = TakeSnapshot();
        }

        public async Task Create(string inspectionCategory, SearchPageViewModelBase.MachineSearchResult machine)
        {
            CReport = new InstallationInspectionReport
            {
                InspectionCategory = inspectionCategory,
                ReportType = ReportUpload.ReportTypeOf(inspectionCategory),
                InspectionDate = DateTime.Now,
            };
            Units.Clear();
            _deletedUnits.Clear();
            if (machine != null)
            {
                CReport.Pin = machine.Pin ?? string.Empty;
                CReport.ModelCode = machine.ModelCode ?? string.Empty;
                CReport.ModelName = machine.ModelName ?? string.Empty;
                CReport.SerialNumber = machine.SerialNumber ?? string.Empty;
                CReport.CustomerCode = machine.CustomerCode ?? string.Empty;
                CReport.CustomerName = machine.CustomerName ?? string.Empty;
                CReport.CustomerAdNumber = machine.CustomerAdNumber ?? string.Empty;
                // Operating time arrives as text and is parsed with the invariant culture, then
                // truncated: "1234.7" becomes 1234. Unparsable or null text leaves the report's
                // default of -1.
                if (double.TryParse(machine.OperatingTime, NumberStyles.Float, CultureInfo.InvariantCulture, out double hours))
                {
                    CReport.OperatingTime = (int)hours;
                }
            }
            // The filled-in report is the baseline, so an untouched new report is not counted as
            // edited.
            _snapshot = TakeSnapshot();
            await Task.CompletedTask;
        }

        public async Task Load(long reportId)
        {
            var mgr = SQLiteManager.GetInstance();
            var report = await mgr.LoadObjectAsync<DBInstallationInspectionReport, InstallationInspectionReport>(reportId);
            Units.Clear();
            _deletedUnits.Clear();
            // A missing row gives an empty report and no units; units are loaded only for a report
            // that was found.
            CReport = report ?? new InstallationInspectionReport();
            if (report != null)
            {
                Units.AddRange(await mgr.LoadUnitCodes(reportId));
            }
            _snapshot = TakeSnapshot();
        }

        /// <summary>
        /// A new unit list replaces the old one; units already stored are marked deleted.
        /// </summary>
        public void SetRemanUnitData(IList<ResponseModelRemanUnitSearch.Data> units)
        {
            // Only units that have a stored row move to _deletedUnits, marked Deleted, so Store
            // writes their deletion; units never stored are just dropped. This must run before
            // Units.Clear because it reads the old list.
            _deletedUnits.AddRange(Units.Where(x => x.PrimaryKey != 0).Select(x => { x.Deleted = true; return x; }));
            Units.Clear();
            // A null search result is treated as an empty list. The new units have no primary key
            // until Store inserts them.
            Units.AddRange((units ?? new List<ResponseModelRemanUnitSearch.Data>()).Select(x => new UnitCodes
            {
                CreateDate = DateTime.Now,
                UnitCode = x.UnitCode,
                UnitName = x.UnitName,
            }));
        }

        public async Task<string> GetUnitCode(string unitName)
        {
            await Task.CompletedTask;
            // Exact, case-sensitive match on the name; the result is null when no unit has that
            // name.
            return Units.FirstOrDefault(x => string.Equals(x.UnitName, unitName))?.UnitCode;
        }

        public async Task UpdateUnitData(string unitCode)
        {
            CReport.UnitCd = unitCode ?? string.Empty;
            // UnitType is the unit's position in Units, or -1 when the code is null or not found:
            // with units A, B, C, choosing B's code gives 1.
            CReport.UnitType = Units.FindIndex(x => string.Equals(x.UnitCode, unitCode));
            await Task.CompletedTask;
        }

        /// <summary>
        /// A scanned part number and serial number; the key says whether it is the removed part or
        /// the installed one. The date is today's unless one was chosen.
        /// </summary>
        public void SetPartsData(string partsNo, string partsSerialNumber, string navigationKey)
        {
            // A key that matches neither constant changes nothing.
            if (navigationKey == InstallationReportCreatePageViewModel.RemovePartsDataKey)
            {
                CReport.RemovePartsNo = partsNo;
                CReport.RemovePartsSerialNumber = partsSerialNumber;
                // A date already set is kept; only an unset (default) date becomes today.
                if (CReport.RemoveDate == default(DateTime))
                {
                    CReport.RemoveDate = DateTime.Today;
                }
            }
            else if (navigationKey == InstallationReportCreatePageViewModel.InstallPartsDataKey)
            {
                CReport.InstallPartsNo = partsNo;
                CReport.InstallPartsSerialNumber = partsSerialNumber;
                if (CReport.InstallDate == default(DateTime))
                {
                    CReport.InstallDate = DateTime.Today;
                }
            }
        }

        public bool IsReportEdited()
        {
            return !string.Equals(_snapshot, TakeSnapshot());
        }

        public async Task<bool> SaveTemporary()
        {
            // The draft flag is set before storing. If Store fails the snapshot is not retaken, so
            // the report still reads as edited.
            CReport.IsTemporary = true;
            if (!await Store())
            {
                return false;
            }
            _snapshot = TakeSnapshot();
            return true;
        }

        public async Task Delete()
        {
            // Id 0 means the report was never stored, so there is nothing to mark deleted.
            if (CReport.Id == 0)
            {
                return;
            }
            CReport.IsDeleted = true;
            // Store skips units that were never stored, so only stored unit rows receive the flag.
            Units.ForEach(x => x.Deleted = true);
            await Store();
            _snapshot = TakeSnapshot();
        }

        /// <summary>
        /// The upload: the report is kept as a draft, then registered (it has no photos); the
        /// server's report number becomes the ReportId. On an error the caller's handler runs.
        /// </summary>
        public async Task<bool> Save(InstallationReportCreatePageViewModel vm, RestManager.OnRestErrored onErrored, bool canSendLocationInfo)
        {
            // The draft is stored first, so the report has a local Id to pass to the registration
            // operation.
            if (!await SaveTemporary())
            {
                return false;
            }
            var r = CReport;
            var args = new RemanInstallPartsReportRegistrationOperation.Args.Builder()
                .SetReportNo(r.ReportId)
                .SetModel(r.ModelCode)
                .SetSerialNo(r.SerialNumber)
                .SetPinVin(r.Pin)
                .SetModelNm(r.ModelName)
                .SetOperationTm(r.OperatingTime)
                .SetUnitCd(r.UnitCd)
                .SetRemovalPartsDt(r.RemoveDate)
                .SetRemovalPartsNo(r.RemovePartsNo)
                .SetRemovalPartsSerialNo(r.RemovePartsSerialNumber)
                .SetInstallPartsDt(r.InstallDate)
                .SetInstallPartsNo(r.InstallPartsNo)
                .SetInstallPartsSerialNo(r.InstallPartsSerialNumber)
                .Build();
            var op = new RemanInstallPartsReportRegistrationOperation(r.Id, args);
            // The callback writes the server's report number and clears the draft flag on the
            // report captured as r.
            op.OnRegisteredAsync += (primaryKey, reportId) =>
            {
                r.ReportId = reportId;
                r.IsTemporary = false;
                return Task.CompletedTask;
            };
            // After a successful registration Store runs again, so the new ReportId and the
            // cleared draft flag reach the local row; a failed store returns false.
            if (await ReportUpload.RunAsync(new List<RestOperation> { op }, onErrored) && !await Store())
            {
                return false;
            }
            _snapshot = TakeSnapshot();
            return true;
        }

        /// <summary>
        /// Writes the report row, takes its returned key as CReport.Id, then writes each unit under
        /// that key and records the unit's own returned key. A negative key means failure and
        /// returns at once, leaving rows already written in place.
        /// </summary>
        private async Task<bool> Store()
        {
            var mgr = SQLiteManager.GetInstance();
            var id = await mgr.UpdateObjectAsync<DBInstallationInspectionReport, InstallationInspectionReport>(CReport);
            if (id < 0)
            {
                return false;
            }
            CReport.Id = id;
            // Units and removed units go through together; a deleted unit that was never stored is
            // skipped, so no row is created just to be marked deleted.
            foreach (var unit in Units.Concat(_deletedUnits).Where(x => x.PrimaryKey != 0 || !x.Deleted))
            {
                unit.ParentPrimaryKey = id;
                var key = await mgr.UpdateObjectAsync<DBUnitCodes, UnitCodes>(unit);
                if (key < 0)
                {
                    return false;
                }
                unit.PrimaryKey = key;
            }
            return true;
        }

        private string TakeSnapshot()
        {
            // The row form is serialized, so only fields mapped in ToDBObject take part in edit
            // detection.
            return JsonConvert.SerializeObject(CReport.ToDBObject());
        }
    }
}
