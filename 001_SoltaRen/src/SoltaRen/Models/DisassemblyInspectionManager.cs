/*
 * Keeps one shared disassembly report, its photo list with a current photo, and the rows for the
 * received core. It moves this state between the page, the local SQLite database and the upload
 * service. Deleted photos stay in the list marked IsDeleted, so counts, the current photo and
 * uploads filter them out. Core rows replaced by UpdateCoreData move to a separate list until
 * Store writes them as deleted. Edit detection combines a parts-changed flag with a comparison
 * against a report clone taken after each create, load, save or delete, and the core product code
 * is also passed to ClassCodeManager when it is set or loaded.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using Reactive.Bindings;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using SoltaRen.Network.Operations;
using SoltaRen.Utils;
using SoltaRen.ViewModels;
using MasterReInspectionItem = SoltaRen.Data.MasterReInspectionItem;
using MasterRemanParts = SoltaRen.Data.MasterRemanParts;

namespace SoltaRen.Models
{
    /// <summary>
    /// The disassembly report being edited (CSR5 read mode / CS06 manual input) with its photos
    /// (RemanPartMaster, from the camera or the gallery).
    /// </summary>
    public class DisassemblyInspectionManager
    {
        /// <summary>
        /// The constructor is private, so every page works on this single report.
        /// </summary>
        public static DisassemblyInspectionManager Instance { get; } = new DisassemblyInspectionManager();

        public DisassemblyInspectionReport CReport { get; private set; } = new DisassemblyInspectionReport();

        public RemanPartMaster CParts { get; set; }

        /// <summary>Photos in display order; deleted ones stay marked IsDeleted.</summary>
        public ObservableCollection<RemanPartMaster> CPartsList { get; } = new ObservableCollection<RemanPartMaster>();

        public InspectionStatus Status { get; } = new InspectionStatus();

        /// <summary>Core of the receive report the disassembly refers to.</summary>
        public List<DisassemblyInspectionCoreType> ReceiveCoreType { get; } = new List<DisassemblyInspectionCoreType>();

        /// <summary>
        /// UpdateStatus increments this every time, so bound views get a change notification even
        /// when the counts stay the same.
        /// </summary>
        public ReactiveProperty<int> DisplayInvalidator { get; } = new ReactiveProperty<int>();

        /// <summary>
        /// Stored core rows replaced by UpdateCoreData are kept here so that Store can write their
        /// Deleted flag.
        /// </summary>
        private readonly List<DisassemblyInspectionCoreType> _deletedCoreTypes = new List<DisassemblyInspectionCoreType>();
        /// <summary>
        /// A clone of the report at the last baseline; IsReportEdited compares CReport against it.
        /// </summary>
        private DisassemblyInspectionReport _backup;

        private DisassemblyInspectionManager()
        {
            // Reset takes the first clone, so IsReportEdited is false before anything is created
            // or loaded.
            Reset();
        }

        /// <summary>The core names the core picker offers (the names GetCoreCode resolves).</summary>
        public IList<string> CoreNames => SQLiteManager.GetInstance().GetRemanClassMasterAll().Select(x => x.CoreProductNm).Distinct().ToList();

        public static async Task<string> GetCoreCode(string coreName)
        {
            return await SQLiteManager.GetInstance().GetRemanCoreProductCd(coreName);
        }

        public async Task UpdateRemanClass(string coreProductCode)
        {
            CReport.CoreProductCd = coreProductCode;
            // The code is only held in memory here and in ClassCodeManager; it reaches the
            // database in Store.
            ClassCodeManager.GetInstance().SetCoreProductCode(coreProductCode);
            await Task.CompletedTask;
        }

        public async Task Create(string inspectionCategory, SearchPageViewModelBase.MachineSearchResult machine)
        {
            Reset();
            CReport.InspectionCategory = inspectionCategory;
            CReport.ReportType = ReportUpload.ReportTypeOf(inspectionCategory);
            CReport.InspectionDate = DateTime.Now;
            CReport.DisassemblyDate = DateTime.Now;
            // This follows the same rule as the core report: it is false only when a machine is
            // given whose PIN, model code and serial number are all empty.
            CReport.Draviria = machine == null || !string.IsNullOrEmpty(machine.Pin) ||
                               !string.IsNullOrEmpty(machine.ModelCode) || !string.IsNullOrEmpty(machine.SerialNumber);
            if (machine != null)
            {
                SetParameters(machine);
                // Operating time is parsed here because the private SetParameters overload does
                // not copy it. Text that does not parse leaves the value unset.
                if (double.TryParse(machine.OperatingTime, NumberStyles.Float, CultureInfo.InvariantCulture, out double hours))
                {
                    CReport.OperatingTime = (int)hours;
                }
            }
            // Taking the clone after the initial values means a new report counts as unedited
            // until the user changes it.
            _backup = CReport.Clone();
            await Task.CompletedTask;
        }

        public async Task Load(long reportId, string reportCategoryCode)
        {
            Reset();
            var mgr = SQLiteManager.GetInstance();
            var report = await mgr.LoadObjectAsync<DBDisassemblyInspectionReport, DisassemblyInspectionReport>(reportId);
            if (report == null)
            {
                return;
            }
            CReport = report;
            // The stored core product code is sent to ClassCodeManager, as UpdateRemanClass does
            // when the code is set.
            ClassCodeManager.GetInstance().SetCoreProductCode(report.CoreProductCd);
            foreach (var parts in (await mgr.LoadRemanPartMaster(reportId)).OrderBy(x => x.OrderNumber))
            {
                CPartsList.Add(parts);
            }
            ReceiveCoreType.AddRange(await mgr.LoadDisassemblyInspectionCoreType(reportId));
            // The first photo that is not deleted becomes current, or null if every photo is
            // deleted.
            CParts = CPartsList.FirstOrDefault(x => !x.IsDeleted);
            UpdateStatus();
            // UpdateStatus does not touch this flag, so it is cleared here to make a freshly
            // loaded report count as unedited.
            Status.IsChangeParts = false;
            _backup = CReport.Clone();
        }

        public void Reset()
        {
            CReport = new DisassemblyInspectionReport();
            CParts = null;
            CPartsList.Clear();
            ReceiveCoreType.Clear();
            _deletedCoreTypes.Clear();
            UpdateStatus();
            Status.IsChangeParts = false;
            _backup = CReport.Clone();
        }

        public bool IsReportEdited()
        {
            // Photo changes are tracked by the flag and report fields by comparison with the
            // clone; either one marks the report as edited.
            return Status.IsChangeParts || DisassemblyInspectionReport.IsChanged(_backup, CReport);
        }

        public void ReloadReportInfo(DisassemblyReportCreatePageViewModel vm)
        {
            CReport.MainPartsThumbnailPath = CParts?.ImgPathThumbnail ?? string.Empty;
            CReport.MainPartsTnumbnailRotateDegrees = CParts?.RotateDegrees ?? 0;
            UpdateStatus();
        }

        /// <summary>
        /// A photo imported from the gallery; it gets the next order number.
        /// </summary>
        public void AddPart(RemanPartMaster parts)
        {
            // The next order number is one more than the highest in the list, with deleted entries
            // included. For example, orders 1, 2 and 4 give 5.
            parts.OrderNumber = CPartsList.Count == 0 ? 1 : CPartsList.Max(x => x.OrderNumber) + 1;
            CPartsList.Add(parts);
            // The new photo becomes current only when no photo is current; otherwise the current
            // one stays.
            if (CParts == null)
            {
                CParts = parts;
            }
            Status.IsChangeParts = true;
            UpdateStatus();
        }

        /// <summary>
        /// Marks the current part deleted; it stays in the list with its order number.
        /// </summary>
        public void DeletePart()
        {
            if (CParts == null)
            {
                return;
            }
            CParts.IsDeleted = true;
            // The list may hold a clone of the current part, so the entry with the same order
            // number is marked deleted too.
            var same = CPartsList.FirstOrDefault(x => x.OrderNumber == CParts.OrderNumber);
            if (same != null)
            {
                same.IsDeleted = true;
            }
            Status.IsChangeParts = true;
            UpdateStatus();
        }

        /// <summary>
        /// The lists hold clones of the edited parts, so parts are matched by order number.
        /// </summary>
        public int IndexOf(RemanPartMaster parts)
        {
            // Returns -1 for a null part or when no entry has the same order number.
            return parts == null ? -1 : CPartsList.ToList().FindIndex(x => x.OrderNumber == parts.OrderNumber);
        }

        public void SetCurrentTo(int index)
        {
            // A deleted or out-of-range index falls back to the first photo that is not deleted,
            // or to null when none is left.
            if (0 <= index && index < CPartsList.Count && !CPartsList[index].IsDeleted)
            {
                CParts = CPartsList[index];
            }
            else
            {
                CParts = CPartsList.FirstOrDefault(x => !x.IsDeleted);
            }
        }

        /// <summary>
        /// Photos in class order, then in the order they were taken.
        /// </summary>
        public async Task SortParts()
        {
            // Photos are sorted ordinally by class code, with null treated as empty, so
            // unclassified photos come first; ties keep order-number order. For example, classes
            // "B", null and "A" become null, "A", "B".
            var sorted = CPartsList.OrderBy(x => x.ClassCode ?? string.Empty, StringComparer.Ordinal)
                .ThenBy(x => x.OrderNumber).ToList();
            // The list is refilled in place because it is a get-only collection that views
            // observe. Order numbers keep their values and are not renumbered.
            CPartsList.Clear();
            foreach (var parts in sorted)
            {
                CPartsList.Add(parts);
            }
            await Task.CompletedTask;
        }

        /// <summary>
        /// The received core: its code and name from the acceptance inspection master.
        /// </summary>
        public void UpdateCoreData(string coreCode)
        {
            // Stored core rows (non-zero key) are marked deleted and kept for Store. Rows that
            // were never stored are simply dropped.
            foreach (var coreType in ReceiveCoreType.Where(x => x.PrimaryKey != 0))
            {
                coreType.Deleted = true;
                _deletedCoreTypes.Add(coreType);
            }
            ReceiveCoreType.Clear();
            // This builds one row per matching core code, named from the first master entry. An
            // unknown code leaves the list empty.
            ReceiveCoreType.AddRange(SQLiteManager.GetInstance()
                .LoadObjects<DBMasterReInspectionItem, MasterReInspectionItem>()
                .Where(x => string.Equals(x.CoreCode, coreCode))
                .GroupBy(x => x.CoreCode)
                .Select(x => new DisassemblyInspectionCoreType
                {
                    CreateDate = DateTime.Now,
                    CoreCode = x.Key,
                    CoreName = x.First().CoreName,
                }));
        }

        /// <summary>
        /// True when a class the master marks required for the core product has no photo.
        /// </summary>
        public bool ValidateCheck()
        {
            // Required classes are the master rows for the report's core product whose Required
            // value is "1".
            var required = SQLiteManager.GetInstance()
                .LoadObjects<DBMasterRemanParts, MasterRemanParts>()
                .Where(x => string.Equals(x.CoreProductCd, CReport.CoreProductCd) && string.Equals("1", x.Required))
                .Select(x => x.ClassSerial);
            var taken = CPartsList.Where(x => !x.IsDeleted).Select(x => x.ClassCode).ToList();
            // True means a required class is missing; photos marked deleted do not count. For
            // example, required classes A and B with only A photographed gives true.
            return required.Any(x => !taken.Contains(x));
        }

        public void SetParameters(ResponseModelCommonHeldMachineSearch.Data machine)
        {
            // This public overload copies only identity and customer fields; Create uses the
            // private overload for search results.
            CReport.Pin = machine.Pin ?? string.Empty;
            CReport.ModelCode = machine.ModelCode ?? string.Empty;
            CReport.ModelName = machine.ModelName ?? string.Empty;
            CReport.SerialNumber = machine.SerialNumber ?? string.Empty;
            CReport.CustomerCode = machine.CustomerCode ?? string.Empty;
            CReport.CustomerName = machine.CustomerName ?? string.Empty;
            CReport.CustomerAdNumber = machine.CustomerAdNumber ?? string.Empty;
        }

        private void SetParameters(SearchPageViewModelBase.MachineSearchResult machine)
        {
            CReport.Pin = machine.Pin ?? string.Empty;
            CReport.ModelCode = machine.ModelCode ?? string.Empty;
            CReport.ModelName = machine.ModelName ?? string.Empty;
            CReport.SerialNumber = machine.SerialNumber ?? string.Empty;
            CReport.CustomerCode = machine.CustomerCode ?? string.Empty;
            CReport.CustomerName = machine.CustomerName ?? string.Empty;
            CReport.CustomerAdNumber = machine.CustomerAdNumber ?? string.Empty;
        }

        public void SetDeliveryParameters(string orderNo, string partsNo)
        {
            // A null argument leaves its field unchanged, while an empty string still overwrites
            // it.
            if (orderNo != null)
            {
                CReport.OrderNo = orderNo;
            }
            if (partsNo != null)
            {
                CReport.PartsNo = partsNo;
            }
        }

        public async Task<bool> SaveTemporary()
        {
            CReport.IsTemporary = true;
            if (!await Store())
            {
                return false;
            }
            // The clone is retaken only after a successful write, so a failed save keeps the
            // report counted as edited.
            _backup = CReport.Clone();
            return true;
        }

        public async Task Delete()
        {
            // A report that was never stored has no rows to mark, so nothing is written.
            if (CReport.Id == 0)
            {
                return;
            }
            CReport.IsDeleted = true;
            // Every photo and core row is marked deleted before Store. Store skips the ones that
            // were never written, because they have no row to update.
            foreach (var parts in CPartsList)
            {
                parts.IsDeleted = true;
            }
            ReceiveCoreType.ForEach(x => x.Deleted = true);
            await Store();
            _backup = CReport.Clone();
        }

        /// <summary>
        /// The upload, as for the core report: draft, photos without FileId, then the report; the
        /// report number becomes the ReportId.
        /// </summary>
        public async Task<bool> Save(DisassemblyReportCreatePageViewModel vm, RestManager.OnRestErrored onErrored, bool canSendLocationInfo)
        {
            if (!await SaveTemporary())
            {
                return false;
            }

            var photos = CPartsList.Where(x => !x.IsDeleted).ToList();
            var files = new List<RestOperation>();
            // Photos that already have a FileId are not uploaded again. Each upload writes its
            // returned id back onto its photo in memory.
            foreach (var p in photos.Where(x => string.IsNullOrEmpty(x.FileId)))
            {
                files.Add(ReportUpload.FileOperation(p.ImgPathMain, p.RotateDegrees, id => p.FileId = id));
            }
            // A failed file upload stops here before registration. Ids from uploads that did
            // succeed stay in memory only until the next store.
            if (!await ReportUpload.RunAsync(files, onErrored))
            {
                return true;
            }

            var r = CReport;
            var args = new GarteLixShotRemanReportRegistrationOperation.Args.Builder()
                .SetReportNo(r.ReportId)
                .SetModel(r.ModelCode)
                .SetSerialNo(r.SerialNumber)
                .SetPinVin(r.Pin)
                .SetModelNm(r.ModelName)
                .SetOperationTm(r.OperatingTime)
                .SetComment(r.Comment)
                .SetReportType(r.ReportType)
                .SetOrderNo(r.OrderNo)
                .SetFactoryManageNo(r.FactoryManageNo)
                .SetCoreProductCd(r.CoreProductCd)
                .SetPartsNo(r.PartsNo)
                .SetAccepedPartsNo(r.AcceptedPartsNo)
                .SetPartsSerialNo(r.PartsSerialNumber)
                .SetNumber(ReportUpload.ToInt(r.Number))
                .SetOriginalReportNo(r.OriginalReportNo)
                .SetDisassemblyDt(r.DisassemblyDate)
                .SetDisassemblyType(r.DisassemblyType)
                .SetSalesOfficeNm(r.SalesOfficeName)
                .SetInvoiceNo(r.InvoiceNo)
                .SetDisassemblyLocation(r.DisassemblyLocation)
                .Build();
            var photoArgs = photos.Select(x => new GarteLixShotRemanReportRegistrationOperation.PhotoArgs.Builder()
                    .SetOrderNo(x.OrderNumber)
                    .SetCoreProductCd(string.IsNullOrEmpty(x.CoreProductCode) ? r.CoreProductCd : x.CoreProductCode)
                    .SetFileId(x.FileId)
                    .SetClassCd(x.ClassCode)
                    .SetImgNm(x.ImgNameMain)
                    .SetStatusCd(x.StatusCode)
                    .SetComment(x.Comment)
                    .SetCommentCd(x.CommentCode)
                    .SetDisplayFlg(1)
                    .Build())
                .ToArray();
            var op = new GarteLixShotRemanReportRegistrationOperation(r.Id, args, photoArgs, null);
            // On registration, the server's number replaces ReportId and the draft flag is
            // cleared; the Store below writes both changes.
            op.OnRegisteredAsync += (primaryKey, reportId) =>
            {
                r.ReportId = reportId;
                r.IsTemporary = false;
                return Task.CompletedTask;
            };
            var registered = await ReportUpload.RunAsync(new List<RestOperation> { op }, onErrored);
            // Store runs whether or not registration succeeded, so new FileIds are kept. False is
            // returned only when registration succeeded and the local write failed.
            if (!await Store() && registered)
            {
                return false;
            }
            // The clone is retaken after the final store, so a saved report counts as unedited.
            _backup = CReport.Clone();
            return true;
        }

        /// <summary>
        /// RemanPartMaster.ToDBObject leaves FileId out, so it is added to the row here.
        /// </summary>
        private async Task<bool> Store()
        {
            var mgr = SQLiteManager.GetInstance();
            // The report is written first because its id is the parent key of every photo and core
            // row. The first negative id returned stops the method with false, leaving later rows
            // unwritten.
            var id = await mgr.UpdateObjectAsync<DBDisassemblyInspectionReport, DisassemblyInspectionReport>(CReport);
            if (id < 0)
            {
                return false;
            }
            CReport.Id = id;
            // Photos deleted before they were ever stored are skipped. Stored photos are rewritten
            // so that their IsDeleted flag reaches the database.
            foreach (var parts in CPartsList.Where(x => x.Id != 0 || !x.IsDeleted))
            {
                parts.ReportPrimaryKey = id;
                var partsId = await mgr.UpdateObjectAsync<DBRemanPartMaster, SavablePart>(new SavablePart(parts));
                if (partsId < 0)
                {
                    return false;
                }
                parts.Id = partsId;
            }
            // Current and replaced core rows are written together. A row marked deleted that has
            // no key was never stored, so it is skipped.
            foreach (var coreType in ReceiveCoreType.Concat(_deletedCoreTypes).Where(x => x.PrimaryKey != 0 || !x.Deleted))
            {
                coreType.ParentPrimaryKey = id;
                var key = await mgr.UpdateObjectAsync<DBDisassemblyInspectionCoreType, DisassemblyInspectionCoreType>(coreType);
                if (key < 0)
                {
                    return false;
                }
                coreType.PrimaryKey = key;
            }
            // The parts-changed flag is cleared only after every row has been written.
            Status.IsChangeParts = false;
            return true;
        }

        private void UpdateStatus()
        {
            // Only photos that are not deleted are counted, because deleted ones stay in the list.
            Status.PartsCount = CPartsList.Count(x => !x.IsDeleted);
            Status.ExistsParts = 0 < Status.PartsCount;
            DisplayInvalidator.Value += 1;
        }

        /// <summary>
        /// Wraps a part for UpdateObjectAsync so that the row it saves includes FileId.
        /// </summary>
        private class SavablePart : IDBSavable
        {
            private readonly RemanPartMaster _parts;

            public SavablePart(RemanPartMaster parts)
            {
                _parts = parts;
            }

            public DBObject ToDBObject()
            {
                // The part's own database row is reused, and only FileId is set on it.
                var row = (DBRemanPartMaster)_parts.ToDBObject();
                row.FileId = _parts.FileId;
                return row;
            }
        }
    }
}
