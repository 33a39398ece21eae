using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;
using Xunit;

namespace SoltaRen.Tests.Jobs
{
    /// <summary>Job tests set HOME, SOLTAREN_SERVER and the console, which are process-wide: they run one at a time.</summary>
    [CollectionDefinition("Jobs", DisableParallelization = true)]
    public class JobsCollection { }

    /// <summary>
    /// One job test = one phone: a fresh app data folder (HOME) and a stand-in server of its own on a free loopback port.
    /// Each scenario passed runs as a fresh app process on that phone: a new AssemblyLoadContext that loads the test
    /// assembly and every app, stub, Xamarin.Forms and SQLite assembly afresh (framework and xunit shared), so no
    /// static of an earlier run is seen. Several scenarios = the app restarted between them (same folder, same server).
    /// </summary>
    public static class Job
    {
        internal const string ServerLogKey = "SoltaRen.Tests.Jobs.ServerLog";
        // a passed test's folder is deleted; a failed one's is kept (its path is in the failure message)
        static readonly string Root = Path.Combine(Path.GetTempPath(), "soltaren-jobs-" + Environment.ProcessId);

        public static void Run(params Action[] processes)
        {
            var home = Path.Combine(Root, processes[0].Method.Name + "-" + Guid.NewGuid().ToString("N").Substring(0, 8));
            Directory.CreateDirectory(home);
            var saved = new[] { "HOME", "XDG_CONFIG_HOME", "SOLTAREN_SERVER" }.ToDictionary(k => k, Environment.GetEnvironmentVariable);
            var console = Console.Out;
            var transcript = new Transcript(console);
            using (var server = new StandInServer())
            {
                try
                {
                    Environment.SetEnvironmentVariable("HOME", home);
                    Environment.SetEnvironmentVariable("XDG_CONFIG_HOME", Path.Combine(home, ".config"));
                    Environment.SetEnvironmentVariable("SOLTAREN_SERVER", server.Url);
                    AppContext.SetData(ServerLogKey, (Func<string[]>)server.Lines);
                    Console.SetOut(transcript);
                    foreach (var process in processes) RunFresh(process.Method);
                    Directory.Delete(home, true);
                }
                catch (Exception e)
                {
                    throw new Exception($"{e.GetType().Name}: {e.Message}\n--- app console, last lines ---\n{transcript.Tail(80)}"
                                        + $"\n--- server log ---\n{string.Join("\n", server.Lines().TakeLast(40))}\n--- app data: {home}", e);
                }
                finally
                {
                    Console.SetOut(console);
                    foreach (var kv in saved) Environment.SetEnvironmentVariable(kv.Key, kv.Value);
                }
            }
        }

        /// <summary>Runs the static scenario method in a fresh load context; its exception is rethrown.</summary>
        static void RunFresh(MethodInfo scenario)
        {
            if (!scenario.IsStatic) throw new ArgumentException("A job scenario is a static method: " + scenario.Name);
            var path = typeof(Job).Assembly.Location;
            var context = new FreshProcess(path);
            using (context.EnterContextualReflection())
            {
                var type = context.LoadFromAssemblyPath(path).GetType(scenario.DeclaringType.FullName, true);
                var method = type.GetMethod(scenario.Name, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Static, null, Type.EmptyTypes, null);
                try { method.Invoke(null, null); }
                catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
                finally { type.Assembly.GetType(typeof(App).FullName).GetMethod(nameof(App.Freeze)).Invoke(null, null); }
            }
        }

        sealed class FreshProcess : AssemblyLoadContext
        {
            readonly AssemblyDependencyResolver resolver;

            public FreshProcess(string mainAssembly) : base("app process") => resolver = new AssemblyDependencyResolver(mainAssembly);

            protected override Assembly Load(AssemblyName name)
            {
                if (name.Name.StartsWith("xunit", StringComparison.Ordinal) || name.Name.StartsWith("Microsoft.TestPlatform", StringComparison.Ordinal)) return null;
                var path = resolver.ResolveAssemblyToPath(name);
                return path != null ? LoadFromAssemblyPath(path) : null;
            }

            protected override IntPtr LoadUnmanagedDll(string name)
            {
                var path = resolver.ResolveUnmanagedDllToPath(name);
                return path != null ? LoadUnmanagedDllFromPath(path) : IntPtr.Zero;
            }
        }

        /// <summary>stubs/Server (copied to server/ in the test output) on a free 127.0.0.1 port; its log lines kept.</summary>
        sealed class StandInServer : IDisposable
        {
            readonly Process process;
            readonly List<string> lines = new List<string>();

            public string Url { get; }

            public StandInServer()
            {
                var listener = new TcpListener(IPAddress.Loopback, 0);
                listener.Start();
                var port = ((IPEndPoint)listener.LocalEndpoint).Port;
                listener.Stop();
                Url = "http://127.0.0.1:" + port;
                var dll = Path.Combine(AppContext.BaseDirectory, "server", "SoltaRen.StandInServer.dll");
                var info = new ProcessStartInfo(Environment.GetEnvironmentVariable("DOTNET_HOST_PATH") ?? "dotnet") { RedirectStandardOutput = true, RedirectStandardError = true, UseShellExecute = false };
                info.ArgumentList.Add(dll);
                info.ArgumentList.Add(port.ToString());
                var ready = new System.Threading.ManualResetEventSlim();
                process = new Process { StartInfo = info };
                process.OutputDataReceived += (s, e) => { if (e.Data == null) return; lock (lines) lines.Add(e.Data); if (e.Data.Contains("listening")) ready.Set(); };
                process.ErrorDataReceived += (s, e) => { if (e.Data != null) lock (lines) lines.Add("stderr: " + e.Data); };
                process.Start();
                process.BeginOutputReadLine();
                process.BeginErrorReadLine();
                if (!ready.Wait(TimeSpan.FromSeconds(30)) || process.HasExited)
                {
                    Dispose();
                    throw new InvalidOperationException($"The stand-in server ({dll}) did not start:\n" + string.Join("\n", Lines()));
                }
            }

            public string[] Lines() { lock (lines) return lines.ToArray(); }

            public void Dispose()
            {
                try { if (!process.HasExited) process.Kill(true); process.WaitForExit(5000); } catch (InvalidOperationException) { }
                process.Dispose();
            }
        }

        /// <summary>The console: written through to the real one and kept, to show with a failure.</summary>
        sealed class Transcript : TextWriter
        {
            readonly TextWriter inner;
            readonly StringBuilder text = new StringBuilder();

            public Transcript(TextWriter inner) => this.inner = inner;

            public override Encoding Encoding => Encoding.UTF8;

            public override void Write(char value) { lock (text) text.Append(value); inner.Write(value); }

            public override void Write(string value) { lock (text) text.Append(value); inner.Write(value); }

            public override void WriteLine(string value) => Write(value + "\n");

            public string Tail(int count) { lock (text) return string.Join("\n", text.ToString().Split('\n').TakeLast(count)); }
        }
    }
}
