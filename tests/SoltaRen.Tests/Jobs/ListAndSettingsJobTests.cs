using System;
using System.IO;
using System.Linq;
using Newtonsoft.Json.Linq;
using SoltaRen.Database.Models;
using SoltaRen.Models;
using SoltaRen.Models.Core;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>
    /// Belongs to the non-parallel "Jobs" collection, because Job.Run sets HOME, SOLTAREN_SERVER
    /// and the console for the whole process.
    /// </summary>
    [Collection("Jobs")]
    public class ListAndSettingsJobTests
    {
        static JObject Seed => JObject.Parse(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "server", "seed.json")));

        /// <summary>The held machines on two phones: "no" to the held-machine question (harmless), then "yes" on another phone (the machine search suggests them).</summary>
        [Fact]
        public void HeldMachineData() { Job.Run(DeclineHeldMachineJob); Job.Run(HeldMachineJob); }

        /// <summary>
        /// Declining must leave nothing downloaded: no request is logged and the table stays empty.
        /// </summary>
        static void DeclineHeldMachineJob()
        {
            var app = App.Launch();
            // Answers are queued before the step that raises the dialog; LoginAndAgree is where
            // the held-machine question appears.
            app.Answer(App.Text("Common_No"));
            Steps.LoginAndAgree(app);
            Assert.Contains(app.Dialogs, d => d.Contains(App.Text("SoltaRenDialogMsg_AskDownloadHeldMachineAllInfo")));
            // Declining still records the initial-suggest property as true.
            Assert.Equal(true, app.Properties["PropertiesDictionaryKeyInitialSuggest"]);
            Assert.Empty(app.Requests("Common_HeldMachine_All_Search"));
            Assert.Equal(0, app.Count("DBHeldMachineSearchData"));
        }

        static void HeldMachineJob()
        {
            var app = App.Launch();
            app.Answer(App.Text("Common_Yes"));
            Steps.LoginAndAgree(app);
            // The download finishes later than login returns, so this waits for its result dialog
            // rather than checking at once.
            app.WaitFor(() => app.Dialogs.Any(d => d.Contains(App.Text("SoltaRenDialogMsg_LoadSuggestDataResult"))), "the download-complete dialog");
            var line = Assert.Single(app.Requests("Common_HeldMachine_All_Search"));
            // A single request covers every machine: the stored row count below equals the seed's
            // machine count.
            Assert.Contains("?Lmt=10000&Start=1 -> 200", line);
            var machines = Seed["machines"];
            using (var db = app.Db())
            {
                var rows = db.Table<DBHeldMachineSearchData>().ToList();
                Assert.Equal(machines.Count(), rows.Count);
                Assert.Equal(machines.Select(m => (string)m["SerialNo"]).OrderBy(s => s), rows.Select(r => r.SerialNumber).OrderBy(s => s));
            }
            Assert.Equal(true, app.Properties["PropertiesDictionaryKeyInitialSuggest"]);

            // they are the machine search's suggestions: a PIN picked from the drop-down fills model, serial and customer
            Steps.ChooseReportType(app, "Choices_Core_Return").WaitForPage<SearchByMachineryInformationPage>();
            // The PIN suggestion field is found by its suggest key.
            var pin = Steps.SuggestionField(SoltaRen.Consts.SuggestKeys.Pin);
            app.Type(pin, "DFCA3");
            // Typing part of a model shows both seed PINs that contain it, in this order.
            Assert.Equal(new[] { "HCMDFCA3C00502114", "HCMDFCA3L00502013" }, app.DropDown(pin));
            // Picking fills the other fields later, so this waits until Serial holds the picked
            // machine's serial.
            app.Pick(pin, "HCMDFCA3L00502013").WaitFor(() => (string)app.Get("Serial") == "502013", "the machine filled");
            Assert.Equal(("HCMDFCA3L00502013", "DFCA3", "C001", "Yamada Kensetsu"),
                         ((string)app.Get("Pin"), (string)app.Get("ModelCode"), (string)app.Get("CustomerCode"), (string)app.Get("CustomerName")));
        }

        /// <summary>"+" → core return report for this machine, the items a draft needs, "temporary save" → back on the list.</summary>
        static void CoreDraft(App app, string serial, string hours)
        {
            // The core return report is opened for the machine with this serial, and the three
            // capture commands each get a camera photo.
            Steps.NewReportForMachine<CoreReportCreatePage>(app, "Choices_Core_Return", serial);
            foreach (var capture in new[] { "OnCaptureClickedCommndAsync", "OnCaptureClickedCommndAsync2", "OnCaptureClickedCommndAsync3" })
                Steps.CameraPhoto<CoreCapturePage>(app, capture, capture + ".jpg");
            Steps.PickCore(app, "Cylinder");
            // Operating hours are passed as text, as the entry field would give them; the list
            // later reads them back as numbers.
            app.Set("CoreMgr.CReport.PartsNo", "9251874PU").Set("CoreMgr.CReport.OrderNo", "1N48367001329").Set("CoreMgr.CReport.OperatingTime", hours);
            // The queued OK confirms the temporary-save dialog, after which the list page returns.
            app.Answer(App.Text("Common_Ok")).Tap("OnClickedCommandAsync", CoreReportCreatePageViewModel.ButtonId.TemporarySave);
            app.WaitForPage<ReportListPage>();
        }

        /// <summary>Two drafts listed as not uploaded; sorted by operating hours (saved); one opened into its page.</summary>
        [Fact]
        public void ReportList() => Job.Run(ReportListJob);

        static void ReportListJob()
        {
            var app = Steps.LoginAndAgree();
            var list = app.Vm<ReportListPageViewModel>().RLMgr;
            Assert.Empty(list.DisplayReportList);
            // Sorting is offered only once the list has reports.
            Assert.False(list.Properties.Sortable);
            CoreDraft(app, "502013", "1018");
            CoreDraft(app, "502114", "3250");
            // Reads the list on the main thread, where the list is read and changed.
            Report[] Listed() => Android.Host.MainThread.Invoke(() => list.DisplayReportList.Cast<Report>().ToArray());
            Assert.Equal(new[] { "502114", "502013" }, Listed().Select(r => r.SerialNumber));   // newest first
            // Drafts are temporary and have no report ID yet.
            Assert.All(Listed(), r => Assert.True(r.IsTemporary && r.ReportId == ""));
            Assert.True(list.Properties.Sortable);

            // harmless mistake: choosing the order already shown saves nothing
            Steps.Sort(app, 0);
            // No sort-condition key is written when the chosen order is the one already shown.
            Assert.False(app.Properties.ContainsKey("PropertiesDictionaryKeySortCondition"));

            Steps.Sort(app, 3);   // operating hours ascending
            Assert.Equal(new[] { 1018, 3250 }, Listed().Select(r => r.OperatingTime));
            Assert.Equal(3, app.Properties["PropertiesDictionaryKeySortCondition"]);
            // The stored sort condition is shown as its localised text.
            Assert.Equal(App.Text("Common_SortCondition_OperatingTime_Inc"), ((ApplicationManager)app.Get("AppMgr")).ApplicationSettings.ReportSortingConditionsAsString);

            // After the ascending sort, the second row is the 3250-hour draft for 502114, which
            // the opened page must show.
            Steps.TapRow(app, Listed()[1]);
            app.WaitForPage<CoreReportCreatePage>();
            Assert.Equal(("502114", 3250), (app.Vm<CoreReportCreatePageViewModel>().CoreMgr.CReport.SerialNumber, app.Vm<CoreReportCreatePageViewModel>().CoreMgr.CReport.OperatingTime));
        }

        /// <summary>"Update home position" for all held machines, then nearby (wide radius); the settings after a restart.</summary>
        [Fact]
        public void Settings() => Job.Run(UpdateHomePositionJob, SettingsAfterRestartJob);

        static void UpdateHomePositionJob()
        {
            var app = App.Launch();
            app.Answer(App.Text("Common_No"));
            Steps.LoginAndAgree(app);
            Steps.Menu(app, "Setting_Title").WaitForPage<SettingPage>();

            // With search-all on, the update downloads every held machine, asking the same
            // question as at login and then reporting the result.
            app.Set("AppManager.ApplicationSettings.IsSearchAll", true).Tap("OnUpdateHomeClickedCommandAsync");
            app.WaitFor(() => app.Dialogs.LastOrDefault()?.Contains(App.Text("SoltaRenDialogMsg_LoadSuggestDataResult")) == true, "the download result");   // stored off the main thread
            Assert.Contains(App.Text("SoltaRenDialogMsg_AskDownloadHeldMachineAllInfo"), app.Dialogs[app.Dialogs.Count - 2]);
            Assert.Contains(App.Text("SoltaRenDialogMsg_LoadSuggestDataResult"), app.Dialogs.Last());
            Assert.Single(app.Requests("Common_HeldMachine_All_Search"));
            Assert.Equal(Seed["machines"].Count(), app.Count("DBHeldMachineSearchData"));

            // harmless mistake: "nearby" before the phone has a position -> dialog 3, nothing sent
            app.Set("AppManager.ApplicationSettings.IsSearchAll", false).Set("AppManager.ApplicationSettings.IsWideArea", true)
               .Set("AppManager.ApplicationSettings.IsVisiableReportType", true).Tap("OnUpdateHomeClickedCommandAsync");
            // Without a location, the nearby update stops at this dialog and sends no request.
            Assert.Contains(App.Text("Common_DialogMsg_LocationNotAvailable"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_HeldMachine_Search"));

            // The dialog count is taken first, so the wait can tell when both the question and the
            // result have arrived.
            var dialogs = app.Dialogs.Count;
            app.Location(35.6812, 139.7671).Tap("OnUpdateHomeClickedCommandAsync");   // Tokyo, radius 0.5 x 900 + 100 = 550 km
            app.WaitFor(() => app.Dialogs.Count >= dialogs + 2, "the home position result");   // stored off the main thread
            Assert.Contains(App.Text("SoltaRenDialogMsg_AskSetHomePosition"), app.Dialogs[app.Dialogs.Count - 2]);
            Assert.Contains("?Lat=35.6812&Lon=139.7671&Rds=550&Lmt=10000&Start=1 -> 200", Assert.Single(app.Requests("Common_HeldMachine_Search")));
            using (var db = app.Db())   // the seed machines within 550 km of Tokyo (Tokyo x3, Osaka)
                Assert.Equal(new[] { "001234", "300555", "502013", "502114" }, db.Table<DBHeldMachineSearchData>().ToList().Select(r => r.SerialNumber).OrderBy(x => x));
            // The last update date is stored as yyyy/MM/dd text, so it is compared in invariant
            // culture.
            Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture), app.Properties["PropertiesDictionaryKeyLastUpdateDate"]);
            // The home position stored is the one set on the phone just before the update.
            Assert.Equal((35.6812, 139.7671), ((double)app.Properties["PropertiesDictionaryKeyHomeLatitude"], (double)app.Properties["PropertiesDictionaryKeyHomeLongitude"]));
        }

        /// <summary>
        /// Runs as a new process on the same folder, so everything checked here comes from storage.
        /// </summary>
        static void SettingsAfterRestartJob()
        {
            var app = Steps.LoginAndAgree();
            // Seven report types appear because the previous process switched report types
            // visible.
            Assert.Equal(7, app.Vm<ReportListPageViewModel>().RLMgr._reportType.Count);   // report types shown
            Steps.Menu(app, "Setting_Title").WaitForPage<SettingPage>();
            var settings = ((ApplicationManager)app.Get("AppManager")).ApplicationSettings;
            // The slider value 0.5 is the radius factor the previous process used for its nearby
            // search.
            Assert.Equal((false, true, true, 0.5f), (settings.IsSearchAll, settings.IsWideArea, settings.IsVisiableReportType, settings.SliderValue));
            Assert.Equal((35.6812, 139.7671), (settings.HomeLatitude, settings.HomeLongitude));
            Assert.Equal(DateTime.Now.ToString("yyyy/MM/dd", System.Globalization.CultureInfo.InvariantCulture), settings.HomeLastUpdateDate);
        }

        /// <summary>The help manual from the menu: "no" with none stored (harmless), then downloaded, stored and opened.</summary>
        [Fact]
        public void HelpManual() => Job.Run(HelpManualJob);

        static void HelpManualJob()
        {
            var app = Steps.LoginAndAgree();

            // harmless mistake: "no" to the download with no manual on the phone -> "not found", nothing opened
            app.Answer(App.Text("Common_No"));
            Steps.Menu(app, "Menu_Label_manual");
            // Declining the download with no manual stored ends with the not-found message.
            Assert.Contains(App.Text("Common_DialogMsg_AskManualDownload_NoExists"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_HelpManual_Download"));
            // Nothing is opened: no intent is started.
            Assert.Empty(Android.Host.DeviceState.StartedIntents);

            // Yes accepts the download, and OK dismisses the result dialog.
            app.Answer(App.Text("Common_Yes"), App.Text("Common_Ok"));
            Steps.Menu(app, "Menu_Label_manual");
            Assert.Contains(App.Text("Common_DialogMsg_ResultManualDownload"), app.Dialogs.Last());
            Assert.Contains("?AppCode=4&LangId=", Assert.Single(app.Requests("Common_HelpManual_Download")));
            // Searches all directories so the check does not depend on the subfolder the manual is
            // stored in.
            var file = Directory.GetFiles(App.DataFolder, "SoltaRen_HelpManual.pdf", SearchOption.AllDirectories).Single();
            // Latin-1 maps each byte to one character, so the file's bytes are compared exactly
            // with the seed's English manual text.
            Assert.Equal((string)Seed["manuals"]["en"], System.Text.Encoding.Latin1.GetString(File.ReadAllBytes(file)));
            var intent = Assert.Single(Android.Host.DeviceState.StartedIntents);
            // The manual is opened with a VIEW intent typed as a PDF.
            Assert.Equal(("android.intent.action.VIEW", "application/pdf"), (intent.Action, intent.Type));
        }
    }
}
