using System.Linq;
using Android.Host;
using SoltaRen.Controls;
using SoltaRen.Database.Models;
using SoltaRen.Droid.CustomViews;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>The acceptance (receive) inspection report: the core report looked up, check items and photos, send.</summary>
    [Collection("Jobs")]
    public class ReceiveReportJobTests
    {
        [Fact]
        public void AcceptanceByTypedNumber() => Job.Run(AcceptanceByTypedNumberJob);

        [Fact]
        public void AcceptanceByQr() => Job.Run(AcceptanceByQrJob);

        [Fact]
        public void AcceptanceManualInput() => Job.Run(AcceptanceManualInputJob);

        /// <summary>Log in, switch on "show report types" in Settings, back to the list, choose the report type.</summary>
        static App NewReceiveReport(string choice)
        {
            var app = Steps.ShowReportTypes(Steps.LoginAndAgree());
            Steps.ChooseReportType(app, choice).WaitForPage<ReceiveReportCreatePage>();
            return app;
        }

        static Android.Widget.ExpandableListView CheckList(Page page) => (Android.Widget.ExpandableListView)App.NativeOf(page.Descendants().OfType<ExpandableListView>().Single());

        /// <summary>The rows of this kind the check list's native list shows.</summary>
        static System.Collections.Generic.IEnumerable<TRow> Rows<TRow>(Page page)
        {
            var list = CheckList(page);
            return Enumerable.Range(0, list.ChildCount).Select(list.GetChildAt).OfType<TRow>();
        }

        static string Title(CommonInspectionHeaderCell header) => header.FindViewById<Android.Widget.TextView>(SoltaRen.Droid.Resource.Id.headerTitle).Text;

        static ReceiveInspectionManager Rcv(App app) => app.Vm<ReceiveReportCreatePageViewModel>().RcvMgr;

        static void TypeReportNo(App app, string reportNo)
        {
            Android.Host.Dialogs.EnqueueText(reportNo);
            app.Tap(App.Text("ManualReportCreate_Button_ID"));
        }

        static void AcceptanceByTypedNumberJob()
        {
            var app = NewReceiveReport("Choices_Acceptance_Inspection");
            Assert.True((bool)app.Get("IsShowReceive"));

            // the core report by its typed number fills the report
            TypeReportNo(app, "1381");
            Assert.Single(app.Requests("Reman_ReportHeader_Search"), l => l.Contains("?ReportNo=1381 -> 200"));
            var r = Rcv(app).Report;
            Assert.Equal(("DFCA3", "502013", "HCMDFCA3L00502013", 1018), (r.ModelCode, r.SerialNumber, r.Pin, r.OperatingTime));
            Assert.Equal(("1N48367001329", "01", "9251874PU", "1", "1381"), (r.OrderNo, r.CoreCode, r.PartsNo, r.Number, r.OriginalReportNo));
            Assert.NotEmpty(Rcv(app).Headers);

            // an "entire" photo, a photo of the exterior check group, "abnormal", a check item ticked
            Steps.CameraPhoto<ReceiveCapturePage>(app, "OnCaptureClickedCommndAsync", "entire.jpg");
            var exterior = Rcv(app).Headers.First(h => h.CheckGroupCode == "09");
            Android.Views.View Exterior(Page page, int part) => Rows<CommonInspectionHeaderCell>(page)
                .Single(h => Title(h) == exterior.CheckGroupName).FindViewById(part);
            app.Camera(App.MakeJpeg("exterior.jpg")).Click(page => Exterior(page, SoltaRen.Droid.Resource.Id.headerPictureButton));
            app.WaitFor(() => exterior.ThumbnailCount == 1 && (bool)app.Get("IsAnyControlEnabled"), "the exterior photo saved");
            app.Click(page => Exterior(page, SoltaRen.Droid.Resource.Id.headerThumbnail)).WaitForPage<ReceivePhotosEditPage>();   // its thumbnail shows it
            app.Back().WaitForPage<ReceiveReportCreatePage>();
            var items = Rcv(app).Items.Count;
            app.Tap(App.Text("ManualReportCreate_Button_Yes"));
            Assert.True(Rcv(app).Report.ExteriorAbnormality);
            app.Click(page => Rows<CommonInspectionItemCell>(page).First().FindViewById(SoltaRen.Droid.Resource.Id.check_box));
            Assert.Single(Rcv(app).Items, i => i.State == 1);

            // harmless mistake: the core needs a factory management number -> 16659, nothing sent
            app.Tap("SaveCommandAsync");
            Assert.Contains(App.Text("SoltaRen_DialogMsg_ReportSaveValidation_FactoryManageNo"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Reman_Report_Registration"));

            // the factory management number from its QR, then send
            app.Tap("OnQRCaptureClickedCommndAsync").WaitForPage<SearchReportQRCodePage>();
            app.QrFrame("F-900").WaitForPage<ReceiveReportCreatePage>();
            Assert.Equal("F-900", Rcv(app).Report.FactoryManageNo);
            app.Answer(App.Text("Common_Ok")).Tap("SaveCommandAsync");
            app.WaitForPage<ReportListPage>();
            Assert.Equal(2, app.Requests("Common_File_Registration").Count(l => l.Contains("-> 200")));
            var sent = Assert.Single(app.Requests("Reman_Report_Registration"));
            Assert.Contains($"-> 200 result=0 ReportNo=1384 ReportType=RS3 photos=2 results={items} checked=1", sent);   // abnormal: every check item
            using (var db = app.Db())
                Assert.Equal("1384", db.Table<DBCommonInspectionReport>().Single().ReportId);

            // the server stored it: the same core report is now refused as already accepted (E26)
            Steps.ChooseReportType(app, "Choices_Acceptance_Inspection").WaitForPage<ReceiveReportCreatePage>();
            TypeReportNo(app, "1381");
            Assert.Contains(App.Text("Common_DialogMsg_Error_AcceptedReceive"), app.Dialogs.Last());
        }

        static void AcceptanceByQrJob()
        {
            var app = NewReceiveReport("Choices_Acceptance_Inspection");

            // harmless mistake: a core report that was already accepted (seed 1382 -> E26) is refused with its message
            TypeReportNo(app, "1382");
            Assert.Contains(App.Text("Common_DialogMsg_Error_AcceptedReceive"), app.Dialogs.Last());
            Assert.False(Rcv(app).Report.ShowReportInfo);

            // the core report by QR (searched as a core return report, RS1)
            app.Tap(App.Text("ManualReportCreate_Button_QR")).WaitForPage<SearchReportQRCodePage>();
            app.QrFrame("1381").WaitForPage<ReceiveReportCreatePage>();
            Assert.Single(app.Requests("Reman_ReportHeader_Search"), l => l.Contains("?ReportNo=1381&ReportType=RS1 -> 200"));
            var r = Rcv(app).Report;
            Assert.Equal(("DFCA3", "502013", "01", "1381"), (r.ModelCode, r.SerialNumber, r.CoreCode, r.OriginalReportNo));
            Assert.True((bool)app.Get("IsShowReportInfo"));
        }
    
        static void AcceptanceManualInputJob()
        {
            var app = NewReceiveReport("Choices_Acceptance_Inspection_Manual_Input");
            Assert.True((bool)app.Get("IsShowManualReceive"));
            Assert.False((bool)app.Get("IsShowReceive"));

            // typed by hand: machine, order, parts and factory numbers; an "entire" photo; "no abnormality"
            app.Set("RcvMgr.Report.ModelCode", "ZX200").Set("RcvMgr.Report.SerialNumber", "001234").Set("RcvMgr.Report.OperatingTime", "8120")
               .Set("RcvMgr.Report.OrderNo", "1N48367001400").Set("RcvMgr.Report.PartsNo", "9251874PU").Set("RcvMgr.Report.FactoryManageNo", "F-777");
            Steps.CameraPhoto<ReceiveCapturePage>(app, "OnCaptureClickedCommndAsync", "entire.jpg");
            app.Tap(App.Text("ManualReportCreate_Button_No"));

            // harmless mistake: no core chosen yet -> 16646, nothing sent
            app.Tap("SaveCommandAsync");
            Assert.Contains(App.Text("SoltaRen_DialogMsg_ReportSaveValidation_CoreProductCdData"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Reman_Report_Registration"));

            // the core from the picker brings its check groups; then send
            string cylinder;
            using (var db = app.Db()) cylinder = db.Table<DBMasterReInspectionItem>().First(x => x.CoreCode == "01").CoreName;
            Steps.PickCore(app, cylinder);
            Assert.Equal("01", Rcv(app).Report.CoreCode);
            var exterior = Rcv(app).Items.Count(x => x.CheckGroupCode == "09");
            Assert.True(exterior < Rcv(app).Items.Count);

            // the check list shows the exterior group, collapsed: a tap on its header opens it, one item ticked
            var group = Rcv(app).Headers.Single(h => h.CheckGroupCode == "09").CheckGroupName;
            Assert.Equal(new[] { group }, MainThread.Invoke(() => Rows<CommonInspectionHeaderCell>(app.Page).Select(Title).ToArray()));
            app.ClickRow(page =>
            {
                var list = CheckList(page);
                return (list, Enumerable.Range(0, list.ChildCount).Single(i => list.GetChildAt(i) is CommonInspectionHeaderCell h && Title(h) == group));
            }).Click(page => Rows<CommonInspectionItemCell>(page).First().FindViewById(SoltaRen.Droid.Resource.Id.check_box));
            Assert.Single(Rcv(app).Items, i => i.State == 1);
            app.Answer(App.Text("Common_Ok")).Tap("SaveCommandAsync");
            app.WaitForPage<ReportListPage>();
            var sent = Assert.Single(app.Requests("Reman_Report_Registration"));
            Assert.Contains("-> 200 result=0 ReportNo=1384 ReportType=RS", sent);
            Assert.EndsWith($" photos=1 results={exterior} checked=1", sent.TrimEnd());   // no abnormality: only the exterior group
            using (var db = app.Db())
                Assert.Equal(("1384", "CSR4", "F-777"), db.Table<DBCommonInspectionReport>().Select(x => (x.ReportId, x.InspectionCategory, x.FactoryManageNo)).Single());
        }
    }
}
