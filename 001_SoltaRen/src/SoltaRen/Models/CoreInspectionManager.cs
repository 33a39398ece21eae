/*
 * Holds one shared core report being edited, its photos split into three lists by capture category
 * code, and a current photo for each list. It moves that state between the page, the local SQLite
 * database and the upload service. Create and Load both begin with Reset, which finishes any
 * running inspection and empties every list. Edits go through AddPart, DeletePart and the
 * parameter setters. IsUpdated compares a JSON snapshot of the report and all parts against the
 * snapshot taken after the last create, load, save or delete. Save first stores a draft through
 * Store, then uploads photo files that lack a FileId, then registers the report and stores again.
 */
using System;
using System.Collections.Generic;
using System.Collections.ObjectModel;
using System.Globalization;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Model;
using Newtonsoft.Json;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using SoltaRen.Network.Operations;
using SoltaRen.Utils;
using SoltaRen.ViewModels;

namespace SoltaRen.Models
{
    /// <summary>
    /// The core return / total loss report being edited (CSR1 / CSR2) with its photos in three
    /// groups: "entire" (CPartsList), "parts" (CPartsList2) and "other" (CPartsList3).
    /// </summary>
    public class CoreInspectionManager
    {
        /// <summary>
        /// Stamped on every part added through AddPart as its report category.
        /// </summary>
        private const string ReportCategory = "00";

        /// <summary>
        /// The constructor is private, so this is the only instance and every page works on the
        /// same report.
        /// </summary>
        public static CoreInspectionManager Instance { get; } = new CoreInspectionManager();

        public Report CReport { get; private set; } = new Report();

        /// <summary>
        /// The current "entire" photo; ReloadReportInfo takes the main thumbnail and its rotation
        /// from it.
        /// </summary>
        public Parts CParts { get; set; }
        /// <summary>
        /// CParts2 is the current "parts" photo and CParts3 the current "other" photo; DeletePart
        /// acts on these.
        /// </summary>
        public Parts CParts2 { get; set; }
        public Parts CParts3 { get; set; }

        public ObservableCollection<Parts> CPartsList { get; } = new ObservableCollection<Parts>();
        public ObservableCollection<Parts> CPartsList2 { get; } = new ObservableCollection<Parts>();
        public ObservableCollection<Parts> CPartsList3 { get; } = new ObservableCollection<Parts>();

        /// <summary>
        /// Part count and the parts-changed flag, recomputed by UpdateStatus after each edit and
        /// cleared by a successful Store.
        /// </summary>
        public InspectionStatus Status { get; } = new InspectionStatus();

        /// <summary>
        /// "entire" and "parts" photos leave their list when deleted; they are kept here so the
        /// deletion reaches the database.
        /// </summary>
        private readonly List<Parts> _deletedParts = new List<Parts>();

        /// <summary>
        /// JSON of the report and all parts at the last baseline; IsUpdated compares the current
        /// JSON against it.
        /// </summary>
        private string _snapshot;

        /// <summary>The report's core (CoreProductCd), kept in its child table.</summary>
        private CoreInspectionCoreType _coreType;

        private CoreInspectionManager()
        {
            // The empty report is the first baseline, so IsUpdated is false before anything is
            // created or loaded.
            _snapshot = TakeSnapshot();
        }

        /// <summary>The core names the core picker offers (the names GetCoreCode resolves).</summary>
        public IList<string> CoreNames => SQLiteManager.GetInstance().LoadObjects<DBMasterReInspectionItem, SoltaRen.Data.MasterReInspectionItem>().Select(x => x.CoreName).Distinct().ToList();

        /// <summary>
        /// This is static because it reads only the local database by core name and does not touch
        /// the report being edited.
        /// </summary>
        public static async Task<string> GetCoreCode(string coreName)
        {
            return await SQLiteManager.GetInstance().GetCoreProductCd(coreName);
        }

        /// <summary>
        /// This only sets the field. Store later copies CoreProductCd into the core child row.
        /// </summary>
        public async Task SetCoreProductCode(string coreProductCode)
        {
            CReport.CoreProductCd = coreProductCode;
            await Task.CompletedTask;
        }

