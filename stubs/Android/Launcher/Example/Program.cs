// Starts SoltaRen the way Android does: SoltaRen.Droid.MainActivity through the launcher, against the server SOLTAREN_SERVER names.
using System;
using System.IO;
using System.Linq;
using Android.Host;

var server = Environment.GetEnvironmentVariable("SOLTAREN_SERVER");
Console.WriteLine("SOLTAREN_SERVER: " + (server ?? "(not set: the addresses in BuildConfig as written)"));
Launcher.Launch<SoltaRen.Droid.MainActivity>();
Console.WriteLine("App data folder: " + Environment.GetFolderPath(Environment.SpecialFolder.Personal));
if (!MainThread.WaitFor(() => Screen.CurrentPage?.BindingContext != null, TimeSpan.FromSeconds(60)))
{
    Console.WriteLine("No page shown within 60 s.");
    return 1;
}
var (page, context) = MainThread.Invoke(() => (Screen.CurrentPage.GetType().FullName, Screen.CurrentPage.BindingContext.GetType().FullName));
Console.WriteLine("Page shown: " + page);
Console.WriteLine("BindingContext: " + context);

var db = Path.Combine(Environment.GetFolderPath(Environment.SpecialFolder.Personal), "cs.db");
if (File.Exists(db))
    using (var connection = new SQLite.SQLiteConnection(db))
    {
        var tables = connection.QueryScalars<string>("SELECT name FROM sqlite_master WHERE type = 'table' ORDER BY name");
        Console.WriteLine($"cs.db: {tables.Count} tables ({string.Join(", ", tables)})");
    }
else
    Console.WriteLine("cs.db: not created");
return MainThread.Errors.Count == 0 ? 0 : 1;
