// Stands in for the GarteLix REST API (/GarteLixAPI/...) and the dituhui coordinate service (/v1/coord/convert).
using System.Globalization;
using System.Text;
using Newtonsoft.Json;
using Newtonsoft.Json.Linq;

var port = args.Length > 0 ? int.Parse(args[0], CultureInfo.InvariantCulture) : 5123;
var inv = CultureInfo.InvariantCulture;
var jsonSettings = new JsonSerializerSettings { DateParseHandling = DateParseHandling.None };
var seed = JsonConvert.DeserializeObject<JObject>(File.ReadAllText(Path.Combine(AppContext.BaseDirectory, "seed.json")), jsonSettings);
var users = seed["users"].Cast<JObject>().ToList();
var machines = seed["machines"].Cast<JObject>().ToList();
var reports = seed["reports"].Cast<JObject>().ToList();
var files = new Dictionary<string, (byte[] Data, string Extension, string Owner)>();
var sessions = new List<(string Access, string Refresh, JObject User)>();
var dateFormats = new[] { "yyyyMMdd", "yyyy/MM/dd", "yyyy-MM-dd", "yyyyMMddHHmmss", "yyyy/MM/dd HH:mm:ss", "yyyy-MM-ddTHH:mm:ss" };
var gate = new SemaphoreSlim(1);

var builder = WebApplication.CreateBuilder(new WebApplicationOptions { Args = Array.Empty<string>(), ContentRootPath = AppContext.BaseDirectory });
builder.Logging.ClearProviders();
builder.WebHost.UseUrls($"http://127.0.0.1:{port}");
builder.WebHost.ConfigureKestrel(o => o.Limits.MaxRequestBodySize = 200_000_000);
var app = builder.Build();

// One request at a time (the state is plain lists); bearer check for the API; one log line per request.
app.Use(async (c, next) =>
{
    await gate.WaitAsync();
    try
    {
        var path = c.Request.Path.Value ?? "";
        var open = !path.StartsWith("/GarteLixAPI/") || path.EndsWith("/Reman_Login") || path.EndsWith("/Common_AccessToken_Reissue");
        var auth = c.Request.Headers.Authorization.ToString();
        var session = sessions.FirstOrDefault(s => auth == "Bearer " + s.Access);
        if (open || session.User != null)
        {
            c.Items["user"] = session.User;
            await next();
        }
        else await Err(c, "E5", "Authorization", "The access token is not valid.", 401).ExecuteAsync(c);
    }
    catch (Exception e) when (!c.Response.HasStarted)
    {
        await Err(c, "E3", "", e.GetType().Name + ": " + e.Message, 500).ExecuteAsync(c);
    }
    finally
    {
        gate.Release();
        Console.WriteLine($"{DateTime.Now:HH:mm:ss} {c.Request.Method} {c.Request.Path}{c.Request.QueryString} -> {c.Response.StatusCode} {c.Items["log"]}");
    }
});

// ---- login and tokens ----
app.MapPost("/GarteLixAPI/Reman_Login", async (HttpContext c) =>
{
    var lang = c.Request.HasFormContentType ? (await c.Request.ReadFormAsync())["LangId"].ToString() : "";
    var auth = c.Request.Headers.Authorization.ToString();
    string id = "", pw = null;
    if (auth.StartsWith("Basic "))
    {
        try
        {
            var plain = Encoding.UTF8.GetString(Convert.FromBase64String(auth.Substring(6).Trim()));
            var i = plain.IndexOf(':');
            if (i >= 0) { id = plain.Substring(0, i); pw = plain.Substring(i + 1); }
        }
        catch (FormatException) { }
    }
    var u = users.FirstOrDefault(x => string.Equals((string)x["gesId"], id, StringComparison.OrdinalIgnoreCase) && (string)x["password"] == pw);
    if (u == null)
    {
        c.Items["log"] = $"wrong id or password for '{id}'";
        return Results.Content("", "application/json", Encoding.UTF8, 401);
    }
    var (access, refresh) = NewSession(u);
    var agreed = (bool?)u["agreed"] == true;
    return Ok(c, new JObject
    {
        ["accessToken"] = access, ["refreshToken"] = refresh,
        ["authentication"] = (string)u["authentication"] ?? "00",
        ["companyRank"] = u["companyRank"], ["garteLixAgree"] = agreed ? 1 : 0, ["garteLixAgreeHistory"] = agreed ? "1" : "0",
        ["countryCode"] = u["countryCode"], ["officeCode"] = u["officeCode"],
    }, $"user={u["gesId"]} lang={lang}");
});