        /// <summary>
        /// A new report of the category. A machine from the search fills the machine fields; a
        /// result with no machine data means another manufacturer's machine.
        /// </summary>
        public async Task Create(string inspectionCategory, SearchPageViewModelBase.MachineSearchResult machine)
        {
            // Reset clears the previous report, lists, deleted parts and core row before the new
            // report is filled.
            Reset();
            CReport.InspectionCategory = inspectionCategory;
            CReport.ReportType = ReportUpload.ReportTypeOf(inspectionCategory);
            CReport.InspectionDate = DateTime.Now;
            // This is true when no machine is passed, or when the search result has a PIN, model
            // code or serial number. It is false only for a result in which all three are empty.
            CReport.Draviria = machine == null || !string.IsNullOrEmpty(machine.Pin) ||
                               !string.IsNullOrEmpty(machine.ModelCode) || !string.IsNullOrEmpty(machine.SerialNumber);
            if (machine != null)
            {
                SetParameters(machine);
            }
            // Retaking the snapshot after the initial values means a newly created report counts
            // as unchanged until the user edits it.
            _snapshot = TakeSnapshot();
            await Task.CompletedTask;
        }

        public async Task Load(long reportId, string reportCategoryCode)
        {
            Reset();
            var mgr = SQLiteManager.GetInstance();
            var report = await mgr.LoadObjectAsync<DBReport, Report>(reportId);
            // A missing row leaves the manager in the reset state set up above.
            if (report == null)
            {
                return;
            }
            CReport = report;
            // Keeping the first core row means Store later updates that row instead of inserting
            // another one.
            _coreType = (await mgr.LoadCoreInspectionCoreCode(reportId)).FirstOrDefault();
            CReport.CoreProductCd = _coreType?.CoreCode;
            // Parts are sorted by order number before being distributed to the lists. A part whose
            // capture code matches no list is dropped by the null-conditional call.
            foreach (var parts in (await mgr.LoadParts(reportId, reportCategoryCode)).OrderBy(x => x.OrderNumber))
            {
                ListOf(parts.CaptureCd)?.Add(parts);
            }
            CParts = CPartsList.FirstOrDefault();
            CParts2 = CPartsList2.FirstOrDefault();
            // Only the "other" list skips deleted parts when choosing its current part, because
            // DeletePart keeps deleted "other" parts in that list.
            CParts3 = CPartsList3.FirstOrDefault(x => !x.IsDeleted);
            UpdateStatus();
            _snapshot = TakeSnapshot();
        }

        public void StartInspection(CoreReportCreatePageViewModel vm)
        {
            // The start time is set only once, so a reopened report that already has one keeps it.
            if (CReport.InspectionStart == default(DateTime))
            {
                // Setting the start time changes the snapshot. If nothing had been edited before,
                // the snapshot is retaken so that opening the page alone does not count as an
                // edit.
                var unchanged = !IsUpdated();
                CReport.InspectionStart = DateTime.Now;
                if (unchanged)
                {
                    _snapshot = TakeSnapshot();
                }
            }
            // The inspection is started with the report's stored elapsed milliseconds.
            InspectionManager.Instance.StartInspection(vm, CReport.InspectionMilliseconds, true);
        }

        public void Reset()
        {
            // The running inspection is finished and its running flag cleared before the report is
            // replaced.
            InspectionManager.Instance.FinishInspection();
            InspectionManager.Instance.IsRunning.Value = false;
            CReport = new Report();
            CParts = CParts2 = CParts3 = null;
            CPartsList.Clear();
            CPartsList2.Clear();
            CPartsList3.Clear();
            _deletedParts.Clear();
            _coreType = null;
            Status.IsChangeParts = false;
            UpdateStatus();
            _snapshot = TakeSnapshot();
        }

        public bool IsCreated()
        {
            // Id stays 0 until Store writes the report and receives a database id.
            return CReport.Id == 0;
        }

        public bool IsUpdated()
        {
            return !string.Equals(_snapshot, TakeSnapshot());
        }

        public void AddPart(Parts parts)
        {
            var list = ListOf(parts.CaptureCd);
            if (list == null)
            {
                return;
            }
            // The next order number is one more than the highest in the list, not Count + 1, so
            // numbers stay unique after removals. For example, orders 1, 2 and 4 give 5.
            parts.OrderNumber = list.Count == 0 ? 1 : list.Max(x => x.OrderNumber) + 1;
            parts.ReportCategory = ReportCategory;
            list.Add(parts);
            // The report page goes on showing the photo it showed (its current one); a first photo becomes current.
            if (list.Count(x => !x.IsDeleted) == 1)
            {
                SetCurrent(parts.CaptureCd, parts);
            }
            Status.IsChangeParts = true;
            UpdateStatus();
        }

