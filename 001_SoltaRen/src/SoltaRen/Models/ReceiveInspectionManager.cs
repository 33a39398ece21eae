/*
 * Keeps one acceptance inspection report in memory while it is edited: the report itself, two
 * ordered photo lists (one per capture category), the free check photos, and the check groups and
 * items built from the local acceptance master for the chosen core. Create or Load starts an edit
 * through Reset; the page then adds and removes photos, picks a core and fills fields from server
 * searches. SaveTemporary, Delete and Save persist everything through Store, which writes the
 * report row first and each child under its key. Removed children that were stored sit in separate
 * lists so their Deleted flag gets written. Edits are detected by comparing the report with a
 * clone and the children with a JSON snapshot.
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
using Prism.Mvvm;
using Reactive.Bindings;
using SoltaRen.Consts;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using SoltaRen.Network.Model;
using SoltaRen.Network.Operations;
using SoltaRen.Utils;
using SoltaRen.ViewModels;
using MasterReInspectionItem = SoltaRen.Data.MasterReInspectionItem;

namespace SoltaRen.Models
{
    /// <summary>
    /// The acceptance (receive) inspection report being edited (CSR3 / CSR4): the report, its
    /// "entire" and "parts" photos, and the check groups, check items and check photos of the
    /// chosen core. The report and the check lists are new objects when they are replaced, so bound
    /// controls (the check list) reload them.
    /// </summary>
    public class ReceiveInspectionManager : BindableBase
    {
        /// <summary>
        /// Report category written onto every part added through AddPart.
        /// </summary>
        private const string ReportCategory = "01";

        /// <summary>
        /// The single shared instance; its state carries over from one call to the next.
        /// </summary>
        public static ReceiveInspectionManager Instance { get; } = new ReceiveInspectionManager();

        private CommonInspectionReport _report = new CommonInspectionReport();
        /// <summary>
        /// Set only by Reset and Load; the setter notifies, so bound views pick up the new report
        /// object.
        /// </summary>
        public CommonInspectionReport Report { get => _report; private set => SetProperty(ref _report, value); }

        /// <summary>
        /// Current photo of the entire list; CParts2 is the current one of the parts list.
        /// DeletePart removes whichever of the two is current.
        /// </summary>
        public Parts CParts { get; set; }
        public Parts CParts2 { get; set; }
        /// <summary>
        /// Photos of each capture category in OrderNumber order; removed photos leave these lists
        /// and move to _deletedParts.
        /// </summary>
        public ObservableCollection<Parts> CPartsList { get; } = new ObservableCollection<Parts>();
        public ObservableCollection<Parts> CPartsList2 { get; } = new ObservableCollection<Parts>();

        /// <summary>Check photos; deleted ones stay in the list marked Deleted.</summary>
        public List<CommonInspectionPhoto> Photos { get; } = new List<CommonInspectionPhoto>();

        /// <summary>Check groups of the chosen core.</summary>
        public List<CommonInspectionHeader> Headers { get => _headers; private set => SetProperty(ref _headers, value); }
        private List<CommonInspectionHeader> _headers = new List<CommonInspectionHeader>();

        /// <summary>Check items of the chosen core; State holds the result.</summary>
        public List<CommonInspectionItem> Items { get => _items; private set => SetProperty(ref _items, value); }
        private List<CommonInspectionItem> _items = new List<CommonInspectionItem>();

        /// <summary>Toggled whenever the photos change, so bound lists redraw.</summary>
        public ReactiveProperty<bool> NotifyDataSetChanged { get; } = new ReactiveProperty<bool>();

        /// <summary>
        /// Children taken out of the visible lists, kept so Store can write their Deleted flag when
        /// they have a row; Reset clears all three.
        /// </summary>
        private readonly List<Parts> _deletedParts = new List<Parts>();
        private readonly List<CommonInspectionHeader> _deletedHeaders = new List<CommonInspectionHeader>();
        private readonly List<CommonInspectionItem> _deletedItems = new List<CommonInspectionItem>();

        /// <summary>
        /// Clone of Report at the last snapshot, compared through CommonInspectionReport.IsChanged.
        /// </summary>
        private CommonInspectionReport _backup;
        private string _snapshot;

        private ReceiveInspectionManager()
        {
            // Reset gives empty lists and a first snapshot, so nothing counts as edited before
            // Create or Load.
            Reset();
        }

        /// <summary>The core names the core picker offers (the names GetCoreCode resolves).</summary>
        public IList<string> CoreNames => SQLiteManager.GetInstance().LoadObjects<DBMasterReInspectionItem, MasterReInspectionItem>().Select(x => x.CoreName).Distinct().ToList();

        public static async Task<string> GetCoreCode(string coreName)
        {
            return await SQLiteManager.GetInstance().GetCoreProductCd(coreName);
        }

        public async Task Create(string inspectionCategory)
        {
            // Reset clears the previous report; the snapshot is retaken after the category, type
            // and dates are set, so a fresh report is not counted as edited.
            Reset();
            Report.InspectionCategory = inspectionCategory;
            Report.ReportType = ReportUpload.ReportTypeOf(inspectionCategory);
            Report.InspectionDate = DateTime.Now;
            Report.CreateDate = DateTime.Now;
            TakeSnapshot();
            await Task.CompletedTask;
        }

        public async Task Load(long reportId, string reportCategoryCode)
        {
            // Reset runs first, so an id with no row leaves an empty report rather than the
            // previous one.
            Reset();
            var mgr = SQLiteManager.GetInstance();
            var report = await mgr.LoadObjectAsync<DBCommonInspectionReport, CommonInspectionReport>(reportId);
            if (report == null)
            {
                return;
            }
            Report = report;
            // Parts come in OrderNumber order and go to the list of their capture category; parts
            // of any other category are not kept.
            foreach (var parts in (await mgr.LoadParts(reportId, reportCategoryCode)).OrderBy(x => x.OrderNumber))
            {
                ListOf(parts.CaptureCd)?.Add(parts);
            }
            // The first photo of each list becomes current; an empty list gives null.
            CParts = CPartsList.FirstOrDefault();
            CParts2 = CPartsList2.FirstOrDefault();
            Headers = (await mgr.LoadCommonInspectionHeader(reportId)).ToList();
            Items = (await mgr.LoadCommonInspectionItem(reportId)).ToList();
            Photos.AddRange(await mgr.LoadObjectChildrenAsync<DBCommonInspectionPhoto, CommonInspectionPhoto>(reportId));
            // Group counts and thumbnails are derived from the loaded photos before the snapshot,
            // so they do not read as edits.
            UpdateStatus();
            TakeSnapshot();
        }

        public void StartInspection(ReceiveReportCreatePageViewModel vm)
        {
            // The time already recorded on the report is handed over; SaveTemporary later reads
            // the elapsed time back from InspectionManager.
            InspectionManager.Instance.StartInspection(vm, Report.InspectionMilliseconds, true);
        }

        public void ResetInspection()
        {
            InspectionManager.Instance.FinishInspection();
            InspectionManager.Instance.Reset();
        }

        public void Reset()
        {
            // New Report, Headers and Items objects are assigned rather than cleared, so their
            // setters notify bound controls; the photo collections are cleared in place.
            Report = new CommonInspectionReport();
            CParts = CParts2 = null;
            CPartsList.Clear();
            CPartsList2.Clear();
            Photos.Clear();
            Headers = new List<CommonInspectionHeader>();
            Items = new List<CommonInspectionItem>();
            _deletedParts.Clear();
            _deletedHeaders.Clear();
            _deletedItems.Clear();
            TakeSnapshot();
        }

        public bool IsReportEdited()
        {
            // Edited when a report field differs from the clone or when parts, photos or items
            // serialize differently; check group rows are not part of the comparison.
            return CommonInspectionReport.IsChanged(_backup, Report) || !string.Equals(_snapshot, ChildrenSnapshot());
        }

        /// <summary>
        /// The check photos' counts and thumbnails are copied onto their check groups.
        /// </summary>
        public void UpdateStatus()
        {
            foreach (var header in Headers)
            {
                // Deleted photos are left out, and a photo belongs to a group only when both core
                // and group codes match. With three matching photos, one deleted, the group shows
                // 2 and the thumbnail of the last remaining one in list order.
                var photos = Photos.Where(x => !x.Deleted && x.CoreCode == header.CoreCode && x.CheckGroupCode == header.CheckGroupCode).ToList();
                header.ThumbnailCount = photos.Count;
                header.HasPicture = 0 < photos.Count;
                header.ThumbnailPath = photos.LastOrDefault()?.ThumbnailPath ?? string.Empty;
            }
            // Flipping the value always changes it, so subscribers see a change even when no group
            // changed.
            NotifyDataSetChanged.Value = !NotifyDataSetChanged.Value;
        }

        public async Task ReloadReportInfo(ReceiveReportCreatePageViewModel vm)
        {
            // Check groups are built only when a core is set and no current group belongs to it;
            // otherwise the existing groups and their results are kept.
            if (!string.IsNullOrEmpty(Report.CoreCode) && !Headers.Any(x => x.CoreCode == Report.CoreCode))
            {
                BuildInspection(Report.CoreCode);
            }
            // The current entire photo's thumbnail and rotation go onto the report; with no
            // current photo they become empty and 0.
            Report.MainPartsThumbnailPath = CParts?.ImgPathThumbnail ?? string.Empty;
            Report.MainPartsTnumbnailRotateDegrees = CParts?.RotateDegrees ?? 0;
            UpdateStatus();
            await Task.CompletedTask;
        }

        /// <summary>
        /// Chosen core (from the core picker): the check groups and items of that core are taken
        /// from the acceptance inspection master; those of another core are dropped.
        /// </summary>
        public async Task UpdateInspection(string coreCode)
        {
            // The picker reports a choice twice: choosing the built core again changes nothing, so that
            // NotifyDataSetChanged is toggled once and the check list refreshes.
            if (string.Equals(Report.CoreCode, coreCode) && Headers.Any(x => x.CoreCode == coreCode))
            {
                return;
            }
            // The core is set before building, so a later ReloadReportInfo finds groups of this
            // core and does not rebuild them.
            Report.CoreCode = coreCode;
            BuildInspection(coreCode);
            UpdateStatus();
            await Task.CompletedTask;
        }

        public void AddPart(Parts parts)
        {
            // An unknown capture category adds nothing.
            var list = ListOf(parts.CaptureCd);
            if (list == null)
            {
                return;
            }
            // The next number is one above the highest in the list, not the count: after removing
            // 2 from photos 1, 2, 3, the next photo gets 4.
            parts.OrderNumber = list.Count == 0 ? 1 : list.Max(x => x.OrderNumber) + 1;
            parts.ReportCategory = ReportCategory;
            list.Add(parts);
            // The report page goes on showing the photo it showed (its current one); a first photo becomes current.
            if (list.Count(x => !x.IsDeleted) == 1)
            {
                SetCurrent(parts.CaptureCd, parts);
            }
        }

        public void DeletePart(string captureCategory)
        {
            var list = ListOf(captureCategory);
            // Removes the current photo of the category, CParts for entire and CParts2 otherwise;
            // nothing happens for an unknown category or when no photo is current.
            var parts = captureCategory == CaptureCategory.Codes.entire ? CParts : CParts2;
            if (list == null || parts == null)
            {
                return;
            }
            // The photo leaves the visible list but is kept in _deletedParts, so Store can write
            // its Deleted flag if it was stored.
            parts.IsDeleted = true;
            list.Remove(parts);
            _deletedParts.Add(parts);
            // The first remaining photo becomes current, or null when the list is now empty.
            SetCurrent(captureCategory, list.FirstOrDefault());
        }

        public int IndexOf(Parts parts)
        {
            var list = parts == null ? null : ListOf(parts.CaptureCd);
            if (list == null)
            {
                return -1;
            }
            var index = list.IndexOf(parts);
            // A reference match wins; otherwise the position of a photo with the same OrderNumber
            // is used. Null, an unknown category and no match all give -1.
            return 0 <= index ? index : list.ToList().FindIndex(x => x.OrderNumber == parts.OrderNumber);
        }

        public void SetCurrentTo(int index, string captureCategory)
        {
            var list = ListOf(captureCategory);
            if (list == null || list.Count == 0)
            {
                return;
            }
            // An index out of range falls back to the first photo: with three photos, index 5 or
            // -1 selects the first. An empty list leaves the current photo unchanged.
            SetCurrent(captureCategory, (0 <= index && index < list.Count) ? list[index] : list[0]);
        }

        public void AddPhoto(string coreCode, string coreName, string checkGroupCode, string checkGroupName, string path, string thumbnailPath)
        {
            // A new check photo starts with status 0 and an empty comment and is written only on
            // the next Store.
            Photos.Add(new CommonInspectionPhoto
            {
                CreateDate = DateTime.Now,
                CoreCode = coreCode,
                CoreName = coreName,
                CheckGroupCode = checkGroupCode,
                CheckGroupName = checkGroupName,
                Path = path,
                ThumbnailPath = thumbnailPath,
                Comment = string.Empty,
                StatusCode = 0,
            });
            // Refreshes the group's count and thumbnail and toggles NotifyDataSetChanged.
            UpdateStatus();
        }

        public void DeletePhoto(CommonInspectionPhoto photo)
        {
            if (photo == null)
            {
                return;
            }
            // The photo is only flagged, never removed from Photos, so Store still writes the flag
            // for a stored photo; UpdateStatus then leaves it out of the counts.
            photo.Deleted = true;
            UpdateStatus();
        }

        /// <summary>
        /// Exterior abnormality buttons.
        /// </summary>
        public void SetButton(bool enabled)
        {
            Report.ExteriorAbnormality = enabled;
        }

        public int CheckRegistrable(bool canEnableNetwork, bool isLoggedIn)
        {
            return Report.CheckRegistrable(canEnableNetwork, isLoggedIn);
        }

        public void SetParameters(ResponseModelCommonHeldMachineSearch.Data machine)
        {
            // Null machine fields become empty strings; operating time is not taken from this
            // search.
            Report.Pin = machine.Pin ?? string.Empty;
            Report.ModelCode = machine.ModelCode ?? string.Empty;
            Report.ModelName = machine.ModelName ?? string.Empty;
            Report.SerialNumber = machine.SerialNumber ?? string.Empty;
            Report.CustomerCode = machine.CustomerCode ?? string.Empty;
            Report.CustomerName = machine.CustomerName ?? string.Empty;
            Report.CustomerAdNumber = machine.CustomerAdNumber ?? string.Empty;
        }

        /// <summary>
        /// The core report found by report number fills the machine, order and parts fields.
        /// </summary>
        public void SetReportParmeters(ResponseModelCommonReportSearch report)
        {
            if (report == null)
            {
                return;
            }
            Report.Pin = report.PinVin ?? string.Empty;
            Report.ModelCode = report.Model ?? string.Empty;
            Report.ModelName = report.ModelName ?? string.Empty;
            Report.SerialNumber = report.SerialNumber ?? string.Empty;
            // Operating time is truncated to a whole number; without a value it becomes -1.
            Report.OperatingTime = report.OperatingTime.HasValue ? (int)report.OperatingTime.Value : -1;
            Report.OrderNo = report.OrderNo ?? string.Empty;
            // Factory number and reman center are overwritten only when the found report has them;
            // otherwise the values already on the report stay.
            if (!string.IsNullOrEmpty(report.FactoryManageNo))
            {
                Report.FactoryManageNo = report.FactoryManageNo;
            }
            Report.PartsNo = report.PartsNo ?? string.Empty;
            Report.PartsSerialNo = report.PartsSerialNo ?? string.Empty;
            Report.Number = report.Number?.ToString(CultureInfo.InvariantCulture) ?? string.Empty;
            Report.AcceptedPartsNo = report.AcceptedPartsNo ?? string.Empty;
            if (!string.IsNullOrEmpty(report.ReturnRemanCenter))
            {
                // RemanCenter holds the position RemanType.IndexOf returns for the center code.
                Report.RemanCenter = RemanType.IndexOf(report.ReturnRemanCenter);
            }
            // A core code from the found report rebuilds the check groups and items at once,
            // dropping those of a previous core.
            if (!string.IsNullOrEmpty(report.CoreCode))
            {
                Report.CoreCode = report.CoreCode;
                BuildInspection(report.CoreCode);
                UpdateStatus();
            }
            Report.ShowReportInfo = true;
        }

        public void SetFactoryNoParameters(string factoryManageNo)
        {
            Report.FactoryManageNo = factoryManageNo ?? string.Empty;
        }

        public void SetOriginalReportNo(string reportNo)
        {
            Report.OriginalReportNo = reportNo ?? string.Empty;
        }

        public void SetDeliveryParameters(string orderNo, string partsNo)
        {
            // A null argument keeps the current value; an empty string replaces it.
            if (orderNo != null)
            {
                Report.OrderNo = orderNo;
            }
            if (partsNo != null)
            {
                Report.PartsNo = partsNo;
            }
        }

        public async Task<bool> SaveTemporary()
        {
            // Each draft save records the end time and the elapsed time from the shared
            // InspectionManager; the snapshot is retaken only after a successful store.
            Report.Temporary = true;
            Report.InspectionEnd = DateTime.Now;
            Report.InspectionMilliseconds = InspectionManager.Instance.ElapsedMilliseconds;
            if (!await Store())
            {
                return false;
            }
            TakeSnapshot();
            return true;
        }

        public async Task Delete()
        {
            // Id 0 means nothing was stored, so there is nothing to mark deleted.
            if (Report.Id == 0)
            {
                return;
            }
            Report.Deleted = true;
            // Everything is only flagged; Store skips parts with Id 0 and other children without a
            // primary key, so unstored children get no row.
            foreach (var parts in AllParts())
            {
                parts.IsDeleted = true;
            }
            foreach (var photo in Photos)
            {
                photo.Deleted = true;
            }
            Headers.ForEach(x => x.Deleted = true);
            Items.ForEach(x => x.Deleted = true);
            await Store();
            TakeSnapshot();
        }

        /// <summary>
        /// The upload, as for the core report: draft, photos without FileId, then the report with
        /// its photo list and acceptance results; the report number becomes the ReportId.
        /// </summary>
        public async Task<bool> Save(ReceiveReportCreatePageViewModel vm, RestManager.OnRestErrored onErrored, bool canSendLocationInfo)
        {
            // The draft is stored first, so the report and its children have local keys before any
            // upload.
            if (!await SaveTemporary())
            {
                return false;
            }

            // Only photos that are not deleted are uploaded and registered.
            var parts = AllParts().Where(x => !x.IsDeleted).ToList();
            var photos = Photos.Where(x => !x.Deleted).ToList();
            var files = new List<RestOperation>();
            // Photos that already have a FileId are not sent again; each upload's callback writes
            // the new FileId onto its photo.
            foreach (var p in parts.Where(x => string.IsNullOrEmpty(x.FileId)))
            {
                files.Add(ReportUpload.FileOperation(p.ImgPathMain, p.RotateDegrees, id => p.FileId = id));
            }
            foreach (var p in photos.Where(x => string.IsNullOrEmpty(x.FileId)))
            {
                files.Add(ReportUpload.FileOperation(p.Path, p.RotateDegrees, id => p.FileId = id));
            }
            if (!await ReportUpload.RunAsync(files, onErrored))
            {
                return true;
            }

            var r = Report;
            var args = new GarteLixShotRemanReportRegistrationOperation.Args.Builder()
                .SetReportNo(r.ReportId)
                .SetModel(r.ModelCode)
                .SetSerialNo(r.SerialNumber)
                .SetPinVin(r.Pin)
                .SetModelNm(r.ModelName)
                .SetOperationTm(r.OperatingTime)
                .SetComment(r.Comment)
                .SetAcceptedDate(r.AcceptedDate)
                .SetReportType(r.ReportType)
                .SetOrderNo(r.OrderNo)
                .SetRemanCenter(r.RemanCenter)
                .SetFactoryManageNo(r.FactoryManageNo)
                .SetCoreProductCd(r.CoreCode)
                .SetPartsNo(r.PartsNo)
                .SetAccepedPartsNo(r.AcceptedPartsNo)
                .SetPartsSerialNo(r.PartsSerialNo)
                .SetIsAcceptanceType(true)
                .SetAcceptanceType(r.AcceptanceType ? 1 : 0)
                .SetIsExteriorAbnormality(true)
                .SetExteriorAbnormality(r.ExteriorAbnormality ? 1 : 0)
                .SetNumber(ReportUpload.ToInt(r.Number))
                .SetOriginalReportNo(r.OriginalReportNo)
                .Build();
            // Capture photos keep their own OrderNumber and send ClassCode, or the capture
            // category when ClassCode is empty; check photos follow, numbered 1, 2, 3 by position
            // among the live ones and always marked for display.
            var photoArgs = parts.Select(x => new GarteLixShotRemanReportRegistrationOperation.PhotoArgs.Builder()
                    .SetOrderNo(x.OrderNumber)
                    .SetCoreProductCd(r.CoreCode)
                    .SetFileId(x.FileId)
                    .SetClassCd(string.IsNullOrEmpty(x.ClassCode) ? x.CaptureCd : x.ClassCode)
                    .SetImgNm(x.ImgNameMain)
                    .SetStatusCd(x.StatusCode)
                    .SetComment(x.Comment)
                    .SetDisplayFlg(x.IsDisplay ? 1 : 0)
                    .Build())
                .Concat(photos.Select((x, i) => new GarteLixShotRemanReportRegistrationOperation.PhotoArgs.Builder()
                    .SetOrderNo(i + 1)
                    .SetCoreProductCd(x.CoreCode)
                    .SetCheckGroupCd(x.CheckGroupCode)
                    .SetFileId(x.FileId)
                    .SetStatusCd(x.StatusCode)
                    .SetComment(x.Comment)
                    .SetDisplayFlg(1)
                    .Build()))
                .ToArray();
            // One result per current check item, with State as the status and OtherContent as the
            // comment; items of a dropped core sit in _deletedItems and are not sent.
            var results = Items.Select(x => new GarteLixShotRemanReportRegistrationOperation.AcceptanceResultsArgs.Builder()
                    .SetCoreProductCd(x.CoreCode)
                    .SetCheckGroupCd(x.CheckGroupCode)
                    .SetCheckItemCd(x.CheckItemCode)
                    .SetStatusCd(x.State)
                    .SetComment(x.OtherContent)
                    .Build())
                .ToArray();
            var op = new GarteLixShotRemanReportRegistrationOperation(r.Id, args, photoArgs, results);
            // On success the server's report number replaces ReportId and the draft flag is
            // cleared on the report captured as r.
            op.OnRegisteredAsync += (primaryKey, reportId) =>
            {
                r.ReportId = reportId;
                r.Temporary = false;
                return Task.CompletedTask;
            };
            // The registration's outcome is kept; Store runs after it so the new ReportId, the
            // draft flag and the uploaded FileIds reach the local rows.
            var registered = await ReportUpload.RunAsync(new List<RestOperation> { op }, onErrored);
            if (!await Store() && registered)
            {
                return false;
            }
            TakeSnapshot();
            return true;
        }

        /// <summary>
        /// Writes the report row with a fresh UpdateDate and takes its key as Report.Id, then
        /// parts, photos, check groups and items, in that order, under that key. Any negative key
        /// returns false at once, leaving rows already written in place.
        /// </summary>
        private async Task<bool> Store()
        {
            var mgr = SQLiteManager.GetInstance();
            Report.UpdateDate = DateTime.Now;
            var id = await mgr.UpdateObjectAsync<DBCommonInspectionReport, CommonInspectionReport>(Report);
            if (id < 0)
            {
                return false;
            }
            Report.Id = id;
            foreach (var parts in AllParts())
            {
                // A part removed before it was ever stored gets no row.
                if (parts.Id == 0 && parts.IsDeleted)
                {
                    continue;
                }
                parts.ReportPrimaryKey = id;
                // Parts also carry the server report number, so after registration their rows hold
                // the new ReportId.
                parts.ReportId = Report.ReportId;
                var partsId = await mgr.UpdateObjectAsync<DBParts, Parts>(parts);
                if (partsId < 0)
                {
                    return false;
                }
                parts.Id = partsId;
            }
            // Deleted photos stay in Photos; only those never stored are skipped.
            foreach (var photo in Photos.Where(x => x.PrimaryKey != 0 || !x.Deleted))
            {
                photo.ParentPrimaryKey = id;
                var key = await mgr.UpdateObjectAsync<DBCommonInspectionPhoto, CommonInspectionPhoto>(photo);
                if (key < 0)
                {
                    return false;
                }
                photo.PrimaryKey = key;
            }
            // Current and removed check groups both go through; a removed one is written only if
            // it already had a row.
            foreach (var header in Headers.Concat(_deletedHeaders).Where(x => x.PrimaryKey != 0 || !x.Deleted))
            {
                header.ParentPrimaryKey = id;
                var key = await mgr.UpdateObjectAsync<DBCommonInspectionHeader, CommonInspectionHeader>(header);
                if (key < 0)
                {
                    return false;
                }
                header.PrimaryKey = key;
            }
            foreach (var item in Items.Concat(_deletedItems).Where(x => x.PrimaryKey != 0 || !x.Deleted))
            {
                item.ParentPrimaryKey = id;
                var key = await mgr.UpdateObjectAsync<DBCommonInspectionItem, CommonInspectionItem>(item);
                if (key < 0)
                {
                    return false;
                }
                item.PrimaryKey = key;
            }
            return true;
        }

        /// <summary>
        /// Replaces the check groups and items with those of coreCode from the acceptance master.
        /// Stored rows of the old lists move, flagged, to the deleted lists so Store writes their
        /// deletion; unstored ones are dropped.
        /// </summary>
        private void BuildInspection(string coreCode)
        {
            foreach (var header in Headers.Where(x => x.PrimaryKey != 0))
            {
                header.Deleted = true;
                _deletedHeaders.Add(header);
            }
            foreach (var item in Items.Where(x => x.PrimaryKey != 0))
            {
                item.Deleted = true;
                _deletedItems.Add(item);
            }
            var headers = new List<CommonInspectionHeader>();
            var items = new List<CommonInspectionItem>();
            // Only master rows of this core whose DeleteFlg is 0 are used.
            var master = SQLiteManager.GetInstance()
                .LoadObjects<DBMasterReInspectionItem, MasterReInspectionItem>()
                .Where(x => string.Equals(x.CoreCode, coreCode) && x.DeleteFlg == 0)
                .ToList();
            // One check group per CheckGroupCode, named from its first row; rows without a check
            // item code give a group but no item. Rows (G1, I1), (G1, I2) and (G2, no item) yield
            // groups G1 and G2 and items I1 and I2.
            foreach (var group in master.GroupBy(x => x.CheckGroupCode))
            {
                var first = group.First();
                headers.Add(new CommonInspectionHeader
                {
                    CreateDate = DateTime.Now,
                    CoreCode = first.CoreCode,
                    CoreName = first.CoreName,
                    CheckGroupCode = first.CheckGroupCode,
                    CheckGroupName = first.CheckGroupName,
                });
                items.AddRange(group.Where(x => !string.IsNullOrEmpty(x.CheckItemCode)).Select(x => new CommonInspectionItem
                {
                    CreateDate = DateTime.Now,
                    CoreCode = x.CoreCode,
                    CoreName = x.CoreName,
                    CheckGroupCode = x.CheckGroupCode,
                    CheckGroupName = x.CheckGroupName,
                    CheckItemCode = x.CheckItemCode,
                    CheckItemName = x.CheckItemName,
                    OtherContent = string.Empty,
                }));
            }
            // New list objects are assigned so the setters notify, which makes bound check lists
            // reload.
            Headers = headers;
            Items = items;
        }

        private IEnumerable<Parts> AllParts()
        {
            // Returns a new list holding both photo lists followed by the removed parts, so
            // callers work on a fixed copy.
            return CPartsList.Concat(CPartsList2).Concat(_deletedParts).ToList();
        }

        private ObservableCollection<Parts> ListOf(string captureCategory)
        {
            switch (captureCategory)
            {
                case CaptureCategory.Codes.entire: return CPartsList;
                case CaptureCategory.Codes.parts: return CPartsList2;
            }
            // Any other category gives null, which callers treat as nothing to do.
            return null;
        }

        private void SetCurrent(string captureCategory, Parts parts)
        {
            if (captureCategory == CaptureCategory.Codes.entire)
            {
                CParts = parts;
            }
            else if (captureCategory == CaptureCategory.Codes.parts)
            {
                CParts2 = parts;
            }
        }

        private void TakeSnapshot()
        {
            // The clone is shallow; the children are serialized in their row form, so only fields
            // their ToDBObject maps count as edits.
            _backup = Report.Clone();
            _snapshot = ChildrenSnapshot();
        }

        private string ChildrenSnapshot()
        {
            return JsonConvert.SerializeObject(new object[]
            {
                AllParts().Select(x => x.ToDBObject()),
                Photos.Select(x => x.ToDBObject()),
                Items.Select(x => x.ToDBObject()),
            });
        }
    }
}