app.MapPost("/GarteLixAPI/Common_AccessToken_Reissue", async (HttpContext c) =>
{
    var body = Parse(await Body(c));
    var old = sessions.FirstOrDefault(s => body != null && s.Refresh == (string)body["RefreshToken"]);
    if (old.User == null) return Err(c, "E5", "RefreshToken", "The refresh token is not valid.");
    sessions.Remove(old);
    var (access, refresh) = NewSession(old.User);
    return Ok(c, new JObject { ["AccessToken"] = access, ["RefreshToken"] = refresh }, $"user={old.User["gesId"]}");
});

app.MapGet("/GarteLixAPI/Common_System_Auth", (HttpContext c) => Ok(c, new JObject { ["SystemCodes"] = User(c)["systemCodes"] ?? new JArray() }));

app.MapPost("/GarteLixAPI/Common_Agreement_Registration", async (HttpContext c) =>
{
    var form = c.Request.HasFormContentType ? await c.Request.ReadFormAsync() : null;
    string appId = form?["AppId"].ToString() ?? "", appVer = form?["AppVer"].ToString() ?? "";
    if (appId == "") return Err(c, "E1", "AppId", "AppId is required.");
    if (appVer == "") return Err(c, "E1", "AppVer", "AppVer is required.");
    var u = User(c);
    u["agreed"] = true;
    u["agreement"] = new JObject { ["AppId"] = appId, ["AppVer"] = appVer, ["Date"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", inv) };
    c.Items["log"] = $"result=0 user={u["gesId"]} AppId={appId} AppVer={appVer}";
    return Json(new JObject { ["result"] = "0" });
});

// ---- master data ----
app.MapGet("/GarteLixAPI/Reman_AcceptanceInspection_Search", (HttpContext c) =>
{
    var all = (JArray)seed["acceptanceInspection"];
    return Ok(c, new JObject { ["hitCount"] = all.Count, ["acceptanceInspectionList"] = Loc(new JArray(Page(all, Q(c, "Lmt"), Q(c, "Start"))), Q(c, "langId")) });
});

app.MapGet("/GarteLixAPI/Reman_Class_Search", (HttpContext c) => Ok(c, new JObject { ["coreProductList"] = Loc(seed["remanClasses"], Q(c, "langId")) }));

app.MapGet("/GarteLixAPI/Reman_DeliveryInfo_Search", (HttpContext c) =>
{
    var mine = seed["deliveries"].Where(d => (string)d["officeCd"] == (string)User(c)["officeCode"])
        .Select(d => new JObject { ["orderNumber"] = d["orderNumber"], ["partNumber"] = d["partNumber"], ["remainingNumber"] = d["remainingNumber"] });
    return Ok(c, new JObject { ["deliveredPartsList"] = new JArray(Page(mine, Q(c, "Lmt"), Q(c, "Start"))) });
});

app.MapGet("/GarteLixAPI/Reman_Unit_Search", (HttpContext c) =>
{
    var model = Q(c, "Model");
    if (model == "") return Err(c, "E1", "Model", "Model is required.");
    var units = ((JObject)seed["units"]).Properties().FirstOrDefault(p => string.Equals(p.Name, model, StringComparison.OrdinalIgnoreCase))?.Value ?? new JArray();
    return Ok(c, new JObject { ["unitList"] = Loc(units, Q(c, "langId")) });
});

app.MapGet("/GarteLixAPI/Common_HelpManual_Download", (HttpContext c) =>
{
    if (Q(c, "AppCode") != "4") return Err(c, "E12", "AppCode", "Unknown application code.");
    var manuals = (JObject)seed["manuals"];
    var lang = Lang(Q(c, "LangId"));
    if (manuals[lang] == null) lang = "en";
    return Ok(c, new JObject { ["ManualLangId"] = lang, ["ManualBinary"] = Convert.ToBase64String(Encoding.Latin1.GetBytes((string)manuals[lang])) });
});

// ---- machines ----
app.MapGet("/GarteLixAPI/Common_HeldMachine_All_Search", (HttpContext c) =>
{
    var u = User(c);
    var hits = Visible(u).Where(m => (Q(c, "CompanyCd") == "" || (string)m["CustomerCd"] == Q(c, "CompanyCd"))
        && (Q(c, "MyOffice") != "1" || (string)m["OfficeCd"] == (string)u["officeCode"]));
    return Ok(c, new JObject { ["Machines"] = new JArray(Page(hits, Q(c, "Lmt"), Q(c, "Start")).Select(m => Machine(m, false, null))) });
});

app.MapGet("/GarteLixAPI/Common_HeldMachine_Search", (HttpContext c) =>
{
    if (!Num(Q(c, "Lat"), out var lat) || !Num(Q(c, "Lon"), out var lon) || !Num(Q(c, "Rds"), out var rds))
        return Err(c, "E1", "Lat,Lon,Rds", "Lat, Lon and Rds are required numbers.");
    var hits = Visible(User(c)).Select(m => (m, d: Km(lat, lon, (double)m["Latitude"], (double)m["Longitude"]))).Where(x => x.d <= rds).OrderBy(x => x.d);
    return Ok(c, new JObject { ["Machines"] = new JArray(Page(hits, Q(c, "Lmt"), Q(c, "Start")).Select(x => Machine(x.m, false, null))) });
});

app.MapGet("/GarteLixAPI/Common_Machine_List_Search", (HttpContext c) =>
{
    var byPlace = Num(Q(c, "Lat"), out var lat) & Num(Q(c, "Lon"), out var lon) & Num(Q(c, "Rds"), out var rds);
    string model = Q(c, "Model"), serial = Q(c, "SerialNo"), pin = Q(c, "PinVin"), sticker = Q(c, "Sticker"), name = Q(c, "CustomerName"), adNo = Q(c, "CustomerAdNo");
    var hits = Visible(User(c))
        .Where(m => model == "" || Is(m["Model"], model) || ((string)m["ModelNm"]).StartsWith(model, StringComparison.OrdinalIgnoreCase))
        .Where(m => serial == "" || SameSerial((string)m["SerialNo"], serial))
        .Where(m => pin == "" || Is(m["PinVin"], pin))
        .Where(m => sticker == "" || Is(m["Sticker"], sticker))
        .Where(m => name == "" || ((string)m["CustomerNm"]).Contains(name, StringComparison.OrdinalIgnoreCase))
        .Where(m => adNo == "" || Is(m["CustomerAdNo"], adNo))
        .Select(m => (m, d: byPlace ? Km(lat, lon, (double)m["Latitude"], (double)m["Longitude"]) : (double?)null))
        .Where(x => !byPlace || x.d <= rds).ToList();
    if (byPlace && Q(c, "SortKey").StartsWith("distance")) hits = (Q(c, "SortKey").EndsWith("desc") ? hits.OrderByDescending(x => x.d) : hits.OrderBy(x => x.d)).ToList();
    var page = Page(hits, Q(c, "MaxNum"), Q(c, "Start")).Select(x => Machine(x.m, true, x.d));
    return Ok(c, new JObject { ["HitCount"] = hits.Count, ["Machines"] = new JArray(page) }, $"HitCount={hits.Count}");
});

app.MapGet("/GarteLixAPI/Common_Machine_Search", (HttpContext c) =>
{
    string model = Q(c, "Model"), serial = Q(c, "SerialNo"), pin = Q(c, "Pinvin"), sticker = Q(c, "Sticker");
    IEnumerable<JObject> hits;
    if (model != "" && serial != "") hits = Visible(User(c)).Where(m => Is(m["Model"], model) && SameSerial((string)m["SerialNo"], serial));
    else if (pin != "") hits = Visible(User(c)).Where(m => Is(m["PinVin"], pin));
    else if (sticker != "") hits = Visible(User(c)).Where(m => Is(m["Sticker"], sticker));
    else return Err(c, "E1", "Model,SerialNo,Pinvin", "Model and SerialNo, Pinvin or Sticker is required.");
    var list = hits.Select(m => Machine(m, false, null)).ToList();
    foreach (var m in list) m["OperationTm"] = ((double)m["OperationTm"]).ToString(inv);
    return Ok(c, new JObject { ["HitCount"] = list.Count, ["Machines"] = new JArray(list) }, $"HitCount={list.Count}");
});

// ---- reports and files ----
app.MapGet("/GarteLixAPI/Reman_ReportHeader_Search", (HttpContext c) =>
{
    string no = Q(c, "ReportNo"), type = Q(c, "ReportType"), fno = Q(c, "FactoryManageNo");
    var hit = no == "" && fno == "" ? null : reports.LastOrDefault(r => (no == "" || S(r, "ReportNo") == no)
        && (type == "" || ReportType(r) == type) && (fno == "" || S(r, "FactoryManageNo") == fno));
    if (hit == null) return Err(c, "E8", "ReportNo,ReportType,FactoryManageNo", "No report matches.");
    var next = reports.FirstOrDefault(r => S(r, "OriginalReportNo") == S(hit, "ReportNo"));
    if (next != null) return Err(c, "E26", "", $"Report {S(hit, "ReportNo")} was already accepted (report {S(next, "ReportNo")}).");
    var centers = (JArray)seed["remanCenters"];
    var center = int.TryParse(S(hit, "RemanCenter"), out var ci) && ci >= 0 && ci < centers.Count ? (string)centers[ci] : S(hit, "RemanCenter");
    return Ok(c, new JObject
    {
        ["reportNo"] = S(hit, "ReportNo"), ["model"] = S(hit, "Model"), ["serialNo"] = S(hit, "SerialNo"), ["pinVin"] = S(hit, "PinVin"),
        ["modelNm"] = S(hit, "ModelNm"), ["operationTm"] = Num(S(hit, "OperationTm"), out var tm) ? tm : null,
        ["orderNo"] = S(hit, "OrderNo"), ["factoryManageNo"] = S(hit, "FactoryManageNo"), ["coreProductCd"] = S(hit, "CoreProductCd"),
        ["partsNo"] = S(hit, "PartsNo"), ["partsSerialNo"] = S(hit, "PartsSerialNo"),
        ["number"] = int.TryParse(S(hit, "Number"), out var n) ? n : null, ["acceptedPartsNo"] = S(hit, "AcceptedPartsNo"), ["returnRemanCenter"] = center,
    }, $"ReportNo={S(hit, "ReportNo")}");
});

app.MapPost("/GarteLixAPI/Common_File_Registration", async (HttpContext c) =>
{
    var body = Parse(await Body(c));
    if (body == null) return Err(c, "E3", "", "The body is not JSON.");
    if (S(body, "Extension") == "") return Err(c, "E17", "Extension", "The file extension is missing.");
    if (S(body, "Data") == "") return Err(c, "E18", "Data", "The file data is missing.");
    byte[] data;
    try { data = Convert.FromBase64String(S(body, "Data")); }
    catch (FormatException) { return Err(c, "E3", "Data", "Data is not Base64."); }
    var id = "F" + (files.Count + 1).ToString(inv);
    files[id] = (data, S(body, "Extension"), (string)User(c)["gesId"]);
    return Ok(c, new JObject { ["fileId"] = id }, $"fileId={id} bytes={data.Length} ext={S(body, "Extension")}");
});

app.MapPost("/GarteLixAPI/Reman_Report_Registration", async (HttpContext c) =>
{
    var b = Parse(await Body(c));
    if (b == null) return Err(c, "E3", "", "The body is not JSON.");
    if (S(b, "PinVin") == "" && (S(b, "Model") == "" || S(b, "SerialNo") == "")) return Err(c, "E1", "Model,SerialNo,PinVin", "The machine is not given.");
    foreach (var k in new[] { "CoreProductCd", "PartsNo" })
        if (S(b, k) == "") return Err(c, "E1", k, k + " is required.");
    if (!Num(S(b, "OperationTm"), out var tm) || tm < 0) return Err(c, "E4", "OperationTm", "OperationTm must be a number of 0 or more.");
    foreach (var k in new[] { "ShipmentDt", "acceptedDate", "DisassemblyDt" })
        if (S(b, k) != "" && !Date(S(b, k), out _)) return Err(c, "E3", k, k + " is not a date.");
    foreach (var p in (b["PhotoList"] as JArray ?? new JArray()))
        if (!files.ContainsKey(S(p, "FileId"))) return Err(c, "E8", "FileId", $"File '{S(p, "FileId")}' is not registered.");
    var old = S(b, "ReportNo") == "" ? null : reports.FirstOrDefault(r => S(r, "ReportNo") == S(b, "ReportNo"));
    if (S(b, "ReportNo") != "" && old == null) return Err(c, "E8", "ReportNo", "No report with this ReportNo.");
    return Ok(c, new JObject { ["ReportNo"] = Store(c, b, old) }, $"ReportNo={b["ReportNo"]} ReportType={S(b, "ReportType")} photos={(b["PhotoList"] as JArray)?.Count ?? 0} results={(b["AcceptanceResultList"] as JArray)?.Count ?? 0} checked={(b["AcceptanceResultList"] as JArray)?.Count(r => S(r, "StatusCd") == "1") ?? 0}");
});

app.MapPost("/GarteLixAPI/Reman_Install_Parts_Report_Registration", async (HttpContext c) =>
{
    var b = Parse(await Body(c)) ?? new JObject();
    if (S(b, "PinVin") == "" && (S(b, "Model") == "" || S(b, "SerialNo") == "")) return Err(c, "E1", "Model,SerialNo,PinVin", "The machine is not given.");
    foreach (var k in new[] { "UnitCd", "RemovalPartsNo", "RemovalPartsSerialNo", "InstallPartsNo", "InstallPartsSerialNo" })
        if (S(b, k) == "") return Err(c, "E1", k, k + " is required.");
    DateTime removed = default, installed = default;
    if (S(b, "RemovalPartsDt") != "" && !Date(S(b, "RemovalPartsDt"), out removed)) return Err(c, "E3", "RemovalPartsDt", "RemovalPartsDt is not a date.");
    if (S(b, "InstallPartsDt") != "" && !Date(S(b, "InstallPartsDt"), out installed)) return Err(c, "E3", "InstallPartsDt", "InstallPartsDt is not a date.");
    if (S(b, "RemovalPartsDt") == "" && S(b, "InstallPartsDt") == "") return Err(c, "E20", "RemovalPartsDt, InstallPartsDt", "The dates are not set.");
    if (S(b, "InstallPartsDt") == "") return Err(c, "E20", "InstallPartsDt", "InstallPartsDt is not set.");
    if (!Num(S(b, "OperationTm"), out var tm) || tm < 0) return Err(c, "E4", "OperationTm", "OperationTm must be a number of 0 or more.");
    if (removed != default && installed < removed) return Err(c, "E4", "InstallPartsDt", "InstallPartsDt is before RemovalPartsDt.");
    var old = S(b, "ReportNo") == "" ? null : reports.FirstOrDefault(r => S(r, "ReportNo") == S(b, "ReportNo"));
    if (S(b, "ReportNo") != "" && old == null) return Err(c, "E8", "ReportNo", "No report with this ReportNo.");
    var machine = machines.FirstOrDefault(m => S(b, "Model") != "" && S(b, "SerialNo") != "" ? Is(m["Model"], S(b, "Model")) && SameSerial((string)m["SerialNo"], S(b, "SerialNo")) : Is(m["PinVin"], S(b, "PinVin")));
    if (machine == null) return Err(c, "E8", "Model,SerialNo,Pinvin", "The machine is not known.");
    var units = ((JObject)seed["units"]).Properties().FirstOrDefault(p => Is(p.Name, (string)machine["Model"]))?.Value ?? new JArray();
    if (!units.Any(u => (string)u["unitCd"] == S(b, "UnitCd"))) return Err(c, "E8", "UnitCd", "The unit does not belong to the model.");
    if (old != null && S(old, "Kind") != "InstallParts") return Err(c, "E30", "ReportNo", "The report is not an installation report.");
    if (old != null && (S(old, "Model") != S(b, "Model") || S(old, "SerialNo") != S(b, "SerialNo") || S(old, "UnitCd") != S(b, "UnitCd")))
        return Err(c, "E31", "Model,SerialNo,UnitCd", "Model, SerialNo and UnitCd cannot be changed.");
    if (S(b, "InstallPartsNo") == S(b, "RemovalPartsNo") && S(b, "InstallPartsSerialNo") == S(b, "RemovalPartsSerialNo"))
        return Err(c, "E31", "InstallPartsNo,InstallPartsSerialNo", "The installed part is the removed part.");
    b["Kind"] = "InstallParts";
    return Ok(c, new JObject { ["ReportNo"] = Store(c, b, old) }, $"ReportNo={b["ReportNo"]} UnitCd={S(b, "UnitCd")} InstallPartsDt={installed:yyyy-MM-dd}");
});

// ---- coordinate service (its own envelope: Status/Info/Result) ----
app.MapGet("/v1/coord/convert", (HttpContext c) =>
{
    IResult Fail(string status, string info) { c.Items["log"] = $"Status={status}"; return Json(new JObject { ["Status"] = status, ["Info"] = info }); }
    if (Q(c, "key") == "") return Fail("10001", "INVALID_AK");
    if (Q(c, "from") != "gps" || Q(c, "to") != "gcj02ll" || Q(c, "points") == "") return Fail("10002", "INVALID_PARAM");
    var result = new JArray();
    foreach (var point in Q(c, "points").Split(';'))
    {
        var p = point.Split(',');
        if (p.Length == 4) p = new[] { p[0] + "." + p[1], p[2] + "." + p[3] }; // decimal commas of the sender's culture
        if (p.Length != 2 || !Num(p[0], out var lat) || !Num(p[1], out var lon)) return Fail("10002", "INVALID_PARAM");
        var (glat, glon) = Gcj02(lat, lon);
        result.Add(new JObject { ["X"] = glat, ["Y"] = glon }); // the app sends lat,lng and reads X as latitude
    }
    c.Items["log"] = "Status=10000";
    return Json(new JObject { ["Status"] = "10000", ["Info"] = "OK", ["Result"] = result });
});

app.MapFallback((HttpContext c) => Err(c, "E8", c.Request.Path.Value ?? "", "No such endpoint.", 404));

Console.WriteLine($"SoltaRen stand-in server listening on http://127.0.0.1:{port} (API base http://127.0.0.1:{port}/GarteLixAPI)");
app.Run();

// ---- helpers ----
IResult Json(JObject body, int status = 200) => Results.Content(body.ToString(Formatting.None), "application/json; charset=utf-8", Encoding.UTF8, status);

IResult Ok(HttpContext c, JObject value, string note = "")
{
    c.Items["log"] = ("result=0 " + note).Trim();
    return Json(new JObject { ["result"] = "0", ["value"] = value });
}

IResult Err(HttpContext c, string code, string item, string message, int status = 400)
{
    c.Items["log"] = $"result=1 {code} item='{item}' {message}";
    return Json(new JObject { ["result"] = "1", ["errors"] = new JArray(new JObject { ["code"] = code, ["message"] = message, ["item"] = item }) }, status);
}

JObject User(HttpContext c) => (JObject)c.Items["user"];

string Q(HttpContext c, string key) => c.Request.Query[key].ToString();

string S(JToken o, string key) => o[key] == null || o[key].Type == JTokenType.Null ? "" : o[key].ToString();

bool Is(JToken a, string b) => string.Equals((string)a, b, StringComparison.OrdinalIgnoreCase);

bool SameSerial(string a, string b) => string.Equals(a.TrimStart('0'), b.TrimStart('0'), StringComparison.OrdinalIgnoreCase);

bool Num(string s, out double v) => double.TryParse((s ?? "").Replace(',', '.'), NumberStyles.Float, inv, out v);

bool Date(string s, out DateTime d) => DateTime.TryParseExact(s, dateFormats, inv, DateTimeStyles.None, out d);

string Lang(string s) => (s ?? "").Split('-', '_')[0].ToLowerInvariant();

string ReportType(JObject r) => (string)seed["reportTypeAliases"][S(r, "ReportType")] ?? S(r, "ReportType");

IEnumerable<JObject> Visible(JObject u) => (double)u["companyRank"] >= 7 ? machines.Where(m => (string)m["CustomerCd"] == (string)u["customerCd"]) : machines;

IEnumerable<T> Page<T>(IEnumerable<T> all, string limit, string start)
{
    var skip = int.TryParse(start, out var s) && s > 1 ? s - 1 : 0;
    return int.TryParse(limit, out var l) && l > 0 ? all.Skip(skip).Take(l) : all.Skip(skip);
}

async Task<string> Body(HttpContext c)
{
    using var reader = new StreamReader(c.Request.Body, Encoding.UTF8);
    return await reader.ReadToEndAsync();
}

(string, string) NewSession(JObject u)
{
    var s = (Guid.NewGuid().ToString("N"), Guid.NewGuid().ToString("N"), u);
    sessions.Add(s);
    return (s.Item1, s.Item2);
}

JObject Machine(JObject m, bool list, double? km)
{
    var o = new JObject();
    foreach (var k in new[] { "Model", "ModelNm", "SerialNo", "PinVin", "CustomerCd", "CustomerNm", "CustomerAdNo", "CustomerRank", "OperationTm" }) o[k] = m[k];
    if (!list) return o;
    o["Latitude"] = ((double)m["Latitude"]).ToString(inv);
    o["Longitude"] = ((double)m["Longitude"]).ToString(inv);
    o["Distance"] = km.HasValue ? Math.Round(km.Value, 3) : 0.0;
    return o;
}

string Store(HttpContext c, JObject b, JObject old)
{
    var no = old != null ? S(old, "ReportNo") : (reports.Select(r => int.TryParse(S(r, "ReportNo"), out var n) ? n : 0).DefaultIfEmpty(0).Max() + 1).ToString(inv);
    b["ReportNo"] = no;
    b["RegisteredBy"] = User(c)["gesId"];
    b["RegisteredAt"] = DateTime.Now.ToString("yyyy/MM/dd HH:mm:ss", inv);
    if (old != null) reports[reports.IndexOf(old)] = b; else reports.Add(b);
    return no;
}

// Parses a request body leniently: bare tokens (007, 1018,5 in a comma-decimal culture, NaN) become strings.
JObject Parse(string s)
{
    var sb = new StringBuilder();
    for (var i = 0; i < s.Length; i++)
    {
        var ch = s[i];
        if (ch == '"')
        {
            var j = i + 1;
            while (j < s.Length && s[j] != '"') j += s[j] == '\\' ? 2 : 1;
            j = Math.Min(j, s.Length - 1);
            sb.Append(s, i, j - i + 1);
            i = j;
        }
        else if ("{}[]:,".IndexOf(ch) >= 0 || char.IsWhiteSpace(ch)) sb.Append(ch);
        else
        {
            var tok = new StringBuilder();
            var k = i;
            for (; k < s.Length; k++)
            {
                if (s[k] == ',' && tok.Length > 0 && char.IsDigit(tok[tok.Length - 1]) && k + 1 < s.Length && char.IsDigit(s[k + 1])) { tok.Append('.'); continue; }
                if ("{}[]:,\"".IndexOf(s[k]) >= 0 || char.IsWhiteSpace(s[k])) break;
                tok.Append(s[k]);
            }
            var t = tok.ToString();
            sb.Append(t is "true" or "false" or "null" ? t : JsonConvert.ToString(t));
            i = k - 1;
        }
    }
    try { return JsonConvert.DeserializeObject<JObject>(sb.ToString(), jsonSettings); }
    catch (JsonException) { return null; }
}

// Picks the request's language out of {"en":…,"ja":…,"zh":…} name objects.
JToken Loc(JToken t, string lang)
{
    var copy = t.DeepClone();
    foreach (var p in ((JContainer)copy).Descendants().OfType<JProperty>().Where(p => p.Value is JObject v && v["en"] != null).ToList())
        p.Value = p.Value[Lang(lang)] ?? p.Value["en"];
    return copy;
}

double Km(double lat1, double lon1, double lat2, double lon2)
{
    double r = Math.PI / 180, dLat = (lat2 - lat1) * r, dLon = (lon2 - lon1) * r;
    var a = Math.Sin(dLat / 2) * Math.Sin(dLat / 2) + Math.Cos(lat1 * r) * Math.Cos(lat2 * r) * Math.Sin(dLon / 2) * Math.Sin(dLon / 2);
    return 6371.0 * 2 * Math.Atan2(Math.Sqrt(a), Math.Sqrt(1 - a));
}

// WGS-84 -> GCJ-02 (the offset applied to maps of mainland China; points outside are returned unchanged).
(double, double) Gcj02(double lat, double lon)
{
    if (lon < 72.004 || lon > 137.8347 || lat < 0.8293 || lat > 55.8271) return (lat, lon);
    const double A = 6378245.0, Ee = 0.00669342162296594323;
    double x = lon - 105.0, y = lat - 35.0, pi = Math.PI;
    var dLat = -100.0 + 2.0 * x + 3.0 * y + 0.2 * y * y + 0.1 * x * y + 0.2 * Math.Sqrt(Math.Abs(x));
    dLat += (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
    dLat += (20.0 * Math.Sin(y * pi) + 40.0 * Math.Sin(y / 3.0 * pi)) * 2.0 / 3.0;
    dLat += (160.0 * Math.Sin(y / 12.0 * pi) + 320.0 * Math.Sin(y * pi / 30.0)) * 2.0 / 3.0;
    var dLon = 300.0 + x + 2.0 * y + 0.1 * x * x + 0.1 * x * y + 0.1 * Math.Sqrt(Math.Abs(x));
    dLon += (20.0 * Math.Sin(6.0 * x * pi) + 20.0 * Math.Sin(2.0 * x * pi)) * 2.0 / 3.0;
    dLon += (20.0 * Math.Sin(x * pi) + 40.0 * Math.Sin(x / 3.0 * pi)) * 2.0 / 3.0;
    dLon += (150.0 * Math.Sin(x / 12.0 * pi) + 300.0 * Math.Sin(x / 30.0 * pi)) * 2.0 / 3.0;
    var radLat = lat / 180.0 * pi;
    var magic = 1 - Ee * Math.Sin(radLat) * Math.Sin(radLat);
    var sqrtMagic = Math.Sqrt(magic);
    dLat = dLat * 180.0 / (A * (1 - Ee) / (magic * sqrtMagic) * pi);
    dLon = dLon * 180.0 / (A / sqrtMagic * Math.Cos(radLat) * pi);
    return (lat + dLat, lon + dLon);
}
