using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using draterex.infra.constants;
using Microsoft.Win32;

namespace draterex.tests.common
{
    /// <summary>
    /// The stand-in backend (stubs/server) started for a test over a temp copy of a data folder
    /// (default stubs/server/data-example), on a free port. HKCU\Environment LANDERA2_URL_SITE/API/CDN
    /// point at it and ConstUrls is re-read; Dispose stops the server, puts the old values back and
    /// deletes the copy. Requests lists the "METHOD /path" lines the server has served so far.
    /// </summary>
    public sealed class StubServer : IDisposable
    {
        public static readonly string Root = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(StubServer).Assembly.Location), "..", ".."));
        static readonly string[] Names = { "LANDERA2_URL_SITE", "LANDERA2_URL_API", "LANDERA2_URL_CDN" };

        readonly Process process;
        readonly object[] saved;
        readonly List<string> requests = new List<string>();

        /// <summary>http://127.0.0.1:PORT (no trailing slash), as the URL settings take it.</summary>
        public string Url { get; }
        /// <summary>The server's data folder (users.json, packages.json, packages/, app/): tests may add files.</summary>
        public string DataFolder { get; }

        public string[] Requests { get { lock (requests) return requests.ToArray(); } }

        public StubServer(int tokenLifetimeSeconds = 3600, string dataFolder = null)
        {
            DataFolder = Path.Combine(Path.GetTempPath(), "stubserver-" + Guid.NewGuid().ToString("N"));
            Copy(dataFolder ?? Path.Combine(Root, "stubs", "server", "data-example"), DataFolder);

            var exe = Path.Combine(Root, "stubs", "server", "bin", "stubserver.exe");
            process = Process.Start(new ProcessStartInfo("mono", $"\"{exe}\" 0 \"{DataFolder}\" {tokenLifetimeSeconds}")
            { UseShellExecute = false, RedirectStandardInput = true, RedirectStandardOutput = true });
            var ready = new ManualResetEventSlim();
            string url = null;
            process.OutputDataReceived += (s, e) =>
            {
                if (e.Data == null) return;
                if (e.Data.StartsWith("listening on ")) { url = e.Data.Substring(13).Trim().TrimEnd('/'); ready.Set(); }
                else lock (requests) requests.Add(e.Data);
            };
            process.BeginOutputReadLine();
            if (!ready.Wait(30000)) { Stop(); throw new InvalidOperationException("stand-in server did not start"); }
            Url = url;

            using (var key = Registry.CurrentUser.CreateSubKey("Environment"))
            {
                saved = Names.Select(n => key.GetValue(n)).ToArray();
                foreach (var name in Names) key.SetValue(name, Url);
                // Programs the test starts read the registry from disk.
                key.Flush();
            }
            ReloadConstUrls();
        }

        public void Dispose()
        {
            Stop();
            using (var key = Registry.CurrentUser.CreateSubKey("Environment"))
                for (int i = 0; i < Names.Length; i++)
                    if (saved[i] == null) key.DeleteValue(Names[i], false); else key.SetValue(Names[i], saved[i]);
            ReloadConstUrls();
            try { Directory.Delete(DataFolder, true); } catch (IOException) { }
        }

        public static void ReloadConstUrls() => typeof(ConstUrls).TypeInitializer.Invoke(null, null);

        void Stop()
        {
            try { if (!process.HasExited) { process.Kill(); process.WaitForExit(5000); } } catch (InvalidOperationException) { }
            process.Dispose();
        }

        static void Copy(string from, string to)
        {
            Directory.CreateDirectory(to);
            foreach (var file in Directory.GetFiles(from)) File.Copy(file, Path.Combine(to, Path.GetFileName(file)));
            foreach (var dir in Directory.GetDirectories(from)) Copy(dir, Path.Combine(to, Path.GetFileName(dir)));
        }
    }
}