        /// <summary>
        /// Deletes the current part of the category. "other" parts stay in their list marked
        /// deleted; the others leave the list and the first remaining one becomes current.
        /// </summary>
        public void DeletePart(string captureCategory)
        {
            var list = ListOf(captureCategory);
            // Only the current part can be deleted. An unknown category, or one with no current
            // part, returns without changes.
            var parts = CurrentOf(captureCategory);
            if (list == null || parts == null)
            {
                return;
            }
            parts.IsDeleted = true;
            if (captureCategory == Consts.CaptureCategory.Codes.other)
            {
                // The list entry with the same order number may be a different object from the
                // current part, so it is marked deleted too.
                var same = list.FirstOrDefault(x => x.OrderNumber == parts.OrderNumber);
                if (same != null)
                {
                    same.IsDeleted = true;
                }
                // The first "other" part that is not deleted becomes current, or null when none is
                // left.
                SetCurrent(captureCategory, list.FirstOrDefault(x => !x.IsDeleted));
            }
            else
            {
                // The removed part is still included in AllParts through _deletedParts, so both
                // the snapshot and Store see it with IsDeleted set.
                list.Remove(parts);
                _deletedParts.Add(parts);
                SetCurrent(captureCategory, list.FirstOrDefault());
            }
            Status.IsChangeParts = true;
            UpdateStatus();
        }

        public int IndexOf(Parts parts)
        {
            if (parts == null)
            {
                return -1;
            }
            var list = ListOf(parts.CaptureCd);
            if (list == null)
            {
                return -1;
            }
            var index = list.IndexOf(parts);
            // When the exact object is not in the list, the method returns the position of the
            // entry with the same order number, or -1 if none matches.
            return 0 <= index ? index : list.ToList().FindIndex(x => x.OrderNumber == parts.OrderNumber);
        }

        public void SetCurrentTo(int index, string captureCategory)
        {
            var list = ListOf(captureCategory);
            if (list == null || list.Count == 0)
            {
                return;
            }
            // An index outside the list falls back to the first entry. For example, index 5 in a
            // list of three selects list[0].
            SetCurrent(captureCategory, (0 <= index && index < list.Count) ? list[index] : list[0]);
        }

        /// <summary>
        /// Back on the page: the main thumbnail follows the current "entire" photo.
        /// </summary>
        public async Task ReloadReportInfo(CoreReportCreatePageViewModel vm)
        {
            // With no current "entire" photo, the thumbnail path is cleared and its rotation set
            // to 0.
            CReport.MainPartsThumbnailPath = CParts?.ImgPathThumbnail ?? string.Empty;
            CReport.MainPartsTnumbnailRotateDegrees = CParts?.RotateDegrees ?? 0;
            UpdateStatus();
            await Task.CompletedTask;
        }

        public void SetParameters(ResponseModelCommonHeldMachineSearch.Data machine)
        {
            // This overload copies only the identity and customer fields, and replaces each null
            // with an empty string.
            CReport.Pin = machine.Pin ?? string.Empty;
            CReport.ModelCode = machine.ModelCode ?? string.Empty;
            CReport.ModelName = machine.ModelName ?? string.Empty;
            CReport.SerialNumber = machine.SerialNumber ?? string.Empty;
            CReport.CustomerCode = machine.CustomerCode ?? string.Empty;
            CReport.CustomerName = machine.CustomerName ?? string.Empty;
            CReport.CustomerAdNumber = machine.CustomerAdNumber ?? string.Empty;
        }

