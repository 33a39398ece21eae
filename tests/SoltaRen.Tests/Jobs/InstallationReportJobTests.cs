using System;
using System.IO;
using System.Linq;
using System.Windows.Input;
using Newtonsoft.Json.Linq;
using SoltaRen.Controls.Cell;
using SoltaRen.Database.Models;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>The installation report (CS07): machine search, unit search, part numbers from QR, dates, send.</summary>
    [Collection("Jobs")]
    public class InstallationReportJobTests
    {
        [Fact]
        public void InstallationReport() => Job.Run(InstallationReportJob);

        static void InstallationReportJob()
        {
            var app = Steps.ShowReportTypes(Steps.LoginAndAgree());

            // new installation report -> machine search (by machine data: the seed machine DFCA3 502013) -> unit search
            Steps.NewReportForMachine<InstallationReportCreatePage>(app, "Choices_Installation_Report");
            Assert.Contains(app.Requests("Reman_Unit_Search"), l => l.Contains("?Model=DFCA3&") && l.Contains("-> 200"));
            var ins = app.Vm<InstallationReportCreatePageViewModel>().InsMgr;
            var seedUnits = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "seed.json")))["units"]["DFCA3"];
            Assert.Equal(seedUnits.Select(u => (string)u["unitCd"]), ins.Units.Select(u => u.UnitCode));
            Assert.Equal(seedUnits.Select(u => (string)u["unitNm"]["en"]), ins.UnitNames);
            Assert.Equal("DFCA3", ins.CReport.ModelCode);

            // removal part from a 16-character QR, installed part from a "part/serial" QR
            app.Tap("InputQRRemovalCmd");
            app.WaitForPage<SearchReportQRCodePage>();
            app.QrFrame("0000123456ABC123").WaitForPage<InstallationReportCreatePage>();
            app.Tap("InputQRInstallCmd");
            app.WaitForPage<SearchReportQRCodePage>();
            app.QrFrame("9876543/77").WaitForPage<InstallationReportCreatePage>();
            Assert.Equal(("123456", "ABC123"), (ins.CReport.RemovePartsNo, ins.CReport.RemovePartsSerialNumber));
            Assert.Equal(("9876543", "77"), (ins.CReport.InstallPartsNo, ins.CReport.InstallPartsSerialNumber));
            Assert.Equal((DateTime.Today, DateTime.Today), (ins.CReport.RemoveDate, ins.CReport.InstallDate));

            // the installation date a month on: a touch opens its dialog, its year and month wheels turned, OK
            var installed = DateTime.Today.AddMonths(1);
            Android.Host.Dialogs.EnqueueTurns(installed.Year - DateTime.Today.Year, 1);
            app.Answer(App.Text("Common_Ok")).Click(page => App.NativeOf(page.Descendants().OfType<SoltaRen.Controls.TitledPicker>()
                .Single(p => p.Title == App.Text("ReportCreate_Label_InstallPartsDt"))).FindViewById(SoltaRen.Droid.Resource.Id.rl_wrapper));
            Assert.Equal(installed, ins.CReport.InstallDate);

            // harmless mistake: no unit chosen -> dialog 16660, nothing sent
            app.Tap(App.Text("Common_Save"));
            Assert.Contains(App.Text("InstalltionReportCreate_DialogMsg_ReportSaveValidation_UnitCode"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Reman_Install_Parts_Report_Registration"));

            // choose the second unit, send with a double tap on Save: the second tap finds the button busy, one report goes out
            app.Set("InsMgr.CReport.UnitType", 1);
            Assert.Equal("02", ins.CReport.UnitCd);
            var save = app.Page.ToolbarItems.Single(t => t.Text == App.Text("Common_Save"));
            for (var tap = 0; tap < 2; tap++)
                Android.Host.MainThread.Invoke(() => { if (save.IsEnabled) ((IMenuItemController)save).Activate(); });
            app.Settle().WaitForPage<ReportListPage>();
            var line = Assert.Single(app.Requests("Reman_Install_Parts_Report_Registration"));
            Assert.Contains("POST", line);
            Assert.Contains("-> 200", line);
            Assert.Contains($"UnitCd=02 InstallPartsDt={installed:yyyy-MM-dd}", line);
            var reportNo = line.Substring(line.IndexOf("ReportNo=") + 9).Split(' ')[0];
            using (var db = app.Db())
            {
                var row = db.Table<DBInstallationInspectionReport>().Single();
                Assert.Equal(reportNo, row.ReportId);
                Assert.False(row.Temporary);
                Assert.Equal((DateTime.Today, installed), (row.RemoveDate, row.InstallDate));
            }
            Assert.Contains(app.Vm<ReportListPageViewModel>().RLMgr.DisplayReportList, r => r is InstallationInspectionReport && r.ReportId == reportNo);
        }
    }
}
