/*
 * Tests the add-in Server as a stub Office host loads it, with each test run inside a using scope
 * of ConnectState, which sets the sign-in state, a Connect status, a ribbon name and the
 * registered packages. Most tests drive the add-in through ConnectState.Office, which takes a host
 * name plus callback requests and returns text. ConnectState.Result and ConnectState.AddinLog then
 * pick single answers and the add-in's log out of that text. The other tests call Server directly:
 * they create its ribbon object, invoke the non-public OnStarted by reflection, or read
 * PackagesProvider and the registry.
 */
using System.IO;
using System.Reflection;
using draterex.core.account;
using draterex.core.account.contracts;
using draterex.infra;
using draterex.infra.constants;
using draterex.mso;
using draterex.mso.ui.server;
using draterex.server;
using draterex.server.catalog;
using Microsoft.Office.Tools;
using Microsoft.Win32;
using Xunit;
using Log = draterex.core.services.logging.Log;

namespace draterex.tests.server
{
    /// <summary>
    /// O1-O3: the add-in draterex.server.Server as Office loads it (the host program in stubs/office
    /// plays Office), after Connect has signed a user in and registered a package.
    /// </summary>
    public class OfficeAddinTests
    {
        [Fact]
        public void PowerPointShowsTheAddinTabAndBackstageForTheSignedInUsersPackage()
        {
            // The ribbon name given here is what both tab label callbacks must answer further
            // down, written after "= ".
            using (var connect = new ConnectState(ribbonName: "Test Ribbon"))
            {
                connect.AddPackage("PowerPoint", "test-package", ConnectState.Package.Value);
                // Each string after the host name is a callback to ask, written as
                // callback:control; Result finds an answer later by the same string.
                var office = ConnectState.Office("PowerPoint", "getLabel:tab", "getLabel:backstage/tab");

                // The text must hold a backstage element and the package's "Test package" label,
                // so the custom UI comes from the package registered above.
                Assert.Contains("<backstage>", office);
                Assert.Contains("label=\"Test package\"", office);
                Assert.Equal("= Test Ribbon", ConnectState.Result(office, "getLabel:tab"));
                Assert.Equal("= Test Ribbon", ConnectState.Result(office, "getLabel:backstage/tab"));
            }
        }

        [Fact]
        public void WithoutSignedInUserOrPackageForTheHostThereIsNoCustomUiAndTheLogSaysWhy()
        {
            // With no signed-in user, PowerPoint gets no custom UI, and the add-in logs the reason
            // with the host written as "Pp".
            using (new ConnectState(signedIn: false))
            {
                var office = ConnectState.Office("PowerPoint");
                Assert.Contains("no custom UI", office);
                Assert.Contains("App is not logged in, Pp", ConnectState.AddinLog(office));
            }
            // The user is signed in here but has a package only for PowerPoint, so Excel still
            // gets no UI and the log names the host "Xl".
            using (var connect = new ConnectState())
            {
                connect.AddPackage("PowerPoint", "test-package", ConnectState.Package.Value);
                var office = ConnectState.Office("Excel");
                Assert.Contains("no custom UI", office);
                Assert.Contains("App is Empty, Xl", ConnectState.AddinLog(office));
            }
        }

        [Fact]
        public void PackageButtonToggleAndGalleryAnswerTheirCallbacks()
        {
            using (var connect = new ConnectState())
            {
                connect.AddPackage("PowerPoint", "test-package", ConnectState.Package.Value);
                // The onAction requests come before the getters they affect. One button click
                // makes its label "Clicked 1", setting Grid to true makes getPressed true, and
                // picking "b" in Layouts shows up in the item screentip.
                var office = ConnectState.Office("PowerPoint", "onAction:Tools/button", "getLabel:Tools/button",
                    "onAction:Grid:true", "getPressed:Grid", "getEnabled:Layouts", "getItemCount:Layouts", "onAction:Layouts:b:1", "getItemScreentip:Layouts:0");

                Assert.Equal("= Clicked 1", ConnectState.Result(office, "getLabel:Tools/button"));
                Assert.Equal("= True", ConnectState.Result(office, "getPressed:Grid"));
                Assert.Equal("= True", ConnectState.Result(office, "getEnabled:Layouts"));
                Assert.Equal("= 3", ConnectState.Result(office, "getItemCount:Layouts"));
                Assert.Equal("= layout 0, picked b", ConnectState.Result(office, "getItemScreentip:Layouts:0"));
            }
        }

