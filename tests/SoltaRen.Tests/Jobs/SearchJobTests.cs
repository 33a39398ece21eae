using System;
using System.Collections.Generic;
using System.Linq;
using Android.Host;
using GarteLix.Network.Model;
using SoltaRen.Controls.Cell;
using SoltaRen.Effect;
using SoltaRen.Models;
using SoltaRen.ViewModels;
using SoltaRen.Views;
using Xamarin.Forms;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>New report -> machine search: each search way ends with the chosen machine in the new report.</summary>
    [Collection("Jobs")]
    public class SearchJobTests
    {
        [Fact]
        public void ChooseReportTypeAndOtherManufacturer() => Job.Run(ChooseReportTypeJob);

        [Fact]
        public void SearchNearby() => Job.Run(NearbyJob);

        [Fact]
        public void SearchByMachineData() => Job.Run(MachineDataJob);

        [Fact]
        public void SearchByQr() => Job.Run(QrStickerJob, QrPinJob);

        [Fact]
        public void SearchOffline() => Job.Run(OfflineJob);

        /// <summary>The "+" list offers the two core reports (the "show report types" setting is off);
        /// Back from the search makes no report; "other manufacturer" opens a total-loss report with no machine.</summary>
        static void ChooseReportTypeJob()
        {
            var app = Steps.LoginAndAgree(App.Launch().Answer(App.Text("Common_No")));
            Assert.Equal(new[] { App.Text("Choices_Core_Return"), App.Text("Choices_Core_Total_Loss") }, Offered(app));

            // harmless mistake: into the search and straight back -> no report
            Steps.ChooseReportType(app, "Choices_Core_Total_Loss");
            Assert.IsType<TabbedSearchPage>(MainThread.Invoke(() => app.Page.Parent));
            app.Back();
            app.WaitForPage<ReportListPage>();
            Assert.Equal(0, app.Count("DBReport"));

            Steps.ChooseReportType(app, "Choices_Core_Total_Loss");
            app.Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.OtherManufacturer);
            var report = NewReport(app);
            Assert.Equal("CSR2", report.InspectionCategory);
            Assert.True(string.IsNullOrEmpty(report.ModelCode) && string.IsNullOrEmpty(report.SerialNumber) && string.IsNullOrEmpty(report.Pin));
        }

        /// <summary>The machines near the position the GPS gave, nearest first; a row fills the new report.</summary>
        static void NearbyJob()
        {
            var app = Steps.LoginAndAgree(App.Launch().Answer(App.Text("Common_No")));
            Steps.ChooseReportType(app, "Choices_Core_Return");
            Tab<SearchByLocationPage>(app);

            // harmless mistake: re-search before the GPS has a position -> Common_Message_03, nothing sent
            app.Tap("OnReSearchClickedCommandAsync", LocationSearchFooter.ButtonType.ReSearch);
            Assert.Contains(App.Text("Common_Message_03"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_Machine_List_Search"));
            // the same by pulling the list down: the spinner stops again
            MainThread.Invoke(() => app.Page.Descendants().OfType<ListView>().Single().BeginRefresh());
            Assert.False((bool)app.Settle().Get("IsRefreshing"));

            app.Location(35.697, 139.701);
            app.Tap("OnReSearchClickedCommandAsync", LocationSearchFooter.ButtonType.ReSearch);
            Assert.Contains("?Lat=35.697&Lon=139.701&Rds=3&MaxNum=50&Start=1&SortKey=distance,asc ->", Assert.Single(app.Requests("Common_Machine_List_Search")));
            var rows = Rows(app);
            Assert.Equal(new[] { "502114", "502013" }, rows.Select(r => r.SerialNumber));
            Assert.Equal(2, app.Get("MachineCount"));

            Steps.TapRow(app, rows[0]);
            Assert.Contains("?Model=DFCA3&SerialNo=502114 ->", Assert.Single(app.Requests("Common_Machine_Search")));
            var report = NewReport(app);
            Assert.Equal(("DFCA3", "502114", "HCMDFCA3C00502114"), (report.ModelCode, report.SerialNumber, report.Pin));
        }

        /// <summary>Model and PIN typed in lower case are sent in upper case; Next asks for the following page.</summary>
        static void MachineDataJob()
        {
            var app = Steps.LoginAndAgree(App.Launch().Answer(App.Text("Common_No")));
            Steps.ChooseReportType(app, "Choices_Core_Return");
            Assert.IsType<SearchByMachineryInformationPage>(app.Page);

            // harmless mistakes: no criteria -> Common_Message_36 (nothing sent); no hit -> Common_Message_27
            app.Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            Assert.Contains(App.Text("Common_Message_36"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_Machine_List_Search"));
            app.Set("Serial", "999999").Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            Assert.Contains(App.Text("Common_Message_27"), app.Dialogs.Last());
            Assert.False((bool)app.Get("IsNextSearchable"));

            // 101 ZX120s: a page of 100, then Next asks from the 101st; the model typed in lower case goes out in upper case
            app.Set("Serial", "").Set("ModelCode", "zx120").Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            Assert.Contains("?Model=ZX120&MaxNum=100&Start=1&SortKey=distance,asc -> 200 result=0 HitCount=101", app.Requests("Common_Machine_List_Search").Last());
            Assert.Equal(100, Rows(app).Count);
            Assert.True((bool)app.Get("IsNextSearchable"));
            app.Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.NextSearch);
            Assert.Contains("?Model=ZX120&MaxNum=100&Start=101&", app.Requests("Common_Machine_List_Search").Last());
            Assert.Equal(101, Rows(app).Count);
            Assert.False((bool)app.Get("IsNextSearchable"));

            // Close, then a PIN typed in lower case
            app.Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Close);
            app.Set("ModelCode", "").Set("Pin", "hcmdfca3l00502013").Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            Assert.Contains("?PinVin=HCMDFCA3L00502013&MaxNum=100&Start=1&", app.Requests("Common_Machine_List_Search").Last());
            var row = Assert.Single(Rows(app));

            Steps.TapRow(app, row);
            var report = NewReport(app);
            Assert.Equal(("DFCA3", "502013", "HCMDFCA3L00502013"), (report.ModelCode, report.SerialNumber, report.Pin));
        }

        /// <summary>A sticker URL is looked up by its ID; a URL without ID is refused and the scan goes on.</summary>
        static void QrStickerJob()
        {
            var app = Steps.LoginAndAgree(App.Launch().Answer(App.Text("Common_No")));
            Steps.ChooseReportType(app, "Choices_Core_Return");
            Tab<SearchByQrCodePage>(app);

            // harmless mistake: a URL with no ID -> "no machine" dialog, nothing sent
            app.QrFrame("https://hcm.example/sticker?id=STK0002");
            app.WaitFor(() => app.Dialogs.Count > 0, "the not-acceptable dialog");
            Assert.Contains(App.Text("Common_DialogMsg_NoMachineResult"), app.Dialogs.Last());
            Assert.Empty(app.Requests("Common_Machine_Search"));

            app.QrFrame("https://hcm.example/sticker?ID=STK0002");
            var report = NewReport(app);
            Assert.Contains("?Sticker=STK0002 ->", Assert.Single(app.Requests("Common_Machine_Search")));
            Assert.Equal(("DFCA3", "502114", "HCMDFCA3C00502114"), (report.ModelCode, report.SerialNumber, report.Pin));
        }

        /// <summary>The QR search, the app started again: any other text is looked up as a PIN.</summary>
        static void QrPinJob()
        {
            var app = Steps.LoginAndAgree();
            Steps.ChooseReportType(app, "Choices_Core_Return");
            Tab<SearchByQrCodePage>(app);
            app.QrFrame("HCMZX135E00300555");
            var report = NewReport(app);
            Assert.Contains("?Pinvin=HCMZX135E00300555 ->", app.Requests("Common_Machine_Search").Last());
            Assert.Equal(("ZX135", "300555", "HCMZX135E00300555"), (report.ModelCode, report.SerialNumber, report.Pin));
        }

        /// <summary>With the held machines downloaded and no network, the two-tab offline search finds them locally (a serial typed
        /// fills the rest from them).</summary>
        static void OfflineJob()
        {
            var app = Steps.LoginAndAgree(App.Launch().Answer(App.Text("Common_Yes")));
            app.WaitFor(() => app.Count("DBHeldMachineSearchData") > 0, "the held machines stored");
            app.Online = false;
            var before = app.ServerLog.Length;
            Steps.ChooseReportType(app, "Choices_Core_Return");
            Assert.IsType<TabbedOfflineSearchPage>(MainThread.Invoke(() => app.Page.Parent));

            // harmless mistake: a serial no machine has -> Common_Message_27
            app.Set("Serial", "777").Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            app.WaitFor(() => app.Dialogs.Any(d => d.Contains(App.Text("Common_Message_27"))), "the no-hit dialog");

            // the serial typed and committed with Done fills the held machine that has it
            var serial = Steps.SuggestionField(SoltaRen.Consts.SuggestKeys.SerialNumber);
            app.Type(serial, "1234").Done(serial);
            app.WaitFor(() => (string)app.Get("Pin") == "HCMZX200K00001234", "the machine filled");   // looked up off the main thread
            Assert.Equal(("ZX200", "001234", "C002"), ((string)app.Get("ModelCode"), (string)app.Get("Serial"), (string)app.Get("CustomerCode")));
            app.Tap("OnClickedCommandAsync", MachineSearchFooter.ClickValue.Search);
            app.WaitFor(() => Rows(app).Count > 0, "the local hit");   // searched off the main thread
            var row = Assert.Single(Rows(app));
            Steps.TapRow(app, row);
            var report = NewReport(app);
            Assert.Equal(("ZX200", "001234", "HCMZX200K00001234"), (report.ModelCode, report.SerialNumber, report.Pin));
            Assert.Equal(before, app.ServerLog.Length);
        }

        // ---- steps ----

        /// <summary>The texts the red "+" button's list offers.</summary>
        static string[] Offered(App app) => MainThread.Invoke(() =>
        {
            var add = app.Vm<ReportListPageViewModel>().OnReportTypeSelecedCommand;
            var button = app.Page.Descendants().First(e => AddPicker.GetCommand(e) == add);
            return AddPicker.GetItemsSource(button).Cast<string>().ToArray();
        });

        /// <summary>The user taps the tab that shows this page.</summary>
        static void Tab<TPage>(App app) where TPage : Page
        {
            MainThread.Invoke(() => { var tabs = (TabbedPage)app.Page.Parent; tabs.CurrentPage = tabs.Children.OfType<TPage>().First(); });
            app.WaitForPage<TPage>();
        }

        static List<ResponseModelCommonMachineListSearch.Data> Rows(App app) => MainThread.Invoke(() =>
            ((IEnumerable<ResponseModelCommonMachineListSearch.Data>)app.Get("MachineList")).ToList());

        /// <summary>The new report the create page shows.</summary>
        static Report NewReport(App app)
        {
            app.WaitForPage<CoreReportCreatePage>();
            return MainThread.Invoke(() => app.Vm<CoreReportCreatePageViewModel>().CoreMgr.CReport);
        }
    }
}
