/*
 * These tests drive the core return report screens end to end through the App harness, and each
 * fact passes its static job method to Job.Run. Every job starts from NewCoreReport, which logs
 * in, opens the report and selects the machine. The job then fills the CoreMgr report through Set
 * calls, photo steps and suggestion picks, and taps a ButtonId. Results are checked in the last
 * dialog, the current page, the local database tables and the server request log. SendJob also
 * follows the sent report from the list to the mail intent it starts.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using SoltaRen.Database.Models;
using SoltaRen.Models;
using SoltaRen.Models.Core;
using SoltaRen.Views;
using Xunit;
using static SoltaRen.ViewModels.CoreReportCreatePageViewModel;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>The core return report (CSR1) from a new report to draft, send, delete and the mail link.</summary>
    [Collection("Jobs")]
    public class CoreReportJobTests
    {
        /// <summary>
        /// The fact holds no steps of its own; the job method carries all actions and assertions.
        /// </summary>
        [Fact]
        public void FillAndSaveDraft() => Job.Run(FillAndSaveDraftJob);

        [Fact]
        public void Send() => Job.Run(SendJob);

        [Fact]
        public void Delete() => Job.Run(DeleteJob);

        [Fact]
        public void EleventhOtherPhoto() => Job.Run(EleventhOtherPhotoJob);

        /// <summary>Log in, "+" → core return report, search the machine DFCA3 502013 by machine data and pick it.</summary>
        static App NewCoreReport()
        {
            // The assertion proves the selected machine's PIN reached the report; if CoreMgr is
            // not a CoreInspectionManager the pattern yields null and the test fails.
            var app = Steps.NewReportForMachine<CoreReportCreatePage>(Steps.LoginAndAgree(), "Choices_Core_Return");
            Assert.Equal("HCMDFCA3L00502013", app.Get("CoreMgr") is CoreInspectionManager m ? m.CReport.Pin : null);
            return app;
        }

        /// <summary>Everything a send needs: three photo kinds, core, parts and order numbers, return type and reman center.</summary>
        static App FillAll(App app)
        {
            // After a draft save, the three capture commands produce three DBParts rows with
            // capture codes entire, other and parts.
            Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync", "entire.jpg");
            Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync2", "parts.jpg");
            Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync3", "other.jpg");
            Steps.PickCore(app, "Cylinder");
            // Set returns the App, so the calls chain. ReturnType and RemanCenter take ints, while
            // the parts and order numbers stay strings.
            return app.Set("CoreMgr.CReport.PartsNo", "9251874PU").Set("CoreMgr.CReport.OrderNo", "1N48367001329")
                      .Set("CoreMgr.CReport.ReturnType", 1).Set("CoreMgr.CReport.RemanCenter", 2)
                      .Set("CoreMgr.CReport.ExchangeReason", "oil leak").Set("CoreMgr.CReport.Comment", "returned in crate");
        }

        /// <summary>
        /// The displayed list is copied, so Assert.Single or Assert.Empty sees a snapshot taken
        /// after the page change.
        /// </summary>
        static List<ReportBase> Listed(App app) => ((ReportListManager)app.Get("RLMgr")).DisplayReportList.ToList();

        static void FillAndSaveDraftJob()
        {
            var app = NewCoreReport();

            // harmless mistakes: each missing item is reported alone, the first failing check wins
            void Expect(string key) { app.Tap("OnClickedCommandAsync", ButtonId.TemporarySave); Assert.Contains(App.Text(key), app.Dialogs.Last()); Assert.IsType<CoreReportCreatePage>(app.Page); }
            // Expect taps TemporarySave, requires the newest dialog to contain the keyed text, and
            // requires the page to stay put. Blanking both Pin and SerialNumber trips the first
            // check.
            app.Set("CoreMgr.CReport.Pin", "").Set("CoreMgr.CReport.SerialNumber", "");
            Expect("SoltaRen_DialogMsg_ReportSaveValidation_Require");
            app.Set("CoreMgr.CReport.Pin", "HCMDFCA3L00502013");
            // With the PIN restored, the refusal moves on to the missing photo. Each following
            // Expect fixes one item and checks that the message advances to the next check.
            Expect("SoltaRen_DialogMsg_ReportSaveValidation_PartsData");
            Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync", "entire.jpg");
            Expect("SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCdData");
            Steps.PickCore(app, "Cylinder");
            Expect("SoltaRen_DialogMsg_ReportSaveValidation_PartsNo");
            // parts and order numbers picked from their suggestions; each pick narrows the other's suggestions to its deliveries
            var vm = app.Vm<SoltaRen.ViewModels.CoreReportCreatePageViewModel>();
            // SuggestionField finds the entry bound to each suggestion key, so Type, Pick and
            // DropDown can act on it.
            var (partsNo, orderNo) = (Steps.SuggestionField(vm.SuggestKeyPartsNo), Steps.SuggestionField(vm.SuggestKeyOrderNo));
            // Before any parts number is picked, the order suggestions hold both deliveries.
            Assert.Equal(new[] { "1N48367001329", "1N48367001330" }, ((SoltaRen.Utils.SuggestDeliveryInfoManeger)app.Get("SgtdMgr")).SuggestOrderNo);   // the deliveries of tanaka's office
            app.Type(partsNo, "PU").Pick(partsNo, "9251874PU");
            Expect("SoltaRen_DialogMsg_ReportSaveValidation_DeliveryData");
            // another parts number picked in its place, then the first again: the order suggestions follow each pick
            app.Type(partsNo, "PU").Pick(partsNo, "4640525PU").Type(orderNo, "1N");
            // With 4640525PU picked, typing "1N" offers only 1N48367001330.
            Assert.Equal(new[] { "1N48367001330" }, app.DropDown(orderNo));
            app.Type(partsNo, "PU").Pick(partsNo, "9251874PU");
            app.Type(orderNo, "1N");
            Assert.Equal(new[] { "1N48367001329" }, app.DropDown(orderNo));   // not 1N48367001330, the order of 4640525PU
            // This ReturnType of 2 is read back later from DBReport in the tuple check.
            app.Pick(orderNo, "1N48367001329").Set("CoreMgr.CReport.ReturnType", 2);
            Assert.Equal("1N48367001329", ((CoreInspectionManager)app.Get("CoreMgr")).CReport.OrderNo);
            // Picking the order narrows the parts suggestions to the one parts number of that
            // order.
            Assert.Equal(new[] { "9251874PU" }, ((SoltaRen.Utils.SuggestDeliveryInfoManeger)app.Get("SgtdMgr")).SuggestPartsNo);
            Expect("SoltaRen_DialogMsg_ReportSaveValidation_FIRNo");
            // FirNo now passes, so the negative operating time is the next refusal. The value
            // "1018" set afterwards is stored as the int 1018.
            app.Set("CoreMgr.CReport.FirNo", "0012").Set("CoreMgr.CReport.OperatingTime", "-5");
            Expect("Common_DialogMsg_ValidationRequireOperatingTime");
            app.Set("CoreMgr.CReport.OperatingTime", "1018");

            // the job: the other two photo kinds, then the draft (confirm 16388) → back on the list, not uploaded
            Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync2", "parts.jpg");
            Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync3", "other.jpg");
            // Answer is set before the tap, so the confirmation that TemporarySave raises receives
            // "Common_Ok".
            app.Answer(App.Text("Common_Ok")).Tap("OnClickedCommandAsync", ButtonId.TemporarySave);
            Assert.Contains(App.Text("SoltaRenDialogMsg_TemporarySaveReport"), app.Dialogs.Last());
            app.WaitForPage<ReportListPage>();
            // No server number has been issued, so the draft shows an empty ReportId and
            // IsTemporary true.
            var listed = (Report)Assert.Single(Listed(app));
            Assert.True(listed.IsTemporary);
            Assert.Equal("", listed.ReportId);
            using (var db = app.Db())
            {
                var r = db.Table<DBReport>().Single();
                // The stored inspection code is CSR1, while the send request in SendJob carries
                // ReportType=RS1.
                Assert.Equal(("CSR1", "9251874PU", "0012", 2, 1018), (r.InspectionCode, r.PartsNo, r.FirNo, r.ReturnType, r.OperatingTime));
                // Picking "Cylinder" is stored as core code "01" in the child row keyed by the
                // report's Id.
                Assert.Equal("01", db.Table<DBCoreInspectionCoreType>().Single(c => c.ParentPrimaryKey == r.Id).CoreCode);
                var parts = db.Table<DBParts>().ToList();
                Assert.Equal(new[] { "entire", "other", "parts" }, parts.Select(p => p.CaptureCd).OrderBy(c => c));
                // Each photo has its main image and thumbnail files on disk, and each links back
                // to the report row.
                Assert.All(parts, p => Assert.True(File.Exists(p.ImgPathMain) && File.Exists(p.ImgPathThumbnail) && p.ReportPrimaryKey == r.Id));
            }
            // Neither endpoint was called, so the draft exists only on the device.
            Assert.Empty(app.Requests("Common_File_Registration"));
            Assert.Empty(app.Requests("Reman_Report_Registration"));
        }

        static void SendJob()
        {
            var app = FillAll(NewCoreReport());

            // harmless mistake: sending offline is refused (4353), nothing is sent
            app.Online = false;
            app.Tap("OnClickedCommandAsync", ButtonId.Save);
            Assert.Contains(App.Text("Common_DialogMsg_UsageProhibited"), app.Dialogs.Last());
            Assert.IsType<CoreReportCreatePage>(app.Page);
            app.Online = true;

            // the job: confirm 16386 → one file registration per photo, then the report registration
            app.Answer(App.Text("Common_Ok")).Tap("OnClickedCommandAsync", ButtonId.Save);
            Assert.Contains(App.Text("SoltaRenDialogMsg_SaveReport"), app.Dialogs.Last());
            app.WaitForPage<ReportListPage>();
            var log = app.ServerLog.ToList();
            var files = app.Requests("Common_File_Registration");
            // Three file registrations answered 200, which matches the three photos set by
            // FillAll.
            Assert.Equal(3, files.Count(l => l.Contains("-> 200")));
            var report = Assert.Single(app.Requests("Reman_Report_Registration"));
            Assert.Contains("-> 200", report);
            Assert.Contains("ReportType=RS1 photos=3", report);
            // Each file registration appears in the server log ahead of the report registration.
            Assert.All(files, f => Assert.True(log.IndexOf(f) < log.IndexOf(report)));
            // The number is the text after "ReportNo=" (9 characters) up to the next space. For
            // example, "ReportNo=1384 ReportType=RS1" yields "1384".
            var reportNo = report.Substring(report.IndexOf("ReportNo=") + 9).Split(' ')[0];
            Assert.Equal("1384", reportNo);

            var listed = (Report)Assert.Single(Listed(app));
            Assert.Equal((reportNo, false), (listed.ReportId, listed.IsTemporary));
            using (var db = app.Db())
            {
                Assert.Equal(reportNo, db.Table<DBReport>().Single().ReportId);
                // Each photo row now holds a file id beginning with "F", set from the server's
                // answers.
                Assert.All(db.Table<DBParts>().ToList(), p => Assert.StartsWith("F", p.FileId));
            }

            // the mail link of the sent report: opened from the list, "send mail" shares its detail-page link
            Steps.TapRow(app, listed);
            app.WaitForPage<CoreReportCreatePage>();
            app.Tap("OnClickedCommandAsync", ButtonId.SendMail);
            // The mail is checked through the last intent the device host recorded as started.
            var mail = Android.Host.DeviceState.StartedIntents.Last();
            Assert.Equal(("android.intent.action.SEND", "text/html"), (mail.Action, mail.Type));
            Assert.Equal("GarteLix Remanufacturing Report ID=" + reportNo, mail.Extras["android.intent.extra.SUBJECT"]);
            // The mail body is the detail-page URL that the app's own helper builds for the same
            // report number.
            Assert.Equal(SoltaRen.Utils.Util.GetReportDetailPageUrl(reportNo), mail.Extras["android.intent.extra.TEXT"]);
        }

        static void DeleteJob()
        {
            // The draft is saved here without a queued answer, and the report is then reopened
            // from its list row.
            var app = FillAll(NewCoreReport());
            app.Tap("OnClickedCommandAsync", ButtonId.TemporarySave);
            app.WaitForPage<ReportListPage>();
            Steps.TapRow(app, Assert.Single(Listed(app)));
            app.WaitForPage<CoreReportCreatePage>();
            // The reopened draft restores core code "01" and all three photos.
            Assert.Equal(("01", 3), (((CoreInspectionManager)app.Get("CoreMgr")).CReport.CoreProductCd, ((CoreInspectionManager)app.Get("CoreMgr")).Status.PartsCount));

            // harmless mistake: "Cancel" at the delete confirmation (16385) keeps the report
            app.Answer(App.Text("Common_Cancel")).Tap("OnClickedCommandAsync", ButtonId.Delete);
            Assert.Contains(App.Text("SoltaRenDialogMsg_DeleteReport"), app.Dialogs.Last());
            Assert.IsType<CoreReportCreatePage>(app.Page);

            // With "Common_Ok" answered, the report leaves the list.
            app.Answer(App.Text("Common_Ok")).Tap("OnClickedCommandAsync", ButtonId.Delete);
            app.WaitForPage<ReportListPage>();
            Assert.Empty(Listed(app));
            using (var db = app.Db())
            {
                // Deletion sets the Deleted flag to 1: the report row and every photo row remain
                // in the tables.
                Assert.Equal(1, db.Table<DBReport>().Single().Deleted);
                Assert.All(db.Table<DBParts>().ToList(), p => Assert.Equal(1, p.Deleted));
            }
        }

        static void EleventhOtherPhotoJob()
        {
            var app = NewCoreReport();
            // Ten "other" photos fill that kind's list to its limit.
            for (var i = 1; i <= 10; i++) Steps.CameraPhoto<CoreCapturePage>(app, "OnCaptureClickedCommndAsync3", $"other{i}.jpg");
            Assert.Equal(10, ((CoreInspectionManager)app.Get("CoreMgr")).CPartsList3.Count);

            // harmless mistake: an 11th "other" photo is refused (16391) before the camera starts
            app.Camera(App.MakeJpeg("other11.jpg")).Tap("OnCaptureClickedCommndAsync3");
            // The expected text is the keyed message formatted with the limit 10.
            Assert.Contains(string.Format(App.Text("SoltaRen_DialogMsg_OverMaxOtherPartsListSize"), 10), app.Dialogs.Last());
            Assert.IsType<CoreReportCreatePage>(app.Page);
            Assert.Equal(10, ((CoreInspectionManager)app.Get("CoreMgr")).CPartsList3.Count);
        }
    }
}
