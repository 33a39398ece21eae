/*
 * Checks the app's start and its login page. A fresh start must show LoginPage with its view
 * model, have created every listed SQLite table and registered the platform services with
 * DependencyService, and send nothing to any /GarteLixAPI/ path. The online login passes two
 * refused attempts before a seed user succeeds, then compares the downloaded master rows with
 * counts taken from the test server's seed.json. StartWithSavedLogin runs two jobs, the second a
 * new launch that must show what the first saved.
 */
using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SoltaRen.Database.Models;
using SoltaRen.Interfaces;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    [Collection("Jobs")]
    public class StartAndLoginTests
    {
        [Fact]
        public void Start() => Job.Run(StartJob);

        [Fact]
        public void OnlineLogin() => Job.Run(OnlineLoginJob);

        /// <summary>Two app processes on one phone: "save" on at a login, then the next start shows the saved ID and password.</summary>
        [Fact]
        public void StartWithSavedLogin() => Job.Run(LoginWithSaveOn, StartAgain);

        static void LoginWithSaveOn()
        {
            var app = App.Launch();
            Assert.False((bool)app.Get("IsChecked"));
            // The login refuses this password, so the page stays; the next launch still shows
            // these values, so saving does not wait for a successful login.
            app.Set("GesId", "tanaka").Set("Password", "not-it").Set("IsChecked", true).Tap("OnLoginClickedCommand");
            Assert.IsType<LoginPage>(app.Page);
        }

        static void StartAgain()
        {
            var app = App.Launch();
            Assert.IsType<LoginPage>(app.Page);
            Assert.Equal("tanaka", app.Get("GesId"));
            Assert.Equal("not-it", app.Get("Password"));
            Assert.True((bool)app.Get("IsChecked"));
        }

        static void StartJob()
        {
            var app = App.Launch();

            Assert.IsType<LoginPage>(app.Page);
            Assert.IsType<LoginPageViewModel>(app.ViewModel);
            using (var db = app.Db())
            {
                // sqlite_master lists the tables of the app database; each model's mapped table
                // name must be among them.
                var tables = db.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table'");
                foreach (var t in new[] { typeof(DBReport), typeof(DBParts), typeof(DBHeldMachineSearchData), typeof(DBClassMasterInfo), typeof(DBClassMaster),
                                          typeof(DBInspectionTypeMaster), typeof(DBRemanPartMaster), typeof(DBMasterVersion), typeof(DBMasterModel),
                                          typeof(DBMasterInspectionItem), typeof(DBMasterReInspectionItem), typeof(DBMasterRemanParts),
                                          typeof(DBDisassemblyInspectionReport), typeof(DBInstallationInspectionReport), typeof(DBCommonInspectionReport),
                                          typeof(DBCommonInspectionHeader), typeof(DBCommonInspectionItem), typeof(DBCommonInspectionPhoto),
                                          typeof(DBCommonInspectionCoreType), typeof(DBCoreInspectionCoreType), typeof(DBCommonDeliveryInfoData),
                                          typeof(DBDisassemblyInspectionCoreType), typeof(DBUnitCodes) })
                    Assert.Contains(db.GetMapping(t).TableName, tables);
            }
            // DependencyService is queried inside the app's main thread through MainThread.Invoke.
            Android.Host.MainThread.Invoke(() =>
            {
                Assert.NotNull(DependencyService.Get<ISQLiteService>());
                Assert.NotNull(DependencyService.Get<ILocalize>());
                Assert.NotNull(DependencyService.Get<IApplicationUtil>());
                Assert.NotNull(DependencyService.Get<IImageHelper>());
                Assert.NotNull(DependencyService.Get<ILocation>());
                Assert.NotNull(DependencyService.Get<IMailService>());
                Assert.NotNull(DependencyService.Get<INativeUtil>());
                Assert.NotNull(DependencyService.Get<IWebBrowserService>());
                Assert.NotNull(DependencyService.Get<IEntryAlertService>());
            });
            Assert.DoesNotContain(app.ServerLog, l => l.Contains("/GarteLixAPI/"));
        }

        static void OnlineLoginJob()
        {
            var app = App.Launch();

            // harmless mistake 1: no ID -> dialog 4099, nothing sent
            app.Set("GesId", "").Set("Password", "Tanaka#2024").Tap("OnLoginClickedCommand");
            Assert.Contains(App.Text("SoltaRenDialogMsg_InvalidateCharacterGesIdOrPassword"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Reman_Login"));

            // harmless mistake 2: wrong password -> the error dialog, still on LoginPage
            app.Set("GesId", "tanaka").Set("Password", "wrong").Tap("OnLoginClickedCommand");
            Assert.NotEmpty(app.Requests("Reman_Login"));
            // Dialogs accumulate over the job: the empty-ID dialog and this error make two.
            Assert.Equal(2, app.Dialogs.Count);
            // Each dialog is recorded as its title, " | " and the rest, so the error title leads.
            Assert.StartsWith(App.Text("Common_DialogTitle_Error") + " | ", app.Dialogs.Last());
            Assert.IsType<LoginPage>(app.Page);
            // A refused login goes no further: no master download starts.
            Assert.Empty(app.Requests("Reman_AcceptanceInspection_Search"));

            // the job: a seed user logs in, the masters and delivery info are downloaded, first login -> terms page
            app.Set("Password", "Tanaka#2024").Tap("OnLoginClickedCommand");
            app.WaitForPage<TermsOfServicePage>();
            // A successful login calls each of these once; the earlier failed attempts added none.
            foreach (var endpoint in new[] { "Common_System_Auth", "Reman_AcceptanceInspection_Search", "Reman_Class_Search", "Reman_DeliveryInfo_Search" })
                Assert.Single(app.Requests(endpoint));
            Assert.Contains(app.Requests("Reman_Login"), l => l.Contains("-> 200"));

            var seed = JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "seed.json")));
            // One master row per check item, summed over every group of every acceptance
            // inspection: two inspections with groups of 3, 2 and 4 items give 9 rows.
            var checkItems = seed["acceptanceInspection"].Sum(c => c["checkGroupList"].Sum(g => g["checkItemList"].Count()));
            // Likewise one DBMasterRemanParts row per middle class under every large class of
            // every reman class entry.
            var middleClasses = seed["remanClasses"].Sum(p => p["largeClassList"].Sum(l => l["middleClassList"].Count()));
            using (var db = app.Db())
            {
                Assert.Equal(checkItems, db.Table<DBMasterReInspectionItem>().Count());
                Assert.Equal(middleClasses, db.Table<DBMasterRemanParts>().Count());
            }
            // The first login also leaves this flag set in the app's Properties.
            Assert.Equal(true, app.Properties["PropertiesDictionaryKeyInitialDeliverySuggest"]);
        }
    }
}