        public void SetParameters(SearchPageViewModelBase.MachineSearchResult machine)
        {
            CReport.Pin = machine.Pin ?? string.Empty;
            CReport.ModelCode = machine.ModelCode ?? string.Empty;
            CReport.ModelName = machine.ModelName ?? string.Empty;
            CReport.SerialNumber = machine.SerialNumber ?? string.Empty;
            CReport.CustomerCode = machine.CustomerCode ?? string.Empty;
            CReport.CustomerName = machine.CustomerName ?? string.Empty;
            CReport.CustomerAdNumber = machine.CustomerAdNumber ?? string.Empty;
            // Operating time is parsed culture-invariantly and truncated toward zero, so "1234.9"
            // becomes 1234. Text that does not parse leaves the previous value unchanged.
            if (double.TryParse(machine.OperatingTime, NumberStyles.Float, CultureInfo.InvariantCulture, out double hours))
            {
                CReport.OperatingTime = (int)hours;
            }
            CReport.AlarmInformation = machine.AlarmInformation ?? string.Empty;
            // The alarm flag depends on whether alarm text exists, while the retroactive flag is
            // copied directly from HasRetroactive.
            CReport.ExistsAlarmInformation = !string.IsNullOrEmpty(machine.AlarmInformation);
            CReport.AlarmCount = machine.AlarmCount;
            CReport.RetroactiveInformation = machine.RetroactiveInformation ?? string.Empty;
            CReport.ExistsRetroactiveInformation = machine.HasRetroactive;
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

        /// <summary>
        /// Writes the report and its photos (deleted ones marked) to the local database as a
        /// draft.
        /// </summary>
        public async Task<bool> SaveTemporary()
        {
            // Every draft save sets the end time and takes the elapsed time from the running
            // inspection.
            CReport.IsTemporary = true;
            CReport.InspectionEnd = DateTime.Now;
            CReport.InspectionMilliseconds = InspectionManager.Instance.ElapsedMilliseconds;
            if (!await Store())
            {
                return false;
            }
            // The baseline is retaken only after a successful write, so a failed save still
            // reports unsaved changes.
            _snapshot = TakeSnapshot();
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
            // AllParts includes parts removed earlier, so every row tied to the report is marked
            // deleted before Store writes them.
            foreach (var parts in AllParts())
            {
                parts.IsDeleted = true;
            }
            await Store();
            _snapshot = TakeSnapshot();
        }

        /// <summary>
        /// The upload: the report is kept as a draft first, then every photo without a FileId is
        /// registered, then the report; the server's report number becomes the ReportId. On an
        /// error the caller's handler runs. False only when the local save failed.
        /// </summary>
        public async Task<bool> Save(CoreReportCreatePageViewModel vm, RestManager.OnRestErrored onErrored, bool canSendLocationInfo)
        {
            if (!await SaveTemporary())
            {
                return false;
            }

            var photos = AllParts().Where(x => !x.IsDeleted).ToList();
            var files = new List<RestOperation>();
            // Photos that already have a FileId from an earlier attempt are not uploaded again.
            // Each upload writes its returned id back onto its part in memory.
            foreach (var parts in photos.Where(x => string.IsNullOrEmpty(x.FileId)))
            {
                files.Add(ReportUpload.FileOperation(parts.ImgPathMain, parts.RotateDegrees, id => parts.FileId = id));
            }
            // A failed file upload stops here before registration. FileIds set by uploads that did
            // succeed are not stored at this point, though a later Save skips those photos.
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
                .SetShipmentDt(r.ShipmentDt)
                .SetReportType(r.ReportType)
                .SetOrderNo(r.OrderNo)
                .SetReturnType(r.ReturnType)
                .SetRemanCenter(r.RemanCenter)
                .SetCoreProductCd(r.CoreProductCd)
                .SetFirNo(r.FirNo)
                .SetRemanProductNo(r.ProductNo)
                .SetPartsNo(r.PartsNo)
                .SetPartsSerialNo(r.PartsSerialNumber)
                .SetExchangeReason(r.ExchangeReason)
                .SetNumber(ReportUpload.ToInt(r.Number))
                .Build();
            // An empty ClassCode is replaced by the photo's capture code, so every photo is sent
            // with a class.
            var photoArgs = photos.Select(x => new GarteLixShotRemanReportRegistrationOperation.PhotoArgs.Builder()
                    .SetOrderNo(x.OrderNumber)
                    .SetCoreProductCd(r.CoreProductCd)
                    .SetFileId(x.FileId)
                    .SetClassCd(string.IsNullOrEmpty(x.ClassCode) ? x.CaptureCd : x.ClassCode)
                    .SetImgNm(x.ImgNameMain)
                    .SetStatusCd(x.StatusCode)
                    .SetComment(x.Comment)
                    .SetDisplayFlg(x.IsDisplay ? 1 : 0)
                    .Build())
                .ToArray();
            var op = new GarteLixShotRemanReportRegistrationOperation(r.Id, args, photoArgs, null);
            // On registration, the server's number replaces ReportId and the draft flag is cleared
            // in memory. The Store below writes these changes to the database.
            op.OnRegisteredAsync += (primaryKey, reportId) =>
            {
                r.ReportId = reportId;
                r.IsTemporary = false;
                return Task.CompletedTask;
            };
            var registered = await ReportUpload.RunAsync(new List<RestOperation> { op }, onErrored);

            // The FileIds, and on success the report number, are kept locally.
            if (registered && !await Store())
            {
                return false;
            }
            // After a failed registration the FileIds are still stored, but the result of that
            // write does not change the return value.
            if (!registered)
            {
                await Store();
            }
            _snapshot = TakeSnapshot();
            return true;
        }

        /// <summary>
        /// An E27 error means the report was registered but the mail could not be sent; the
        /// message carries "ReportNo=&lt;number&gt;". That number becomes the ReportId.
        /// </summary>
        public async Task<string> OnReportRegisteredMailError(string errorMessage)
        {
            // The pattern allows optional spaces after "=" and then letters, digits and hyphens.
            // For example, "... ReportNo= AB-12" yields "AB-12". Without a match the method
            // returns an empty string and changes nothing.
            var match = Regex.Match(errorMessage ?? string.Empty, @"ReportNo=\s*([0-9A-Za-z\-]+)");
            if (!match.Success)
            {
                return string.Empty;
            }
            CReport.ReportId = match.Groups[1].Value;
            CReport.IsTemporary = false;
            await Store();
            _snapshot = TakeSnapshot();
            return CReport.ReportId;
        }

        /// <summary>
        /// The report is written first because its id is the parent key of the core row and of
        /// every part. The first negative id returned by the database stops the method with false,
        /// leaving later rows unwritten.
        /// </summary>
        private async Task<bool> Store()
        {
            var mgr = SQLiteManager.GetInstance();
            var id = await mgr.UpdateObjectAsync<DBReport, Report>(CReport);
            if (id < 0)
            {
                return false;
            }
            CReport.Id = id;
            // A core row is created the first time the report is stored; after that the same row
            // is updated.
            var coreType = _coreType ?? new CoreInspectionCoreType { CreateDate = DateTime.Now };
            coreType.ParentPrimaryKey = id;
            coreType.CoreCode = CReport.CoreProductCd;
            // The core row carries the report's deleted state, so Delete removes it together with
            // the report.
            coreType.Deleted = CReport.IsDeleted;
            coreType.PrimaryKey = await mgr.UpdateObjectAsync<DBCoreInspectionCoreType, CoreInspectionCoreType>(coreType);
            if (coreType.PrimaryKey < 0)
            {
                return false;
            }
            _coreType = coreType;
            foreach (var parts in AllParts())
            {
                // A part deleted before it was ever stored has no row, so it is skipped rather
                // than inserted as deleted.
                if (parts.Id == 0 && parts.IsDeleted)
                {
                    continue;
                }
                parts.ReportPrimaryKey = id;
                // Each part takes the current ReportId, which after registration is the server's
                // number.
                parts.ReportId = CReport.ReportId;
                var partsId = await mgr.UpdateObjectAsync<DBParts, Parts>(parts);
                if (partsId < 0)
                {
                    return false;
                }
                parts.Id = partsId;
            }
            // The parts-changed flag is cleared only after every row has been written.
            Status.IsChangeParts = false;
            return true;
        }

        private IEnumerable<Parts> AllParts()
        {
            // Removed "entire" and "parts" photos come last. ToList returns a snapshot copy of the
            // combined sequence.
            return CPartsList.Concat(CPartsList2).Concat(CPartsList3).Concat(_deletedParts).ToList();
        }

        private ObservableCollection<Parts> ListOf(string captureCategory)
        {
            switch (captureCategory)
            {
                case Consts.CaptureCategory.Codes.entire: return CPartsList;
                case Consts.CaptureCategory.Codes.parts: return CPartsList2;
                case Consts.CaptureCategory.Codes.other: return CPartsList3;
            }
            return null;
        }

        private Parts CurrentOf(string captureCategory)
        {
            switch (captureCategory)
            {
                case Consts.CaptureCategory.Codes.entire: return CParts;
                case Consts.CaptureCategory.Codes.parts: return CParts2;
                case Consts.CaptureCategory.Codes.other: return CParts3;
            }
            return null;
        }

        private void SetCurrent(string captureCategory, Parts parts)
        {
            switch (captureCategory)
            {
                case Consts.CaptureCategory.Codes.entire: CParts = parts; break;
                case Consts.CaptureCategory.Codes.parts: CParts2 = parts; break;
                case Consts.CaptureCategory.Codes.other: CParts3 = parts; break;
            }
        }

        private void UpdateStatus()
        {
            // Only "other" parts are filtered, because that list keeps deleted entries while
            // DeletePart removes deleted parts from the other two. For example, 2 entire, 1 parts
            // and 3 other parts with 1 deleted give 5.
            var count = CPartsList.Count + CPartsList2.Count + CPartsList3.Count(x => !x.IsDeleted);
            Status.PartsCount = count;
            Status.ExistsParts = 0 < count;
        }

        private string TakeSnapshot()
        {
            // The report and every part, deleted ones included, are serialized through their
            // database rows, so any change to a field that reaches the database counts as an edit.
            return JsonConvert.SerializeObject(new object[] { CReport.ToDBObject(), AllParts().Select(x => x.ToDBObject()) });
        }
    }
}
