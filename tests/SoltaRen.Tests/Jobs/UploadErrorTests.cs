using System;
using System.Linq;
using System.Reflection;
using System.Windows.Input;
using SoltaRen.Controls.Cell;
using SoltaRen.Database.Models;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>
    /// The upload's error path: the server refuses an installation report registration. The report stays a draft in
    /// SQLite (temporary, no ReportId), the page's error handler shows the message FENNETORestOperation builds for the
    /// E-code, and the draft, mended and sent again, becomes that same row with the server's ReportNo.
    /// </summary>
    [Collection("Jobs")]
    public class UploadErrorTests
    {
        [Fact]
        public void RefusedReportStaysDraft() => Job.Run(RefusedReportJob);

        /// <summary>The message of SoltaRen.Network.Resx.AppResources (FENNETORestOperation's error texts).</summary>
        static string NetworkText(string key) => (string)typeof(LoginPage).Assembly.GetType("SoltaRen.Network.Resx.AppResources")
            .GetProperty(key, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Static).GetValue(null);

        static void RefusedReportJob()
        {
            var app = Steps.ShowReportTypes(Steps.LoginAndAgree());
            Steps.NewReportForMachine<InstallationReportCreatePage>(app, "Choices_Installation_Report");

            // the mistake the page lets through and the server refuses: installed before removed
            app.Set("InsMgr.CReport.UnitType", 0)
               .Set("InsMgr.CReport.RemovePartsNo", "123456").Set("InsMgr.CReport.RemovePartsSerialNumber", "ABC123")
               .Set("InsMgr.CReport.InstallPartsNo", "9876543").Set("InsMgr.CReport.InstallPartsSerialNumber", "77")
               .Set("InsMgr.CReport.RemoveDate", new DateTime(2024, 5, 3)).Set("InsMgr.CReport.InstallDate", new DateTime(2024, 4, 1));
            app.Answer(App.Text("Common_Ok")).Tap(App.Text("Common_Save"));
            app.WaitForPage<ReportListPage>();
            var refused = Assert.Single(app.Requests("Reman_Install_Parts_Report_Registration"));
            Assert.Contains("-> 400 result=1 E4 item='InstallPartsDt'", refused);
            Assert.StartsWith(App.Text("Common_DialogTitle_Error") + " | " + NetworkText("Common_DialogMsg_Operation_81_Error_E4") + " |", Assert.Single(app.Dialogs, d => d.StartsWith(App.Text("Common_DialogTitle_Error"))));
            long id;
            using (var db = app.Db())
            {
                var row = db.Table<DBInstallationInspectionReport>().Single();
                Assert.True(row.Temporary);
                Assert.True(string.IsNullOrEmpty(row.ReportId));
                id = row.Id;
            }
            var draft = (InstallationInspectionReport)Assert.Single(app.Vm<ReportListPageViewModel>().RLMgr.DisplayReportList);
            Assert.True(draft.IsTemporary && string.IsNullOrEmpty(draft.ReportId));

            // the draft, opened from the list and mended, is sent again: the same row gets the server's number
            Steps.TapRow(app, draft);
            app.WaitForPage<InstallationReportCreatePage>();
            app.Set("InsMgr.CReport.InstallDate", new DateTime(2024, 6, 1));
            app.Answer(App.Text("Common_Ok")).Tap(App.Text("Common_Save"));
            app.WaitForPage<ReportListPage>();
            var sent = app.Requests("Reman_Install_Parts_Report_Registration").Last();
            Assert.Contains("-> 200", sent);
            using (var db = app.Db())
            {
                var row = db.Table<DBInstallationInspectionReport>().Single();
                Assert.Equal((id, false), (row.Id, row.Temporary));
                Assert.Equal(sent.Substring(sent.IndexOf("ReportNo=") + 9).Split(' ')[0], row.ReportId);
            }
        }
    }
}
