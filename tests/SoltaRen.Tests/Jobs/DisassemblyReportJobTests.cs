using System;
using System.IO;
using System.Linq;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    [Collection("Jobs")]
    public class DisassemblyReportJobTests
    {
        [Fact]
        public void LookUpReceiveReport() => Job.Run(LookUpReceiveReportJob);

        [Fact]
        public void PhotosAndSend() => Job.Run(PhotosAndSendJob);

        [Fact]
        public void ManualInput() => Job.Run(ManualInputJob);

        /// <summary>Logged in (no held-machine download), "show report types" switched on in Settings, then "+" → this report type.</summary>
        static App NewReport(string choice) =>
            Steps.ChooseReportType(Steps.ShowReportTypes(Steps.LoginAndAgree(App.Launch().Answer(App.Text("Common_No")))), choice);

        /// <summary>A new disassembly report in read mode (CSR5).</summary>
        static App NewDisassemblyReport()
        {
            var app = NewReport("Choices_Disassembly_Report");
            app.WaitForPage<DisassemblyReportCreatePage>();
            Assert.True((bool)app.Get("IsShowRead"));
            return app;
        }

        static DisassemblyInspectionReport Report(App app) => app.Vm<DisassemblyReportCreatePageViewModel>().DisMgr.CReport;

        static void LookUpReceiveReportJob()
        {
            var app = NewDisassemblyReport();

            // harmless mistake: a receive report number that does not exist -> the server's "no data" error, nothing filled
            Android.Host.Dialogs.EnqueueText("9999");
            app.Tap("InputReceiveReportIdCmd");
            Assert.Contains("Reman_ReportHeader_Search?ReportNo=9999&ReportType=RS3", Assert.Single(app.Requests("Reman_ReportHeader_Search")));
            Assert.StartsWith(App.Text("Common_DialogTitle_Error") + " | ", app.Dialogs.Last());
            Assert.True(string.IsNullOrEmpty(Report(app).Pin));

            // typed receive report number
            Android.Host.Dialogs.EnqueueText("1383");
            app.Tap("InputReceiveReportIdCmd");
            Assert.Equal("HCMZX200K00001234", Report(app).Pin);
            Assert.Equal("ZX200", Report(app).ModelCode);
            Assert.Equal(8120, Report(app).OperatingTime);
            Assert.Equal("F-001", Report(app).FactoryManageNo);
            Assert.Equal("1383", Report(app).OriginalReportNo);
            Assert.Equal("16", Report(app).ReceiveCoreProductCode);

            // typed factory number
            Android.Host.Dialogs.EnqueueText("F-001");
            app.Tap("InputIDFactoryNoCmd");
            Assert.Contains("Reman_ReportHeader_Search?ReportType=RS3&FactoryManageNo=F-001", app.Requests("Reman_ReportHeader_Search").Last());
            Assert.Equal("9251874PU", Report(app).PartsNo);

            // factory number from a QR code
            app.Tap("InputQRFactoryNoCmd");
            app.WaitForPage<SearchReportQRCodePage>();
            app.QrFrame("F-001");
            app.WaitForPage<DisassemblyReportCreatePage>();
            Assert.Equal(4, app.Requests("Reman_ReportHeader_Search").Length);
            Assert.Equal("1383", Report(app).OriginalReportNo);
            Assert.Equal("HCMZX200K00001234", Report(app).Pin);
        }

        /// <summary>A photo in the phone's album, as a camera app leaves one: a media-store image row and its JPEG file.</summary>
        static void PhotoInAlbum(string name)
        {
            var resolver = Xamarin.Forms.Forms.Context.ContentResolver;
            var values = new Android.Content.ContentValues();
            values.Put("_display_name", name);
            values.Put("mime_type", "image/jpeg");
            var uri = resolver.Insert(Android.Provider.MediaStore.Images.Media.ExternalContentUri, values);
            using (var to = resolver.OpenOutputStream(uri))
            using (var from = File.OpenRead(App.MakeJpeg(name)))
                from.CopyTo(to);
        }

        /// <summary>A tap on the photo at this position in the gallery grid the platform shows (its renderer reads the album off the main thread).</summary>
        static App TapInGallery(App app, int position)
        {
            var selected = ((System.Collections.IList)app.Get("SelectedPathList")).Count;
            app.ClickRow(page => (App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.GalleryView>().Single()) as Android.Widget.GridView, position));
            return app.WaitFor(() => ((System.Collections.IList)app.Get("SelectedPathList")).Count == selected + 1, "the photo selected");
        }

        static void PhotosAndSendJob()
        {
            var app = NewDisassemblyReport();
            Android.Host.Dialogs.EnqueueText("1383");
            app.Tap("InputReceiveReportIdCmd");
            Steps.PickCore(app, "Travel motor");
            Assert.Equal("16", Report(app).CoreProductCd);

            // a photo from the gallery
            PhotoInAlbum("album.jpg");
            app.Answer(App.Text("Choices_Gallery")).Tap("OnCaptureClickedCommndAsync");
            app.WaitForPage<GalleryPage>();
            TapInGallery(app, 0).Tap("OnSaveClickedCommand");
            app.WaitForPage<DisassemblyReportCreatePage>();

            // a camera photo, class "Other"
            Steps.TakePhoto<DisassemblyCapturePage>(app.Answer(App.Text("Choices_Camera")), "OnCaptureClickedCommndAsync", "camera.jpg");
            Steps.PickClass(app, "Overall", "Other").Back();
            app.WaitForPage<DisassemblyReportCreatePage>();
            Assert.Equal(2, app.Vm<DisassemblyReportCreatePageViewModel>().DisMgr.CPartsList.Count);
            Assert.Equal(2, Directory.GetFiles(Path.Combine(App.DataFolder, ".disparts")).Count(f => !f.EndsWith("_s")));

            // harmless mistake: the required class "(Required) Whole" has no photo -> refused, nothing sent
            app.Tap(App.Text("Common_Save"));
            Assert.Contains(App.Text("SoltaRenDialogMsg_VilidateCheckError_RemanParts"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_File_Registration"));

            // the gallery photo gets the required class on the parts edit page
            app.Tap("OnMainPartsCommand", new SoltaRen.Controls.DisplaySelectPartsListView.ClickResult(SoltaRen.Controls.DisplaySelectPartsListView.CommandType.MainItemClick, 0));
            app.WaitForPage<DisassemblyPartsEditPage>();
            Steps.PickClass(app, "Overall", "(Required) Whole").Back();
            app.WaitForPage<DisassemblyReportCreatePage>();

            app.Tap(App.Text("Common_Save"));
            app.WaitForPage<ReportListPage>();
            Assert.Equal(2, app.Requests("Common_File_Registration").Length);
            var sent = Assert.Single(app.Requests("Reman_Report_Registration"));
            Assert.Contains("ReportType=RS5 photos=2", sent);
            using (var db = app.Db())
            {
                var row = db.Table<SoltaRen.Database.Models.DBDisassemblyInspectionReport>().Single();
                Assert.Equal("1384", row.ReportId);
                Assert.Equal(new[] { "16001001", "16001002" }, db.Table<SoltaRen.Database.Models.DBRemanPartMaster>().ToList().Select(p => p.ClassCode).OrderBy(c => c));
            }

            // the receive report now has its disassembly report: a second one is refused with the "already finalised" message
            Steps.ChooseReportType(app, "Choices_Disassembly_Report").WaitForPage<DisassemblyReportCreatePage>();
            Android.Host.Dialogs.EnqueueText("1383");
            app.Tap("InputReceiveReportIdCmd");
            Assert.Contains(App.Text("Common_DialogMsg_Error_AcceptedDisassembly"), app.Dialogs.Last());
        }

        /// <summary>CS06: through the machine search ("other manufacturer"), the machine typed in, one photo of the required class, send.</summary>
        static void ManualInputJob()
        {
            var app = NewReport("Choices_Disassembly_Report_Manual_Input");
            app.Tap("OnClickedCommandAsync", SoltaRen.Controls.Cell.MachineSearchFooter.ClickValue.OtherManufacturer);
            app.WaitForPage<DisassemblyReportCreatePage>();
            Assert.True((bool)app.Get("IsShowInput"));
            Assert.Equal(App.Text("Choices_Disassembly_Report_Manual_Input"), app.Get("PageTitle"));
            Steps.PickCore(app, "Travel motor");
            Steps.TakePhoto<DisassemblyCapturePage>(app.Answer(App.Text("Choices_Camera")), "OnCaptureClickedCommndAsync");
            Steps.PickClass(app, "Overall", "(Required) Whole").Back();
            app.WaitForPage<DisassemblyReportCreatePage>();
            app.Set("DisMgr.CReport.OperatingTime", "4100").Set("DisMgr.CReport.PartsNo", "9251874PU").Set("DisMgr.CReport.OrderNo", "1N48367001500");

            // harmless mistake: no machine typed -> refused, nothing sent
            app.Tap(App.Text("Common_Save"));
            Assert.Contains(App.Text("SoltaRen_DialogMsg_ReportSaveValidation_Require"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_File_Registration"));

            app.Set("DisMgr.CReport.ModelCode", "ZX200").Set("DisMgr.CReport.SerialNumber", "001234").Tap(App.Text("Common_Save"));
            app.WaitForPage<ReportListPage>();
            Assert.Single(app.Requests("Common_File_Registration"));
            Assert.Contains("ReportType=RS5 photos=1", Assert.Single(app.Requests("Reman_Report_Registration")));
            using (var db = app.Db())
                Assert.Equal(4100, db.Table<SoltaRen.Database.Models.DBDisassemblyInspectionReport>().Single().OperatingTime);
        }
    }
}
