/*
 * Seeds cs.db with one report of each of four kinds, logs in, and then reads the report list
 * page's displayed order after each sort choice. Each report's date and operating hours are chosen
 * so that all four orders come out different.
 */
using System;
using System.Linq;
using SoltaRen.Database;
using SoltaRen.Database.Models;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using SoltaRen.Tests.Jobs;
using Xunit;

namespace SoltaRen.Tests.Rules
{
    /// <summary>The report list's four orders (DataSortCondition) over one report of each kind read back from cs.db.</summary>
    [Collection("Jobs")]
    public class ReportListSortTests
    {
        [Fact]
        public void EachOrderOverAllKinds() => Job.Run(EachOrderJob);

        static void EachOrderJob()
        {
            var app = App.Launch();
            // one report of each kind in cs.db before the login: (inspection date, operating hours)
            var db = SQLiteManager.GetInstance();
            // Dates order the kinds Disassembly, Core, Installation, Common from oldest to newest.
            // Operating hours rank them Common 100, Installation 200, Disassembly 300, Core 500.
            db.UpdateObjectAsync<DBReport, Report>(new Report { InspectionCategory = "CSR1", InspectionDate = new DateTime(2024, 1, 2, 9, 0, 0), OperatingTime = 500 }).Wait();
            db.UpdateObjectAsync<DBCommonInspectionReport, CommonInspectionReport>(new CommonInspectionReport { InspectionCategory = "CSR3", InspectionDate = new DateTime(2024, 1, 4, 9, 0, 0), OperatingTime = 100 }).Wait();
            db.UpdateObjectAsync<DBDisassemblyInspectionReport, DisassemblyInspectionReport>(new DisassemblyInspectionReport { InspectionCategory = "CSR5", InspectionDate = new DateTime(2024, 1, 1, 9, 0, 0), OperatingTime = 300 }).Wait();
            db.UpdateObjectAsync<DBInstallationInspectionReport, InstallationInspectionReport>(new InstallationInspectionReport { InspectionCategory = "CS07", InspectionDate = new DateTime(2024, 1, 3, 9, 0, 0), OperatingTime = 200 }).Wait();
            Steps.LoginAndAgree(app);

            // Shortens each type name, so CommonInspectionReport becomes Common and Report becomes
            // Core. The list is read on the main thread.
            string Listed() => Android.Host.MainThread.Invoke(() => string.Join(" ", app.Vm<ReportListPageViewModel>().RLMgr.DisplayReportList.Select(r => r.GetType().Name.Replace("InspectionReport", "").Replace("Report", "Core"))));
            Assert.Equal("Common Installation Core Disassembly", Listed());   // the default: newest first
            // Index 0 is newest first, 1 is oldest first, 2 is most operating hours first and 3 is
            // fewest hours first.
            var expected = new[] { "Common Installation Core Disassembly", "Disassembly Core Installation Common", "Core Disassembly Installation Common", "Common Installation Disassembly Core" };
            // Ending on 0 checks that choosing the default again restores the first order.
            foreach (var index in new[] { 1, 2, 3, 0 })
            {
                Steps.Sort(app, index);
                Assert.Equal((index, expected[index]), (index, Listed()));
            }
        }
    }
}
