/*
 * Holds a common inspection report as one flat database row and turns it into a
 * CommonInspectionReport through CreateEntity. The row carries machine, customer, practitioner and
 * location details, inspection timing, receive-report fields and a set of ShowReceiveReport flags.
 * CreateEntity copies these across one to one under the same names. Unlike the DBObjectChild rows
 * in this namespace, the report derives directly from DBObject, and it maps its Id onto the
 * entity's Id rather than onto a PrimaryKey.
 */
using System;
using SoltaRen.Common;
using SoltaRen.Models;
using Newtonsoft.Json;
using Xamarin.Forms;

namespace SoltaRen.Database.Models
{
    public class DBCommonInspectionReport : DBObject, IDBLoadable<CommonInspectionReport>
    {
        /// <summary>
        /// This string identifier sits beside the numeric Id inherited from DBObject, and both are
        /// copied into the entity.
        /// </summary>
        public string ReportId { get; set; }
        /// <summary>
        /// CreateDate and UpdateDate are passed straight through, and nothing in this class changes
        /// UpdateDate.
        /// </summary>
        public DateTime CreateDate { get; set; }
        public DateTime UpdateDate { get; set; }
        public bool Temporary { get; set; }
        public int MainPartsIndex { get; set; }
        public string MainPartsThumbnailPath { get; set; }
        public int MainPartsThumbnailRotateDegrees { get; set; }
        public string WorkOrderNo { get; set; }
        public DateTime InspectionStart { get; set; }
        public DateTime InspectionEnd { get; set; }
        /// <summary>
        /// The value is held as a long, so a duration above int's limit of 2,147,483,647
        /// milliseconds (about 24.8 days) still fits.
        /// </summary>
        public long InspectionMilliseconds { get; set; }
        public string SignaturePath { get; set; }
        public string InspectionCategory { get; set; }
        public string SeriesCategory { get; set; }
        /// <summary>
        /// This date is stored as a DateTime and copied directly, whereas the disassembly and
        /// installation rows parse their inspection date from text.
        /// </summary>
        public DateTime InspectionDate { get; set; }
        public bool Draviria { get; set; }
        public string Manufacturer { get; set; }
        public string Pin { get; set; }
        public string ModelCode { get; set; }
        public string ModelName { get; set; }
        public string SerialNumber { get; set; }
        public string CustomerCode { get; set; }
        public string CustomerName { get; set; }
        public string CustomerAdNumber { get; set; }
        public int OperatingTime { get; set; }
        public DateTime LastSelfInspectionDate { get; set; }
        public string Practitioner { get; set; }
        public string PractitionerName { get; set; }
        public bool Unexecuted { get; set; }
        /// <summary>
        /// Latitude and Longitude are plain doubles copied unchanged, and this row applies no range
        /// check to them.
        /// </summary>
        public double Latitude { get; set; }
        public double Longitude { get; set; }
        public string Address { get; set; }

        public string ReportType { get; set; }
        public string OrderNo { get; set; }
        public string FactoryManageNo { get; set; }
        public DateTime AcceptedDate { get; set; }
        public string Model { get; set; }
        public int CoreType { get; set; }
        public string CoreCode { get; set; }
        public string CoreTypeNm { get; set; }
        public string PartsNo { get; set; }
        public string AcceptedPartsNo { get; set; }
        public string PartsSerialNo { get; set; }
        public bool AcceptanceType { get; set; }
        public bool ExteriorAbnormality { get; set; }
        public string Comment { get; set; }
        public int RemanCenter { get; set; }
        public string Number { get; set; }
        public string OriginalReportNo { get; set; }
        /// <summary>
        /// Each ShowReceiveReport flag, and ShowReportInfo, is a separate bool column copied to the
        /// entity property of the same name.
        /// </summary>
        public bool ShowReceiveReportOrderNo { get; set; }
        public bool ShowReceiveReportFactoryManageNo { get; set; }
        public bool ShowReceiveReportPinVin { get; set; }
        public bool ShowReceiveReportModel { get; set; }
        public bool ShowReceiveReportSerialNo { get; set; }
        public bool ShowReceiveReportOperationTm { get; set; }
        public bool ShowReceiveReportCoreProductCd { get; set; }
        public bool ShowReceiveReportNumber { get; set; }
        public bool ShowReceiveReportPartsNo { get; set; }
        public bool ShowReceiveReportPartsSerialNo { get; set; }
        public bool ShowReportInfo { get; set; }
        public string OfficeCode { get; set; }

        /// <summary>
        /// The entity is built by plain assignment, and Deleted is the only converted value: it
        /// becomes true only when the stored number equals 1. A DateTime column that was never set
        /// holds DateTime.MinValue and arrives on the entity unchanged, as does a null string.
        /// </summary>
        public CommonInspectionReport CreateEntity()
        {
            return new CommonInspectionReport
            {
                Id = Id,
                ReportId = ReportId,
                CreateDate = CreateDate,
                UpdateDate = UpdateDate,
                Deleted = Deleted == 1,
                Temporary = Temporary,
                MainPartsThumbnailPath = MainPartsThumbnailPath,
                WorkOrderNo = WorkOrderNo,
                InspectionStart = InspectionStart,
                InspectionEnd = InspectionEnd,
                InspectionMilliseconds = InspectionMilliseconds,
                SignaturePath = SignaturePath,
                InspectionCategory = InspectionCategory,
                SeriesCategory = SeriesCategory,
                InspectionDate = InspectionDate,
                Draviria = Draviria,
                Manufacturer = Manufacturer,
                Pin = Pin,
                ModelCode = ModelCode,
                ModelName = ModelName,
                SerialNumber = SerialNumber,
                CustomerCode = CustomerCode,
                CustomerName = CustomerName,
                CustomerAdNumber = CustomerAdNumber,
                OperatingTime = OperatingTime,
                LastSelfInspectionDate = LastSelfInspectionDate,
                Practitioner = Practitioner,
                PractitionerName = PractitionerName,
                Latitude = Latitude,
                Longitude = Longitude,
                Address = Address,
                ReportType = ReportType,
                OrderNo = OrderNo,
                FactoryManageNo = FactoryManageNo,
                AcceptedDate = AcceptedDate,
                Model = Model,
                CoreType = CoreType,
                CoreCode = CoreCode,
                CoreTypeNm = CoreTypeNm,
                PartsNo = PartsNo,
                AcceptedPartsNo = AcceptedPartsNo,
                PartsSerialNo = PartsSerialNo,
                AcceptanceType = AcceptanceType,
                ExteriorAbnormality = ExteriorAbnormality,
                Comment = Comment,
                RemanCenter = RemanCenter,
                Number = Number,
                OriginalReportNo = OriginalReportNo,
                ShowReceiveReportOrderNo = ShowReceiveReportOrderNo,
                ShowReceiveReportFactoryManageNo = ShowReceiveReportFactoryManageNo,
                ShowReceiveReportPinVin = ShowReceiveReportPinVin,
                ShowReceiveReportModel = ShowReceiveReportModel,
                ShowReceiveReportSerialNo = ShowReceiveReportSerialNo,
                ShowReceiveReportOperationTm = ShowReceiveReportOperationTm,
                ShowReceiveReportCoreProductCd = ShowReceiveReportCoreProductCd,
                ShowReceiveReportNumber = ShowReceiveReportNumber,
                ShowReceiveReportPartsNo = ShowReceiveReportPartsNo,
                ShowReceiveReportPartsSerialNo = ShowReceiveReportPartsSerialNo,
                ShowReportInfo = ShowReportInfo,
                OfficeCode = OfficeCode
            };
        }
    }
}
