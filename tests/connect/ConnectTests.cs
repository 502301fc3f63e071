/*
 * Tests Connect's start and tray behaviour through its composition container. Each test composes
 * the container or builds App, runs start or user-reload steps, then checks the visible tray menu,
 * the tray icon, open forms and integers stored under the app key. The constructor starts a
 * StubServer for the backend calls made at start, saves and clears the listed registry values, and
 * sets ConnectSyncErrorCount to 3. Dispose closes forms, disposes the container and the server,
 * and restores the saved values. Two tests reach outside the process: one puts an xdg-open script
 * first on PATH, and another starts landera.exe twice under mono.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using draterex.connect.@event;
using draterex.connect.Properties;
using draterex.connect.ui.app;
using draterex.connect.ui.commands;
using draterex.connect.ui.models;
using draterex.core.account;
using draterex.core.account.contracts;
using draterex.core.account.login.ui;
using draterex.infra;
using draterex.infra.constants;
using draterex.infra.services.logging;
using draterex.utils.serialization;
using Microsoft.Win32;
using draterex.tests.common;
using Xunit;

namespace draterex.tests.connect
{
    /// <summary>
    /// Connect's start, stored user, first run, tray menu, Show log and Exit, through the container
    /// App builds. Values stored under the app key are put back afterwards.
    /// </summary>
    public class ConnectTests : IDisposable
    {
        /// <summary>
        /// These are the names the tests write or read. Each is saved and cleared before the test
        /// and restored with its kind afterwards.
        /// </summary>
        private static readonly string[] Values = { "Auth1", "Auth3", "FirstRun", "ConnectStatus", "ConnectSyncErrorCount" };
        private readonly Dictionary<string, (object, RegistryValueKind)> saved = new Dictionary<string, (object, RegistryValueKind)>();
        // The start handlers call the backend (version check, token refresh): the stand-in on this machine.
        private readonly StubServer server = new StubServer();

        public ConnectTests()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                foreach (var name in Values)
                {
                    if (key.GetValue(name) != null) saved[name] = (key.GetValue(name), key.GetValueKind(name));
                    key.DeleteValue(name, false);
                }
                // More than two recorded sync errors: a user load starts no package sync here.
                key.SetValue("ConnectSyncErrorCount", 3, RegistryValueKind.DWord);
            }
        }

        public void Dispose()
        {
            // ToList copies the list, because closing removes forms from Application.OpenForms.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            AppContainer.Dispose();
            server.Dispose();
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
                foreach (var name in Values)
                {
                    key.DeleteValue(name, false);
                    if (saved.TryGetValue(name, out var v)) key.SetValue(name, v.Item1, v.Item2);
                }
        }

        private static void Compose() => AppContainer.CreateCompositionContainer(new AppCatalog());

        private static void StoreUser(UserRoleEnum role)
        {
            // Writes a token and a serialized profile, so a later user load finds a signed-in user
            // of the given role.
            RegAuthTokenService.Token = "token-0123456789abcdef";
            RegUserProfileService.SetUserProfile(new UserInfo { Email = "vera@example.test", Name = "Vera", Role = role }.SerializeToJson(true));
        }

        /// <summary>
        /// Returns -1 when the value is missing; the cast expects a DWord value.
        /// </summary>
        private static int RegInt(string name) => (int)Registry.CurrentUser.OpenSubKey(ConstReg.KEY_APP).GetValue(name, -1);

        private static string[] Menu() =>
            AppContainer.Get<AppMenu>().Items.OfType<ToolStripMenuItem>().Where(i => i.Available).Select(i => i.Text).ToArray();

        /// <summary>
        /// Samples the same pixel as the tray icon check, so icons are compared by one colour.
        /// </summary>
        private static Color IconColor(Icon icon) => icon.ToBitmap().GetPixel(16, 16);

        [Fact]
        public void SignedOutStartShowsSignedOutMenu()
        {
            Compose();
            IOnAppStarted.Emit();

            // A signed-out start shows only Login, the update check and Exit, and sets
            // ConnectStatus to 1.
            Assert.Equal(new[] { "Login", "Check for updates", "Exit" }, Menu());
            Assert.Null(AppContainer.Get<IUserService>().User);
            Assert.Equal(1, RegInt("ConnectStatus"));
        }

        [Fact]
        public void StoredUserIsRestoredAtStart()
        {
            StoreUser(UserRoleEnum.Vendor);
            Compose();
            IOnAppStarted.Emit();

            Assert.Equal(UserRoleEnum.Vendor, AppContainer.Get<IUserService>().User.Role);
            Assert.Equal(new[] { "Log out (Vera)", "Manage packages on site", "Add local package", "Submit local package", "Check for updates", "Show log", "Exit" }, Menu());
            var trayIcon = (NotifyIcon)typeof(AppIcon).GetField("_trayIcon", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(AppContainer.Get<AppIcon>());
            Assert.Equal(IconColor(Resources.icon_app_signed_in), IconColor(trayIcon.Icon));
        }

        /// <summary>
        /// Each role sees a different menu. ProTestUser gets no package items, Member adds Sync
        /// packages, and User only gets site management; none of the three shows Show log.
        /// </summary>
        [Theory]
        [InlineData(UserRoleEnum.ProTestUser, new[] { "Log out (Vera)", "Check for updates", "Exit" })]
        [InlineData(UserRoleEnum.Member, new[] { "Log out (Vera)", "Manage packages on site", "Sync packages", "Check for updates", "Exit" })]
        [InlineData(UserRoleEnum.User, new[] { "Log out (Vera)", "Manage packages on site", "Check for updates", "Exit" })]
        public void MenuFollowsTheUsersRole(UserRoleEnum role, string[] menu)
        {
            StoreUser(role);
            Compose();
            // ReloadUser alone, without the start event, rebuilds the menu for the stored role.
            AppContainer.Get<IUserService>().ReloadUser();

            Assert.Equal(menu, Menu());
        }

        [Fact]
        public void FirstRunWithoutUserOpensSignInOnce()
        {
            // With FirstRun at 1 and no stored user, the first reload opens a LoginForm and clears
            // the flag to 0, so the second reload opens nothing.
            Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP).SetValue("FirstRun", 1, RegistryValueKind.DWord);
            Compose();

            AppContainer.Get<IUserService>().ReloadUser();
            Assert.IsType<LoginForm>(Application.OpenForms.Cast<Form>().Single());
            Assert.Equal(0, RegInt("FirstRun"));

            Application.OpenForms[0].Close();
            AppContainer.Get<IUserService>().ReloadUser();
            Assert.Empty(Application.OpenForms);
        }

        [Fact]
        public void FirstRunWithStoredUserOpensNothing()
        {
            // With a stored user, no form opens and the flag stays at 1.
            Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP).SetValue("FirstRun", 1, RegistryValueKind.DWord);
            StoreUser(UserRoleEnum.User);
            Compose();

            AppContainer.Get<IUserService>().ReloadUser();

            Assert.Empty(Application.OpenForms);
            Assert.Equal(1, RegInt("FirstRun"));
        }

        [Fact]
        public void ShowLogOpensTheLogWithTheDesktopOpener()
        {
            var bin = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tests-connect-" + Guid.NewGuid().ToString("N"))).FullName;
            var calls = Path.Combine(bin, "calls");
            // A script named xdg-open, placed first on PATH, writes its arguments to the calls
            // file, so the test sees what was asked to open without opening anything.
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + calls + "\n");
            Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
            var path = Environment.GetEnvironmentVariable("PATH");
            Environment.SetEnvironmentVariable("PATH", bin + ":" + path);
            try
            {
                Log.Info("Show log test");
                Compose();

                AppContainer.GetAll<ITrayCommand>().OfType<AppLogShowCommand>().Single().MenuItem.PerformClick();

                // The opener runs as a separate process, so the test polls up to 50 times, 100 ms
                // apart, for the calls file.
                for (var i = 0; i < 50 && !File.Exists(calls); i++) System.Threading.Thread.Sleep(100);
                Assert.Equal(Log.LoggerFullFilePath, File.ReadAllText(calls).Trim());
            }
            finally
            {
                // PATH and the temp folder are restored even when an assertion fails.
                Environment.SetEnvironmentVariable("PATH", path);
                Directory.Delete(bin, true);
            }
        }

        [Fact]
        public void ExitRunsShutdownHandlersAndEndsTheLoop()
        {
            // Constructing App builds the container and runs start, which sets ConnectStatus to 1
            // before the loop runs.
            var app = new App();
            Assert.Equal(1, RegInt("ConnectStatus"));
            var exit = AppContainer.GetAll<ITrayCommand>().OfType<AppExit>().Single();
            // The click comes from a tick about 200 ms into Application.Run. The timer stops
            // first, so it fires once.
            var timer = new Timer { Interval = 200 };
            timer.Tick += (s, e) => { timer.Stop(); exit.MenuItem.PerformClick(); };
            timer.Start();

            Application.Run(app);

            // ConnectStatus at 0 after the loop ends shows that the shutdown handlers ran.
            Assert.Equal(0, RegInt("ConnectStatus"));
        }

        [Fact]
        public void UnhandledErrorOnTheUiThreadEndsTheLoop()
        {
            var app = new App();
            var form = new Form();
            // Paint throws on the UI thread once the shown form is drawn in the loop. The test
            // expects App to end the loop and still set ConnectStatus to 0.
            form.Paint += (s, e) => throw new InvalidOperationException("unhandled");
            var stillRunning = false;
            // If the loop is still running after 5 s, the guard ends it and sets the flag, so the
            // test fails instead of hanging.
            var guard = new Timer { Interval = 5000 };
            guard.Tick += (s, e) => { stillRunning = true; Application.ExitThread(); };
            guard.Start();
            form.Show();

            Application.Run(app);
            guard.Stop();

            Assert.False(stillRunning);
            Assert.Equal(0, RegInt("ConnectStatus"));
        }

        [Fact]
        public void SecondStartExitsAtOnce()
        {
            var exe = Path.Combine(Path.GetDirectoryName(typeof(App).Assembly.Location), "landera.exe");
            var first = Process.Start(new ProcessStartInfo("mono", exe) { UseShellExecute = false });
            try
            {
                // A one-second pause lets the first instance start. The second must then exit
                // within 10 s while the first keeps running.
                System.Threading.Thread.Sleep(1000);
                var second = Process.Start(new ProcessStartInfo("mono", exe) { UseShellExecute = false });

                Assert.True(second.WaitForExit(10000));
                Assert.False(first.HasExited);
            }
            finally
            {
                // The first instance is killed in every case, since nothing else ends it.
                first.Kill();
            }
        }
    }
}