        [Fact]
        public void StartupHooksReloadTheUserAndLeaveARunningConnectAlone()
        {
            // The test expects the log line "Connect is already running", so status 1 stands for a
            // Connect that is already running.
            using (var connect = new ConnectState(connectStatus: 1))
            {
                connect.AddPackage("Word", "test-package", ConnectState.Package.Value);
                // The Word factory is passed here, and the ribbon object the add-in hands Office
                // must be the CustomUiServer.
                var addin = new Server(new Microsoft.Office.Tools.Word.FactoryImpl(), null);
                Assert.IsType<CustomUiServer>(((IAddInExtension)addin).CreateRibbonExtensibilityObject());

                // App_Startup's first lines make a WPF Application (none under Mono); then it runs OnStarted.
                typeof(Server).GetMethod("OnStarted", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(addin, null);

                // After OnStarted, the user service holds the signed-in user's email, which shows
                // that start-up loaded the user again.
                Assert.Equal(ConnectState.Email, AppContainer.Get<IUserService>().User.Email);
                Assert.Contains("Connect is already running", File.ReadAllText(Log.LoggerFullFilePath));
            }
        }

        [Fact]
        public void HostComesFromTheFactoryTypeName()
        {
            using (new ConnectState(signedIn: false))
            {
                // FactoryAppLevelImpl maps to PowerPoint, and the Excel and Word FactoryImpl types
                // map to their own hosts.
                foreach (var (factory, host) in new (Factory, EnumHost)[] { (new FactoryAppLevelImpl(), EnumHost.PowerPoint),
                    (new Microsoft.Office.Tools.Excel.FactoryImpl(), EnumHost.Excel), (new Microsoft.Office.Tools.Word.FactoryImpl(), EnumHost.Word) })
                {
                    ((IAddInExtension)new Server(factory, null)).CreateRibbonExtensibilityObject();
                    // The host is only checked after CreateRibbonExtensibilityObject, so that call
                    // is what sets MsoHost.Host from the factory.
                    Assert.Equal(host, MsoHost.Host);
                }
            }
        }

        [Fact]
        public void PackagePathsComeFromTheRegistryByRoleAndStatusLoad()
        {
            using (var connect = new ConnectState())
            {
                // Both paths are assemblies that exist on disk, unlike the "gone" package's file.
                string path = typeof(ConnectState).Assembly.Location, dev = typeof(AppContainer).Assembly.Location;
                // The arguments are host, package name, file path, StatusLoad, and a vendor path
                // for "on"; "off" gets status 1, "no-status" gets none, and "gone" points to a
                // missing file.
                connect.AddPackage("PowerPoint", "on", path, 0, dev);
                connect.AddPackage("PowerPoint", "off", path, 1);
                connect.AddPackage("PowerPoint", "no-status", path, null);
                connect.AddPackage("PowerPoint", "gone", Path.Combine(Path.GetTempPath(), "no-such-package.dll"));

                // The User role gets only the path of "on", which has status 0. The packages with
                // status 1, with no status, and with a missing file are all left out.
                Assert.Equal(new[] { path }, PackagesProvider.GetAssemblies(ConnectState.Email, UserRoleEnum.User, EnumHost.PowerPoint));
                // The Vendor role gets the vendor path that was registered for "on".
                Assert.Equal(new[] { dev }, PackagesProvider.GetAssemblies(ConnectState.Email, UserRoleEnum.Vendor, EnumHost.PowerPoint));
                // Looking up the missing file makes the provider write 4 into that package's
                // StatusLoad value.
                Assert.Equal(4, Registry.GetValue($@"HKEY_CURRENT_USER\{ConstReg.KEY_APP}\{ConnectState.Email}\addins\PowerPoint\gone", "StatusLoad", null));
                // Packages were registered only under PowerPoint, so Excel gets none.
                Assert.Empty(PackagesProvider.GetAssemblies(ConnectState.Email, UserRoleEnum.User, EnumHost.Excel));
            }
        }
    }
}
