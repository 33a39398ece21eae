/*
 * These tests drive the shared RestManager against a local FakeApi, which replays queued HTTP
 * answers in order and records each request it receives. Each test resets the singleton through
 * Fresh, queues operations with SetOperation, awaits StartAsync, and then checks the events
 * raised, the return code and the recorded requests. WithServerSetting sets SOLTAREN_SERVER for
 * the body and restores it afterwards. Most tests clear it, so BuildConfig's country addresses are
 * the real ones. The first test sets it to the fake's base and expects requests built from
 * BuildConfig addresses to reach the fake.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Linq;
using System.Resources;
using System.Threading.Tasks;
using GarteLix.Network;
using GarteLix.Network.Operations;
using SoltaRen.Consts;
using SoltaRen.Network.Operations;
using Xunit;

namespace SoltaRen.Tests.Network
{
    /// <summary>RestManager is a process-wide singleton and these tests set SOLTAREN_SERVER: they run one at a time.</summary>
    [CollectionDefinition("RestManager", DisableParallelization = true)]
    public class RestManagerCollection { }

    /// <summary>
    /// All tests share the collection declared above, so none of them overlaps another's use of the
    /// singleton or the environment variable.
    /// </summary>
    [Collection("RestManager")]
    public class RestManagerTests
    {
        /// <summary>
        /// A successful System_Auth answer: result "0" and one system code. It is the second answer
        /// in tests that expect the first call to decide whether a second one is ever sent.
        /// </summary>
        const string Ok = "{\"result\":\"0\",\"value\":{\"SystemCodes\":[\"4000000417\"]}}";

        /// <summary>
        /// Reads the message from the network assembly's resources under the current UI culture, so
        /// expectations match the text the manager formats.
        /// </summary>
        static string Res(string key) =>
            new ResourceManager("SoltaRen.Network.Resx.AppResources", typeof(RestManager).Assembly).GetString(key);

        /// <summary>
        /// Resets the singleton for one test and returns it. tokenTime sets the token's age, which
        /// decides whether a reissue is queued or the start is refused.
        /// </summary>
        static RestManager Fresh(FakeApi api, DateTime tokenTime)
        {
            var mgr = RestManager.GetInstance();
            // Clears any queue left by an earlier test, because every test gets the same instance.
            mgr.CancelOperations();
            // Points both the API and the location address at the fake.
            mgr.SetServerAddress(api.Base + "/GarteLixAPI", api.Base + "/GarteLixAPI");
            mgr.SetAccessToken("A1", "R1", tokenTime);
            return mgr;
        }

        static async Task WithServerSetting(string value, Func<Task> body)
        {
            // Saves the old value. Setting null removes the variable, and the finally block
            // restores the saved value even when an assertion throws.
            var old = Environment.GetEnvironmentVariable("SOLTAREN_SERVER");
            Environment.SetEnvironmentVariable("SOLTAREN_SERVER", value);
            try { await body(); }
            finally { Environment.SetEnvironmentVariable("SOLTAREN_SERVER", old); }
        }

        [Fact]
        public Task QueuedOperationsRunInOrderAndFireTheirEvents() => WithServerSetting(null, async () =>
        {
            // Disposing the fake at the end of the scope stops it before the next test creates its
            // own.
            using var api = new FakeApi();
            await WithServerSetting(api.Base, async () =>
            {
                var mgr = Fresh(api, DateTime.Now);
                // Replaces the fake addresses from Fresh with BuildConfig's JPN addresses. The
                // recorded requests below show that they still reach the fake while
                // SOLTAREN_SERVER holds its base.
                mgr.SetServerAddress(BuildConfig.ApiAddress("JPN"), BuildConfig.LocationApiAddress("JPN"));
                // The four answers are consumed in queue order: login, auth, machine list, then
                // coordinate conversion.
                api.Answer(200, "{\"result\":\"0\",\"value\":{\"accessToken\":\"A9\",\"refreshToken\":\"R9\",\"authentication\":\"00\",\"companyRank\":3,\"garteLixAgree\":1,\"garteLixAgreeHistory\":\"1\",\"countryCode\":\"JPN\",\"officeCode\":\"001\"}}")
                   .Answer(200, Ok)
                   .Answer(200, "{\"result\":\"0\",\"value\":{\"HitCount\":7,\"Machines\":[{\"Model\":\"PC200\",\"SerialNo\":\"123\",\"Latitude\":\"35.5\",\"Longitude\":139.25}]}}")
                   .Answer(200, "{\"Status\":\"10000\",\"Info\":\"OK\",\"Result\":[{\"X\":35.25,\"Y\":139.5}]}");
                var seen = new List<string>();
                var login = new SoltaRenLoginOperation(new SoltaRenLoginOperation.Args.Builder().SetGesId("u1").SetPassword("pw").SetLanguageCode("ja-JP").Build());
                // Each handler appends to seen, so the list shows both which events fired and in
                // what order.
                login.OnDataLoadedAsync += r => { seen.Add($"login {r.CountryCode} {r.OfficeCode} {r.AuthentificationStatus}"); return Task.CompletedTask; };
                var auth = new CommonSystemAuthOperation();
                auth.OnDataLoadedAsync += r => { seen.Add("auth " + string.Join(",", r.SystemCodes)); return Task.CompletedTask; };
                var list = new CommonMachineListSearchOperation(new CommonMachineListSearchOperation.Args.Builder().SetModel("pc200").Build());
                // Invariant formatting keeps the decimal point a dot whatever the current culture
                // is. The latitude arrives as the string "35.5" and is expected back as 35.5.
                list.OnDataLoadedAsync += (n, items) => { seen.Add(FormattableString.Invariant($"list {n} {items[0].ModelCode} {items[0].Latitude} {items[0].Longitude}")); return Task.CompletedTask; };
                var convert = new BeijingSuperMapConvertPointOperation(new BeijingSuperMapConvertPointOperation.Args.Builder().SetLatitude(35).SetLongitude(139).SetFrom("gps").SetTo("gcj02ll").Build());
                convert.OnDataLoadedAsync += r => { seen.Add(FormattableString.Invariant($"convert {r[0].X} {r[0].Y}")); return Task.CompletedTask; };
                // Operations run in the order they are queued.
                foreach (var op in new RestOperation[] { login, auth, list, convert }) mgr.SetOperation(op);

                Assert.Equal(RestManager.OperationStartSucceeded, await mgr.StartAsync(false));

                // The search was built with model "pc200", but both the parsed result and the
                // query string below carry PC200.
                Assert.Equal(new[] { "login JPN 001 00", "auth 4000000417", "list 7 PC200 35.5 139.25", "convert 35.25 139.5" }, seen);
                // The login's Basic header comes from the GES id and password, and its language
                // goes in the body. Later calls use the A9 token from the login answer rather than
                // A1 from Fresh. The coordinate conversion goes to /v1/coord/convert and sends
                // neither authorization nor a body.
                Assert.Equal(new[]
                {
                    "POST /GarteLixAPI/Reman_Login Basic dTE6cHc= LangId=ja-JP",
                    "GET /GarteLixAPI/Common_System_Auth Bearer A9 ",
                    "GET /GarteLixAPI/Common_Machine_List_Search?Model=PC200 Bearer A9 ",
                    "GET /v1/coord/convert?points=35,139&from=gps&to=gcj02ll&key=YOUR_DITUHUI_ACCESS_KEY  ",
                }, api.Requests.Select(r => $"{r.Method} {r.Url} {r.Auth} {r.Body}"));
                // A successful login leaves the manager authenticated.
                Assert.True(mgr.IsAuthenticated);
            });
        });

        /// <summary>
        /// key names a resource message and text is a literal message. The literal joins the
        /// operation id with each error's code, message and item, and an empty message is left out,
        /// as E3 shows.
        /// </summary>
        [Theory]
        // any operation: fixed messages first, everything else joined under "ID:<op>"
        [InlineData(false, "[]", null, "")]
        [InlineData(false, "[{\"code\":\"E2\",\"message\":\"Name too long\",\"item\":\"Name\"},{\"code\":\"E3\",\"message\":\"\",\"item\":\"X\"}]", null, "ID:34\n\nE2\nName too long\nName\n\nE3\nX")]
        [InlineData(false, "[{\"code\":\"E8\",\"message\":\"m\",\"item\":\"ReportNo,ReportType,FactoryManageNo\"}]", "Common_DialogMsg_Error_NoData", null)]
        [InlineData(false, "[{\"code\":\"E8\",\"message\":\"m\",\"item\":\"UnitCd\"}]", "Common_DialogMsg_Error_E4E8", null)]
        [InlineData(false, "[{\"code\":\"E8\",\"message\":\"m\",\"item\":\"Model,SerialNo,Pinvin\"}]", "Common_DialogMsg_Error_E8", null)]
        [InlineData(false, "[{\"code\":\"E2\",\"message\":\"m\",\"item\":\"\"},{\"code\":\"E25\",\"message\":\"m\",\"item\":\"\"}]", "Common_DialogMsg_Error_E25", null)]
        // operation 129 (install-parts registration): its own code + item rules come first
        [InlineData(true, "[{\"code\":\"E1\",\"message\":\"m\",\"item\":\"Model\"}]", "Common_DialogMsg_Operation_81_Error_E1", null)]
        [InlineData(true, "[{\"code\":\"E3\",\"message\":\"m\",\"item\":\"InstallPartsDt\"}]", "Common_DialogMsg_Operation_81_Error_E3_InstallPartsDt", null)]
        [InlineData(true, "[{\"code\":\"E8\",\"message\":\"m\",\"item\":\"UnitCd\"}]", "Common_DialogMsg_Operation_81_Error_E8_UnitCd", null)]
        [InlineData(true, "[{\"code\":\"E20\",\"message\":\"m\",\"item\":\"RemovalPartsDt, InstallPartsDt\"}]", "Common_DialogMsg_Operation_81_Error_E20_RemovalPartsDtInstallPartsDt", null)]
        [InlineData(true, "[{\"code\":\"E31\",\"message\":\"m\",\"item\":\"InstallPartsNo,InstallPartsSerialNo\"}]", "Common_DialogMsg_Operation_81_Error_E31_InstallPartsNoInstallPartsSerialNo", null)]
        [InlineData(true, "[{\"code\":\"E8\",\"message\":\"m\",\"item\":\"ReportNo,ReportType,FactoryManageNo\"}]", "Common_DialogMsg_Error_NoData", null)]
        [InlineData(true, "[{\"code\":\"E3\",\"message\":\"bad\",\"item\":\"Model\"}]", null, "ID:129\n\nE3\nbad\nModel")]
        public Task FailedResultRaisesOnErroredAndDropsTheQueue(bool installParts, string errors, string key, string text) => WithServerSetting(null, async () =>
        {
            using var api = new FakeApi();
            var mgr = Fresh(api, DateTime.Now);
            // The first call fails with result "1". The Ok answer is queued but is expected never
            // to be requested.
            api.Answer(200, "{\"result\":\"1\",\"errors\":" + errors + "}").Answer(200, Ok);
            // The registration operation reports id 129 and is sent as a POST. The auth operation
            // reports id 34 and is sent as a GET.
            RestOperation first = installParts
                ? new RemanInstallPartsReportRegistrationOperation(5, new RemanInstallPartsReportRegistrationOperation.Args.Builder().SetModel("PC200").SetUnitCd("01").Build())
                : new CommonSystemAuthOperation();
            var notified = new List<string>();
            // The handler records the id, the code and the message. The expected string below
            // shows the code is empty for these failures.
            mgr.OnErrored += (id, code, msg) => { notified.Add($"{id}|{code}|{msg}"); return Task.CompletedTask; };
            mgr.SetOperation(first);
            mgr.SetOperation(new CommonSystemAuthOperation());

            // A failed result makes StartAsync return -1.
            Assert.Equal(-1, await mgr.StartAsync());

            // Exactly one notification, even though two operations were queued.
            Assert.Equal(new[] { $"{(installParts ? 129 : 34)}||{(key != null ? Res(key) : text)}" }, notified);
            // Only one request was sent, so the second operation was dropped along with the queue.
            Assert.Single(api.Requests);
            Assert.Equal(installParts ? "POST" : "GET", api.Requests[0].Method);
            Assert.True(mgr.Canceled);
            // Nothing is left to run, so a second start returns the empty-queue code.
            Assert.Equal(RestManager.ErrorCodeNo_operationQueue, await mgr.StartAsync());
        });

        /// <summary>
        /// A login 401 with an empty body maps to the password message. Any other 401 gives an
        /// empty message. A 500 formats the status name into the HTTP-status message.
        /// </summary>
        [Theory]
        [InlineData(true, 401, "password")]
        [InlineData(false, 401, "")]
        [InlineData(false, 500, "InternalServerError")]
        public Task EmptyErrorStatusBecomesAMessage(bool login, int status, string expected) => WithServerSetting(null, async () =>
        {
            using var api = new FakeApi();
            var mgr = Fresh(api, DateTime.Now);
            // Only one answer is queued, because the failure stops the queue.
            api.Answer(status, "");
            string message = null;
            mgr.OnErrored += (id, code, msg) => { message = msg; return Task.CompletedTask; };
            mgr.SetOperation(login
                ? new SoltaRenLoginOperation(new SoltaRenLoginOperation.Args.Builder().SetGesId("u1").SetPassword("bad").SetLanguageCode("en-US").Build())
                : new CommonSystemAuthOperation());

            Assert.Equal(-1, await mgr.StartAsync(false));

            if (expected == "password")
                expected = new ResourceManager("SoltaRen.Resx.AppResources", typeof(RestManager).Assembly).GetString("Common_DialogMsg_PasswordIsIncorrect");
            else if (expected != "")
                expected = string.Format(Res("DialogMsg_Error_HttpStatusCode"), expected);
            Assert.Equal(expected, message);
        });

        [Fact]
        public Task TokenAgeDecidesReissueOrRefusal() => WithServerSetting(null, async () =>
        {
            using var api = new FakeApi();
            // after 120 minutes the reissue is queued in front and its new token is used next
            var mgr = Fresh(api, DateTime.Now.AddMinutes(-121));
            // The reissue answer uses capitalized AccessToken and RefreshToken keys, unlike the
            // login answer.
            api.Answer(200, "{\"result\":\"0\",\"value\":{\"AccessToken\":\"A2\",\"RefreshToken\":\"R2\"}}").Answer(200, Ok);
            var loaded = false;
            var auth = new CommonSystemAuthOperation();
            auth.OnDataLoadedAsync += r => { loaded = true; return Task.CompletedTask; };
            mgr.SetOperation(auth);

            // The reissue and the queued call both succeed, so StartAsync returns 0.
            Assert.Equal(0, await mgr.StartAsync());

            Assert.True(loaded);
            // The reissue goes out first with the old A1 bearer and the R1 refresh token in its
            // body. The queued call then carries A2.
            Assert.Equal(new[]
            {
                "POST /GarteLixAPI/Common_AccessToken_Reissue Bearer A1 {\"RefreshToken\":\"R1\"}",
                "GET /GarteLixAPI/Common_System_Auth Bearer A2 ",
            }, api.Requests.Select(r => $"{r.Method} {r.Url} {r.Auth} {r.Body}"));

            // after 24 hours nothing is sent, the queue is emptied and 39313 is returned
            Fresh(api, DateTime.Now.AddHours(-24).AddSeconds(-1));
            mgr.SetOperation(new CommonSystemAuthOperation());
            // The start is refused with 39313 before any request is sent.
            Assert.Equal(39313, await mgr.StartAsync());
            // The count is still 2, the requests from the first half.
            Assert.Equal(2, api.Requests.Count);
            // The refused start also cleared the queue.
            Assert.Equal(RestManager.ErrorCodeNo_operationQueue, await mgr.StartAsync(false));
        });

        [Theory]
        [InlineData(null, "https://app.portal-cn.example/GarteLixAPI", "https://app.portal-cn.example/GarteLixAPI")]
        [InlineData("CHN", "https://app.portal-cn.example/GarteLixAPI", "https://location.portal-cn.example/GarteLixAPI")]
        [InlineData("JPN", "https://app.portal.example/GarteLixAPI", "https://app.portal.example/GarteLixAPI")]
        public Task ServerAddressFollowsCountry(string country, string api, string location) => WithServerSetting(null, () =>
        {
            // null and CHN share the app host, but only CHN gets a separate location host. JPN
            // uses one host for both.
            Assert.Equal(api, BuildConfig.ApiAddress(country));
            Assert.Equal(location, BuildConfig.LocationApiAddress(country));
            return Task.CompletedTask;
        });
    }
}
