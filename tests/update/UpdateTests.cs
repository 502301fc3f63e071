/*
 * Tests the start-up version check and the installer download against a StubServer. The server's
 * data folder holds version-info.json and the installer file. The constructor points LOCALAPPDATA
 * at a fresh temp folder, points MSIEXEC_LOG at a log inside it, and puts the msiexec stub folder
 * first on PATH. It then reruns ConstFolders' static initializer and builds the container; Dispose
 * undoes these steps. Tests run the start-up handler and read the tray item, or drive
 * FormCheckForUpdate from a WinForms timer, or call IAppVersionUpdateService directly and record
 * its status events.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using draterex.connect.@event;
using draterex.connect.@event.handlers;
using draterex.connect.ui.app;
using draterex.connect.ui.commands;
using draterex.connect.ui.models;
using draterex.core.version.update.ui;
using draterex.infra;
using draterex.infra.constants;
using draterex.pm.version.update;
using draterex.pm.version.update.ui;
using draterex.tests.common;
using Xunit;

namespace draterex.tests.update
{
    /// <summary>
    /// C13: the start-up version check labels the update item, and FormCheckForUpdate (opened by
    /// that item) says the version is current or downloads the installer and starts it (the msiexec
    /// stand-in on PATH, which records its calls). The program is 1.0.0.0; the server's data folder
    /// gives the published version. Downloads go to a temp LOCALAPPDATA.
    /// </summary>
    public class UpdateTests : IDisposable
    {
        private readonly StubServer server = new StubServer();
        /// <summary>
        /// The folder name carries a GUID in "N" format, so each test instance gets its own empty
        /// folder.
        /// </summary>
        private readonly string folder = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tests-update-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// The values are stored in EnvNames order, so index 2 holds the original PATH.
        /// </summary>
        private readonly string[] savedEnv;
        private static readonly string[] EnvNames = { "LOCALAPPDATA", "MSIEXEC_LOG", "PATH" };
        private string MsiexecLog => Path.Combine(folder, "msiexec.log");

        public UpdateTests()
        {
            // The environment is read before anything is overwritten, so Dispose can put every
            // value back.
            savedEnv = EnvNames.Select(Environment.GetEnvironmentVariable).ToArray();
            Environment.SetEnvironmentVariable("LOCALAPPDATA", folder);
            Environment.SetEnvironmentVariable("MSIEXEC_LOG", MsiexecLog);
            // The stub folder comes before the saved PATH, joined with ":", so the msiexec that
            // gets started is the stub that writes MsiexecLog.
            Environment.SetEnvironmentVariable("PATH", Path.Combine(StubServer.Root, "stubs", "msiexec") + ":" + savedEnv[2]);
            // Rerunning the static initializer makes ConstFolders compute its static values again
            // from the new LOCALAPPDATA.
            typeof(ConstFolders).TypeInitializer.Invoke(null, null);
            AppContainer.CreateCompositionContainer(new AppCatalog());
        }

        public void Dispose()
        {
            // The open forms are copied with ToList first, because closing a form changes
            // Application.OpenForms while it is being read.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            AppContainer.Dispose();
            server.Dispose();
            // A saved value that was null deletes the variable again, because
            // SetEnvironmentVariable removes a variable when given null.
            for (int i = 0; i < EnvNames.Length; i++) Environment.SetEnvironmentVariable(EnvNames[i], savedEnv[i]);
            // This runs after the environment is restored, so ConstFolders matches it again for
            // later tests.
            typeof(ConstFolders).TypeInitializer.Invoke(null, null);
            Directory.Delete(folder, true);
        }

        private string VersionInfoPath => Path.Combine(server.DataFolder, "app", "pro", "version-info.json");

        /// <summary>
        /// The installer name written here is the same file name that the download test compares
        /// against.
        /// </summary>
        private void SetServerVersion(string version) =>
            File.WriteAllText(VersionInfoPath, "{\"version\":\"" + version + "\",\"installer\":\"draterex-setup.msi\"}");

        /// <summary>
        /// Single fails unless exactly one AppCheckForUpdatesCommand is registered.
        /// </summary>
        private static ToolStripMenuItem UpdateItem() => AppContainer.GetAll<ITrayCommand>().OfType<AppCheckForUpdatesCommand>().Single().MenuItem;

        /// <summary>
        /// Yields every descendant depth-first, each child before its own children; the root
        /// control itself is not included.
        /// </summary>
        private static IEnumerable<Control> All(Control control) => control.Controls.Cast<Control>().SelectMany(c => new[] { c }.Concat(All(c)));

        /// <summary>Clicks the update item; each 100 ms step gets the open form until it returns true, then the form closes.</summary>
        private static void ShowForm(Func<FormCheckForUpdate, bool> step)
        {
            // ticks goes up only when step returns false, because of the short-circuit. This caps
            // the wait at 150 steps, about 15 s.
            var ticks = 0;
            var timer = new System.Windows.Forms.Timer { Interval = 100 };
            timer.Tick += (s, e) =>
            {
                // Ticks before the form exists find nothing and are not counted.
                var form = Application.OpenForms.OfType<FormCheckForUpdate>().SingleOrDefault();
                if (form != null && (step(form) || ++ticks > 150)) { timer.Stop(); form.Close(); }
            };
            // The timer starts before the click, so it is already running when the click opens the
            // form.
            timer.Start();
            UpdateItem().PerformClick();
            timer.Dispose();
        }

        [Theory]
        [InlineData("1.0.0.1", "Update", true)]
        [InlineData("1.0.0.0", "Check for updates", true)]
        [InlineData("0.9.0.0", "Check for updates", true)]
        [InlineData(null, "Update check error", false)]
        public void StartCheckLabelsTheUpdateItem(string serverVersion, string label, bool enabled)
        {
            if (serverVersion == null) File.Delete(VersionInfoPath); else SetServerVersion(serverVersion);
            var handler = AppContainer.GetAll<IOnAppStartedHandler>().OfType<OnAppStartVersionStatusLoad>().Single();

            // Waiting on the task makes sure the handler has finished before the item is read.
            Task.Run(handler.RunOnAppStart).Wait();

            // Label and enabled state are compared together as one tuple.
            Assert.Equal((label, enabled), (UpdateItem().Text, UpdateItem().Enabled));
        }

        [Fact]
        public void FormSaysTheVersionIsCurrent()
        {
            SetServerVersion("1.0.0.0");
            string message = null;

            // The step ends once a StepUpdateMessage holds a Label, and it keeps that label's
            // text; until then FirstOrDefault gives null.
            ShowForm(form => (message = All(form).OfType<StepUpdateMessage>().SelectMany(All).OfType<Label>().FirstOrDefault()?.Text) != null);

            Assert.Equal("You have the latest version (1.0.0.0).", message);
        }

        [Fact]
        public void FormDownloadsTheInstallerAndStartsIt()
        {
            ShowForm(form =>
            {
                // Every tick clicks Update if it is there, and the step ends once a
                // StepUpdateMessage appears.
                All(form).OfType<Button>().FirstOrDefault(b => b.Text == "Update")?.PerformClick();
                return All(form).OfType<StepUpdateMessage>().Any();
            });

            // Waits up to 50 × 100 ms for the stub to write its log.
            for (var i = 0; i < 50 && !File.Exists(MsiexecLog); i++) Thread.Sleep(100);
            var call = File.ReadAllText(MsiexecLog);
            Assert.Contains("/qb!", call);
            // The stub logs the installer path after "installer=". The bytes of the downloaded
            // file must match the server's msi exactly.
            var installer = Regex.Match(call, "installer=(.*)").Groups[1].Value.Trim();
            Assert.Equal(File.ReadAllBytes(Path.Combine(server.DataFolder, "app", "pro", "draterex-setup.msi")), File.ReadAllBytes(installer));
        }

        [Fact]
        public void CancelledUpdateStartsNoInstallerAndALaterUpdateRuns()
        {
            var service = AppContainer.Get<IAppVersionUpdateService>();
            var statuses = new List<UpdateStatusEnum>();
            service.UpdateStatusEvent += (s, e) =>
            {
                statuses.Add(e.UpdateStatus);
                // Only the first event, Downloading, cancels the run, so the first run ends
                // Cancelled and the second one goes on to Installing.
                if (statuses.Count == 1) service.Cancel();
            };

            Task.Run(service.StartUpdateAsync).Wait();
            Task.Run(service.StartUpdateAsync).Wait();

            Assert.Equal(new[] { UpdateStatusEnum.Downloading, UpdateStatusEnum.Cancelled, UpdateStatusEnum.Downloading, UpdateStatusEnum.Installing }, statuses.ToArray());
            for (var i = 0; i < 50 && !File.Exists(MsiexecLog); i++) Thread.Sleep(100);
            // The log has one line, so only the second run started msiexec.
            Assert.Single(File.ReadAllLines(MsiexecLog));
        }

        [Fact]
        public void MissingInstallerEndsInAnError()
        {
            // Without the installer on the server, the download cannot succeed.
            File.Delete(Path.Combine(server.DataFolder, "app", "pro", "draterex-setup.msi"));
            var service = AppContainer.Get<IAppVersionUpdateService>();
            var events = new List<UpdateStatusEventArgs>();
            service.UpdateStatusEvent += (s, e) => events.Add(e);

            Task.Run(service.StartUpdateAsync).Wait();

            Assert.Equal(UpdateStatusEnum.Error, events.Last().UpdateStatus);
            Assert.NotEmpty(events.Last().Error);
            // The service's Status and Error properties must hold the same values as the last
            // event.
            Assert.Equal((UpdateStatusEnum.Error, events.Last().Error), (service.Status, service.Error));
            Assert.False(File.Exists(MsiexecLog));
        }
    }
}
