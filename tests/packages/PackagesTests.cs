/*
 * Runs package sign-in sync, manual sync, listing, cancelled install, local dev registration and
 * Office add-in registration end to end. Each test gets a fresh StubServer whose data folder the
 * class fills with users.json, packages.json and zipped packages. The tests then check the
 * per-user registry keys, the installed files and the counts that sync returns. The constructor
 * and Dispose bracket every test: they snapshot and clear registry state, redirect LOCALAPPDATA
 * and rebuild ConstFolders' static state, then reverse all of it. Waiting helpers pump the
 * WinForms message loop instead of blocking, because sign-in work resumes through the UI
 * synchronization context.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Text.RegularExpressions;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using draterex.connect.@event;
using draterex.connect.ui.app;
using draterex.core.account;
using draterex.infra;
using draterex.infra.constants;
using draterex.infra.services.reg;
using draterex.pm.package.package_add;
using draterex.pm.package.package_pull;
using draterex.pm.package.package_pull.contracts;
using draterex.pm.package.packages_list;
using draterex.pm.package.packages_list.contracts;
using draterex.pm.package.packages_reg;
using draterex.pm.package.packages_sync.contracts;
using draterex.pm.packages.services;
using draterex.tests.common;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace draterex.tests.packages
{
    /// <summary>
    /// Package sync on sign-in (C6), the sync behind "Sync packages" (C7) and the Office add-in
    /// registration (C8), signed in through 012's LoginService against the stand-in server, in the
    /// container Connect builds. Packages go to a temp LOCALAPPDATA; the app key's values, the
    /// test users' keys and the Office add-in keys are put back afterwards.
    /// </summary>
    public class PackagesTests : IDisposable
    {
        /// <summary>
        /// Both accounts are written to users.json with the password "pw"; Mia has role Member and
        /// Max role User, and most tests use Mia.
        /// </summary>
        private const string Mia = "mia.packages@example.test", Max = "max.packages@example.test";
        /// <summary>
        /// The hosts whose Office AddIns keys are saved, cleared and restored; the sign-out check
        /// also walks this list.
        /// </summary>
        private static readonly string[] Hosts = { "Excel", "Word", "PowerPoint" };
        /// <summary>
        /// Every value under the app key, stored with its kind so Dispose writes it back with the
        /// same registry type.
        /// </summary>
        private readonly Dictionary<string, (object, RegistryValueKind)> saved = new Dictionary<string, (object, RegistryValueKind)>();
        /// <summary>
        /// The values of each host's Office add-in key before the test; a host that is not in this
        /// map had no key, so Dispose leaves it deleted.
        /// </summary>
        private readonly Dictionary<string, Dictionary<string, object>> savedOffice = new Dictionary<string, Dictionary<string, object>>();
        /// <summary>
        /// Read before the constructor redirects the variable, so Dispose can put back the real
        /// value.
        /// </summary>
        private readonly string localAppData = Environment.GetEnvironmentVariable("LOCALAPPDATA");
        /// <summary>
        /// Created during field initialization, before the constructor body runs; the GUID in "N"
        /// format makes the folder unique per test instance, and Dispose deletes it recursively.
        /// </summary>
        private readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tests-packages-" + Guid.NewGuid().ToString("N"))).FullName;
        /// <summary>
        /// Replaced by StartServer and set to null by the stopped-server test; the null-conditional
        /// disposals cover both cases.
        /// </summary>
        private StubServer server;

        public PackagesTests()
        {
            // CreateSubKey opens or creates the key, so a machine without it starts from an empty
            // snapshot.
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
                foreach (var name in key.GetValueNames())
                {
                    // Every value is saved before any is deleted, so Dispose can restore the ones
                    // removed on the next line.
                    saved[name] = (key.GetValue(name), key.GetValueKind(name));
                    // Values starting with ConnectSync, and FirstRun, are removed so state left by
                    // earlier runs cannot short-circuit sign-in sync; other values stay.
                    if (name.StartsWith("ConnectSync") || name == "FirstRun") key.DeleteValue(name);
                }
            foreach (var host in Hosts)
            {
                // OpenSubKey returns null when the host has no add-in key; values are saved
                // without their kind, so Dispose writes them back with SetValue's inferred kind.
                using (var key = Registry.CurrentUser.OpenSubKey(OfficeKey(host)))
                    if (key != null) savedOffice[host] = key.GetValueNames().ToDictionary(n => n, n => key.GetValue(n));
                // With throwOnMissingSubKey false, an absent key is not an error, so every test
                // starts with no Office registration.
                Registry.CurrentUser.DeleteSubKeyTree(OfficeKey(host), false);
            }

            // Installed packages land under this variable, which is why a test can assert that
            // installed paths start with temp.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", temp);
            // Invoking the type initializer re-runs ConstFolders' static constructor, so any
            // folder it derived from the environment is computed again.
            typeof(ConstFolders).TypeInitializer.Invoke(null, null);
            // A lifetime of one hour keeps the token valid for any test; only the expired-token
            // test restarts the server with 3 seconds.
            StartServer(3600);
            // The default catalogue gives Mia one Excel and one Word package at version 1 and
            // nothing for PowerPoint, which the registration test relies on.
            SetPackages(Mia, ("xl-tools", "Excel", 1), ("wd-notes", "Word", 1));
            // Built last, once the registry, environment and server are prepared.
            AppContainer.CreateCompositionContainer(new AppCatalog());
        }

        private void StartServer(int tokenLifetimeSeconds)
        {
            // The old server is disposed first so that a restart with another lifetime never
            // leaves two running.
            server?.Dispose();
            server = new StubServer(tokenLifetimeSeconds);
            // Written into the new server's data folder, because each StubServer has its own
            // folder.
            File.WriteAllText(Path.Combine(server.DataFolder, "users.json"), new JArray(
                new JObject { ["email"] = Mia, ["password"] = "pw", ["name"] = "Mia", ["role"] = "Member" },
                new JObject { ["email"] = Max, ["password"] = "pw", ["name"] = "Max", ["role"] = "User" }).ToString());
        }

        public void Dispose()
        {
            // ToList copies the collection first, because closing a form removes it from OpenForms
            // while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            AppContainer.Dispose();
            server?.Dispose();
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                // Every current value is deleted first, so values a test added are gone and only
                // the snapshot comes back.
                foreach (var name in key.GetValueNames()) key.DeleteValue(name);
                // Each value is restored with the kind it had.
                foreach (var v in saved) key.SetValue(v.Key, v.Value.Item1, v.Value.Item2);
                // Removes each user's whole subtree, including the addins keys written by sync.
                key.DeleteSubKeyTree(Mia, false);
                key.DeleteSubKeyTree(Max, false);
            }
            foreach (var host in Hosts)
            {
                // Any key a test registered is dropped; the key is recreated only when the host
                // had one before the test.
                Registry.CurrentUser.DeleteSubKeyTree(OfficeKey(host), false);
                if (savedOffice.TryGetValue(host, out var values))
                    using (var key = Registry.CurrentUser.CreateSubKey(OfficeKey(host)))
                        foreach (var v in values) key.SetValue(v.Key, v.Value);
            }
            // Restored and re-initialized in the same order as at setup, so later tests in the
            // process see the real folders.
            Environment.SetEnvironmentVariable("LOCALAPPDATA", localAppData);
            typeof(ConstFolders).TypeInitializer.Invoke(null, null);
            // Recursive, so installed packages and dev files go with the folder.
            Directory.Delete(temp, true);
        }

        /// <summary>
        /// The per-user Office add-in key for the host; the registration tests read Manifest and
        /// LoadBehavior from it.
        /// </summary>
        private static string OfficeKey(string host) => $@"Software\Microsoft\Office\{host}\AddIns\draterex.server";

        /// <summary>The server's package list for the user: one zip per package holding "{id}.dll" with text "{id} v{version}".</summary>
        private void SetPackages(string user, params (string id, string host, int version)[] packages)
        {
            // Example: ("xl-tools", "Excel", 2) writes packages/xl-tools/xl-tools_2.zip holding
            // the entry xl-tools.dll with the text "xl-tools v2".
            foreach (var (id, host, version) in packages)
            {
                var zip = Path.Combine(server.DataFolder, "packages", id, $"{id}_{version}.zip");
                Directory.CreateDirectory(Path.GetDirectoryName(zip));
                // The writer is disposed before the archive, so the entry is complete before the
                // zip is finalized.
                using (var archive = ZipFile.Open(zip, ZipArchiveMode.Create))
                using (var writer = new StreamWriter(archive.CreateEntry(id + ".dll").Open()))
                    writer.Write($"{id} v{version}");
            }
            // Overwrites the whole list with only these packages, each shared with the one user; a
            // call with none leaves an empty array, and older zips stay on disk unlisted.
            File.WriteAllText(Path.Combine(server.DataFolder, "packages.json"), new JArray(packages.Select(p => new JObject
            {
                ["id"] = p.id, ["owner"] = "vendor@example.com", ["users"] = new JArray(user), ["name"] = p.id, ["host"] = p.host,
                ["type"] = "addin", ["version"] = p.version, ["fileName"] = p.id + ".dll", ["isPublished"] = true,
            })).ToString());
        }

        /// <summary>
        /// Signs in through LoginService, as the LoginForm does, on a thread with Connect's UI
        /// context: the user-loaded handlers (async void) go on through the message loop.
        /// </summary>
        private static void SignIn(string email)
        {
            // The WinForms context makes continuations of the login's async work post to this
            // thread's message loop, which Wait pumps.
            SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
            // Wait pumps messages instead of blocking, because a blocked thread could never run
            // the continuations posted to it.
            Wait(AppContainer.Get<ILoginService>().LoginAsync(email, "pw"));
        }

        private static PackagesSyncResult Sync()
        {
            // Wait returns only once the task is complete, so reading Result afterwards does not
            // block.
            var task = AppContainer.Get<PackagesSyncService>().SyncPackages(true);
            Wait(task);
            return task.Result;
        }

        /// <summary>
        /// Returns null when the package is not registered, which the tests use to assert removal.
        /// </summary>
        private static RegistryKey Package(string email, string host, string id) =>
            Registry.CurrentUser.OpenSubKey($@"{ConstReg.KEY_APP}\{email}\addins\{host}\{id}");

        /// <summary>Runs the message loop, as Connect's UI thread does, until the condition holds (at most 15 s).</summary>
        private static void WaitFor(Func<bool> condition)
        {
            // DoEvents runs posted continuations between checks; 300 rounds of 50 ms give the
            // 15-second cap.
            for (var i = 0; i < 300 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checked once more after the loop, so a timeout fails the test instead of hanging.
            Assert.True(condition());
        }

        private static void Wait(Task task)
        {
            WaitFor(() => task.IsCompleted);
            // Once the task is complete, Wait rethrows a fault as an AggregateException, so a
            // failed login or sync fails the test.
            task.Wait();
        }

        /// <summary>
        /// Sign-in sync counts as done when every listed package key has an int StatusLoad and
        /// ConnectSyncLastUser equals the email's hash code; a missing value reads as null and
        /// fails both checks.
        /// </summary>
        private static void WaitForSignInSync(string email, params (string host, string id)[] packages) =>
            WaitFor(() => packages.All(p => Package(email, p.host, p.id)?.GetValue("StatusLoad") is int)
                && email.GetHashCode().Equals(Registry.CurrentUser.OpenSubKey(ConstReg.KEY_APP).GetValue("ConnectSyncLastUser")));

        /// <summary>
        /// Counts package downloads by the request lines the server recorded, so a test can show
        /// nothing is fetched twice.
        /// </summary>
        private int Downloads => server.Requests.Count(r => r.StartsWith("GET /packages/"));

        [Fact]
        public void SignInInstallsAndRegistersTheUsersPackages()
        {
            SignIn(Mia);

            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            foreach (var (host, id) in new[] { ("Excel", "xl-tools"), ("Word", "wd-notes") })
                using (var key = Package(Mia, host, id))
                {
                    Assert.Equal(0, key.GetValue("StatusLoad"));
                    Assert.Equal(1, key.GetValue("VersionInstalled"));
                    var path = (string)key.GetValue("Path");
                    // The path under temp shows the install used the redirected LOCALAPPDATA, and
                    // the text "id v1" shows the file came from the version-1 zip.
                    Assert.StartsWith(temp, path);
                    Assert.Equal(id + " v1", File.ReadAllText(path));
                }
        }

        [Fact]
        public void SyncRemovesAddsAndUpdatesAndCountsThem()
        {
            SignIn(Mia);
            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            // The server now lists xl-tools at version 2 plus a new pp-deck, and no longer lists
            // wd-notes: one removed, one added, one updated, with PackagesCount 2 being the
            // server's list size.
            SetPackages(Mia, ("xl-tools", "Excel", 2), ("pp-deck", "PowerPoint", 1));

            var result = Sync();

            Assert.Equal((2, 1, 1, 1), (result.PackagesCount, result.Removed, result.Added, result.Updated));
            Assert.Null(Package(Mia, "Word", "wd-notes"));
            Assert.Equal(2, Package(Mia, "Excel", "xl-tools").GetValue("VersionInstalled"));
            Assert.Equal("xl-tools v2", File.ReadAllText((string)Package(Mia, "Excel", "xl-tools").GetValue("Path")));
            Assert.Equal(0, Package(Mia, "PowerPoint", "pp-deck").GetValue("StatusLoad"));
        }

        [Fact]
        public void InstalledPackagesAreNotInstalledAgain()
        {
            SignIn(Mia);
            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            // One download per package during sign-in.
            Assert.Equal(2, Downloads);

            var result = Sync();

            // An unchanged list yields zero changes, and the download count stays at 2.
            Assert.Equal((2, 0, 0, 0), (result.PackagesCount, result.Removed, result.Added, result.Updated));
            Assert.Equal(2, Downloads);
        }

        [Fact]
        public void NoPackagesOnTheServerRemovesTheInstalledOnes()
        {
            SignIn(Mia);
            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            // With an empty server list, both installed packages count as removed.
            SetPackages(Mia);

            var result = Sync();

            Assert.Equal((0, 2), (result.PackagesCount, result.Removed));
            Assert.Null(Package(Mia, "Excel", "xl-tools"));
        }

        [Fact]
        public void StoppedServerGivesASyncError()
        {
            SignIn(Mia);
            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            // Set to null so Dispose skips it; the failed sync must report Error and keep the
            // installed keys.
            server.Dispose();
            server = null;

            Assert.NotNull(Sync().Error);
            Assert.NotNull(Package(Mia, "Excel", "xl-tools"));
        }

        [Fact]
        public void PackageListIsTheAskedUsersForTheAskedHost()
        {
            SignIn(Mia);
            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            var list = AppContainer.Get<PackagesListService>();

            Assert.Equal("xl-tools", Assert.Single(list.GetPackagesByHost(Mia, EnumHost.Excel)).Id);
            Assert.Equal("wd-notes", Assert.Single(list.GetPackagesByHost(Mia, EnumHost.Word)).Id);
            // Max has no registered packages, so the per-user filter yields none even for a host
            // where Mia has one.
            Assert.Empty(list.GetPackagesByHost(Max, EnumHost.Word));
        }

        [Fact]
        public void CancelledInstallStopsAndRegistersNothing()
        {
            var install = AppContainer.Get<PackageInstallService>();
            // The handler cancels as soon as the status reaches Downloading, so nothing should be
            // written to the registry afterwards.
            install.AddinUpdateStatusHandler += (s, e) => { if (e.UpdateStatus == UpdateStatusEnum.Downloading) install.Cancel(); };

            // No sign-in here: the install is called directly for Mia with a package built by
            // hand.
            var task = install.PackageInstall(Mia, new Package { Id = "xl-tools", Host = EnumHost.Excel, Version = 1, FileName = "xl-tools.dll" });
            WaitFor(() => task.IsCompleted);

            Assert.Equal((UpdateStatusEnum.Cancelled, true), (install.Status, task.IsCanceled));
            Assert.Null(Package(Mia, "Excel", "xl-tools"));
        }

        [Fact]
        public void LocallyAddedPackageIsWhereTheAddinAndTheSyncReadPackages()
        {
            // The dev manifest and its dll sit side by side in temp; the assertion expects Path to
            // be that dll itself, not an installed copy.
            var dll = Path.Combine(temp, "dev.dll");
            File.WriteAllText(dll, "dev");
            File.WriteAllText(Path.Combine(temp, "dev.xml"),
                "<Package><Id>dev-pkg</Id><Type>addin</Type><Host>Excel</Host><Name>Dev</Name><MainFileName>dev.dll</MainFileName></Package>");

            new PackageDevService().RegisterPackage(Mia, Path.Combine(temp, "dev.xml"));

            using (var key = RegLandera.OpenKeyAddinsFromHive(Mia, EnumHost.Excel).OpenSubKey("dev-pkg"))
                Assert.Equal((0, dll), (key.GetValue("StatusLoad"), key.GetValue("Path")));
            // The package must also appear in the keys that sync reads.
            Assert.Contains("dev-pkg", PackagesRegUtils.GetRegPackagesKeys(Mia).Keys);
        }

        [Fact]
        public void OfficeAddinIsRegisteredForTheUsersHostsUntilSignOut()
        {
            SignIn(Mia);
            WaitForSignInSync(Mia, ("Excel", "xl-tools"), ("Word", "wd-notes"));
            using (var key = Registry.CurrentUser.OpenSubKey(OfficeKey("Excel")))
            {
                // Both the manifest suffix and LoadBehavior 3 are checked; PowerPoint has no key
                // because Mia has no PowerPoint package.
                Assert.EndsWith("draterex.server.vsto|vstolocal", (string)key.GetValue("Manifest"));
                Assert.Equal(3, key.GetValue("LoadBehavior"));
            }
            Assert.Null(Registry.CurrentUser.OpenSubKey(OfficeKey("PowerPoint")));

            // The check runs right after Logout with no waiting, so Logout must remove every
            // host's key before it returns.
            AppContainer.Get<ILoginService>().Logout();
            Assert.All(Hosts, host => Assert.Null(Registry.CurrentUser.OpenSubKey(OfficeKey(host))));

            // Another user signed in after that gets the hosts of their own packages.
            SetPackages(Max, ("pp-deck", "PowerPoint", 1));
            SignIn(Max);
            WaitForSignInSync(Max, ("PowerPoint", "pp-deck"));
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(OfficeKey("PowerPoint")));
            Assert.Null(Registry.CurrentUser.OpenSubKey(OfficeKey("Excel")));
        }

        [Fact]
        public void StartWithAnExpiredTokenKeepsTheUserSignedInAndTheOfficeRegistration()
        {
            // A 3-second token, followed by the 3.5-second sleep below with the container
            // disposed, leaves the stored token expired before the restart.
            StartServer(3);
            SetPackages(Max, ("pp-deck", "PowerPoint", 1));
            SignIn(Max);
            WaitForSignInSync(Max, ("PowerPoint", "pp-deck"));
            AppContainer.Dispose();
            Thread.Sleep(3500);
            // Log lines counted before the restart, so the wait below looks for a new
            // registration.
            var registered = Regex.Matches(LogFile.Text(), "Server register completed").Count;

            // As Connect starts: the token refresh and the user load run side by side.
            AppContainer.CreateCompositionContainer(new AppCatalog());
            IOnAppStarted.Emit();
            WaitFor(() => Regex.Matches(LogFile.Text(), "Server register completed").Count > registered);

            // After the restart the user is still signed in and the PowerPoint registration is
            // still present.
            Assert.Equal(Max, UserServiceStatic.GetLoggedInUser()?.Email);
            Assert.NotNull(Registry.CurrentUser.OpenSubKey(OfficeKey("PowerPoint")));
        }
    }
}
