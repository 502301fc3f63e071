/*
 * End-to-end checks of adding, submitting and managing local packages through Connect's forms and
 * tray command, inside the composition container Connect builds. The constructor snapshots every
 * value of the app registry key, sets the sync error count that stops a user load from syncing,
 * and builds the container. Dispose closes the open forms and disposes the container. It then
 * replaces the app key's values with the snapshot, deletes the test user's package subtree and
 * removes the temp folder. Add-in DLLs are compiled at run time because the package metadata comes
 * from their assembly attributes. WaitFor pumps Windows Forms messages on the test thread while
 * async work finishes.
 */
using System;
using System.CodeDom.Compiler;
using System.Collections.Generic;
using System.ComponentModel.DataAnnotations;
using System.Diagnostics;
using System.IO;
using System.IO.Compression;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using draterex.connect.ui.app;
using draterex.connect.ui.commands;
using draterex.connect.ui.models;
using draterex.core.account;
using draterex.core.account.contracts;
using draterex.infra;
using draterex.infra.constants;
using draterex.pm.package.package_add;
using draterex.pm.package.package_metadata;
using draterex.pm.package.package_submit;
using draterex.tests.common;
using draterex.utils.serialization;
using Microsoft.CSharp;
using Microsoft.Win32;
using Newtonsoft.Json.Linq;
using Xunit;

namespace draterex.tests.localpkg
{
    /// <summary>
    /// "Add local package" (C10), "Submit local package" (C11) and "Manage packages on site" (C12)
    /// in the container Connect builds, with add-in libraries compiled for the test. The app key's
    /// values and the test user's package keys are put back afterwards.
    /// </summary>
    public class LocalPackageTests : IDisposable
    {
        /// <summary>
        /// Also the name of this user's subkey under the app key, which Dispose deletes.
        /// </summary>
        private const string Email = "vendor.localpkg@example.test";
        private readonly Dictionary<string, (object, RegistryValueKind)> saved = new Dictionary<string, (object, RegistryValueKind)>();
        /// <summary>
        /// A unique folder for each test instance, created as the field is set, that holds compiled
        /// add-ins, manifests and the opener script; Dispose deletes it recursively.
        /// </summary>
        private readonly string temp = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), "tests-localpkg-" + Guid.NewGuid().ToString("N"))).FullName;

        public LocalPackageTests()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                // Every value is kept with its kind, because Dispose clears the key completely
                // before writing these back.
                foreach (var name in key.GetValueNames()) saved[name] = (key.GetValue(name), key.GetValueKind(name));
                // More than two recorded sync errors: a user load starts no package sync here.
                key.SetValue("ConnectSyncErrorCount", 3, RegistryValueKind.DWord);
            }
            // Built after the sync error count is set, so user loads inside the container already
            // see it.
            AppContainer.CreateCompositionContainer(new AppCatalog());
        }

        public void Dispose()
        {
            // Copied to a list first, because closing a form removes it from Application.OpenForms
            // while the loop runs.
            foreach (Form form in Application.OpenForms.Cast<Form>().ToList()) form.Close();
            AppContainer.Dispose();
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                // Removes every value, including any a test added, before the snapshot is written
                // back with each value's original kind.
                foreach (var name in key.GetValueNames()) key.DeleteValue(name);
                foreach (var v in saved) key.SetValue(v.Key, v.Value.Item1, v.Value.Item2);
                key.DeleteSubKeyTree(Email, false);
            }
            Directory.Delete(temp, true);
        }

        /// <summary>Compiles an add-in library "{name}_{random}.dll" into temp\folder with the given assembly attributes.</summary>
        private string Addin(string folder, string name, string product = null, string id = null)
        {
            // The random suffix gives every compiled DLL its own file name, so repeated calls with
            // one name never write to the same file.
            var path = Path.Combine(Directory.CreateDirectory(Path.Combine(temp, folder)).FullName, $"{name}_{Guid.NewGuid():N}.dll");
            // Without a product the DLL gets no attributes at all, the case whose metadata fails
            // for lack of an Id. With one, the Guid attribute gives the package Id (the given id
            // or a new one), AssemblyProduct the host and AssemblyTrademark the lower-cased name.
            var attributes = product == null ? "" : $@"[assembly: System.Runtime.InteropServices.Guid(""{id ?? Guid.NewGuid().ToString()}"")]
                [assembly: System.Reflection.AssemblyTitle(""{name}"")] [assembly: System.Reflection.AssemblyDescription(""Built for the tests"")]
                [assembly: System.Reflection.AssemblyTrademark(""{name.ToLower()}"")] [assembly: System.Reflection.AssemblyProduct(""{product}"")]";
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(new CompilerParameters { OutputAssembly = path }, attributes + " public class Addin {}");
            // A compile error fails the test here rather than later as a missing file.
            Assert.Empty(result.Errors);
            return path;
        }

        /// <summary>
        /// Also searches nested controls; Single makes a missing or repeated control name fail the
        /// test.
        /// </summary>
        private static T Find<T>(Form form, string name) where T : Control => (T)form.Controls.Find(name, true).Single();

        /// <summary>Runs the message loop, as Connect's UI thread does, until the condition holds (at most 15 s).</summary>
        private static void WaitFor(Func<bool> condition)
        {
            // 300 rounds of 50 ms make the 15 s limit; DoEvents runs posted continuations and UI
            // updates on this thread in between.
            for (var i = 0; i < 300 && !condition(); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            // Checked once more after the loop, so a timeout fails with the condition's final
            // value.
            Assert.True(condition());
        }

        [Fact]
        public void AddLocalPackageRegistersItWhereTheAddinReadsIt()
        {
            // A stored token and a vendor profile, followed by ReloadUser, make the form act for
            // this vendor.
            RegAuthTokenService.Token = "token-0123456789abcdef";
            RegUserProfileService.SetUserProfile(new UserInfo { Email = Email, Name = "Vera", Role = UserRoleEnum.Vendor }.SerializeToJson(true));
            AppContainer.Get<IUserService>().ReloadUser();
            // Product "Excel" makes the DLL an Excel add-in, matching the Host in the manifest.
            var dll = Addin("linked", "Linked", "Excel");
            var manifest = Path.Combine(temp, "linked", "package.xml");
            // MainFileName holds only the DLL's file name; the manifest sits in the same folder as
            // the DLL.
            File.WriteAllText(manifest, $"<Package><Id>linked-pkg</Id><Type>addin</Type><Host>Excel</Host><Name>Linked</Name><MainFileName>{Path.GetFileName(dll)}</MainFileName></Package>");
            var form = new PackageLinkForm();
            form.Show();

            Find<TextBox>(form, "TextBoxPath").Text = manifest;
            Find<Button>(form, "ButtonAdd").PerformClick();

            Assert.Equal("Package \"Linked\" added.", Find<Label>(form, "LabelResult").Text);
            // The vendor's Excel assemblies, as the server catalog lists them, are exactly the
            // linked DLL, by its full path.
            Assert.Equal(new[] { dll }, draterex.server.catalog.PackagesProvider.GetAssemblies(Email, UserRoleEnum.Vendor, EnumHost.Excel));

            // A file that is no package: the error is shown and nothing more is registered.
            Find<TextBox>(form, "TextBoxPath").Text = Path.Combine(temp, "notes.txt");
            // notes.txt is never created; the form answers with the unsupported-type message for
            // it.
            Find<Button>(form, "ButtonAdd").PerformClick();
            Assert.Equal("File type not supported", Find<Label>(form, "LabelResult").Text);
        }

        [Fact]
        public void SubmitLocalPackageUploadsItAsTheNextVersion()
        {
            // StubServer supplies the data folder the server reads and writes; users.json seeds
            // the vendor account the login below uses.
            using (var server = new StubServer())
            {
                File.WriteAllText(Path.Combine(server.DataFolder, "users.json"),
                    new JArray(new JObject { ["email"] = Email, ["password"] = "pw", ["name"] = "Vera", ["role"] = "Vendor" }).ToString());
                // A Windows Forms context posts the async continuations of login and submit to
                // this thread, where WaitFor's DoEvents runs them.
                SynchronizationContext.SetSynchronizationContext(new WindowsFormsSynchronizationContext());
                var login = AppContainer.Get<ILoginService>().LoginAsync(Email, "pw");
                WaitFor(() => login.IsCompleted);
                // Wait after completion rethrows a login failure instead of carrying on signed
                // out.
                login.Wait();
                var id = Guid.NewGuid().ToString();
                var form = new PackageSubmitForm();
                form.Show();
                var path = Find<TextBox>(form, "TextBoxPath");
                var result = Find<Label>(form, "LabelResult");

                // Setting Text alone makes the form read the metadata: a DLL with no attributes
                // fails validation at once and Submit stays disabled.
                path.Text = Addin("bare", "Bare");
                Assert.StartsWith("Package metadata validation failed: The Id field is required.", result.Text);
                Assert.False(Find<Button>(form, "ButtonSubmit").Enabled);

                // With product and Guid set, the metadata box shows the given Id.
                path.Text = Addin("submitted", "Submitted", "PowerPoint", id);
                Assert.Contains("Id: " + id, Find<TextBox>(form, "TextBoxMetadata").Text);
                // The same package is submitted twice, and the message reports version 1, then
                // version 2.
                foreach (var version in new[] { 1, 2 })
                {
                    Find<Button>(form, "ButtonSubmit").PerformClick();
                    // Pumps messages until the result label is visible.
                    WaitFor(() => result.Visible);
                    Assert.Equal($"Package \"Submitted\" published, version {version}.", result.Text);
                }

                // The second upload is stored as the id followed by _2.zip in that package's
                // folder on the stub server.
                Assert.True(File.Exists(Path.Combine(server.DataFolder, "packages", id, id + "_2.zip")));
                var stored = JArray.Parse(File.ReadAllText(Path.Combine(server.DataFolder, "packages.json"))).Single(p => (string)p["id"] == id);
                // The server's record keeps the last version, the host from AssemblyProduct and
                // the DLL's file name.
                Assert.Equal((2, "PowerPoint", Path.GetFileName(path.Text)), ((int)stored["version"], (string)stored["host"], (string)stored["fileName"]));
                // Submitting also records version 2 as installed under this user's PowerPoint
                // add-in key for the id.
                Assert.Equal(2, Registry.CurrentUser.OpenSubKey($@"{ConstReg.KEY_APP}\{Email}\addins\PowerPoint\{id}").GetValue("VersionInstalled"));
            }
        }

        [Fact]
        public void ManageOnSiteOpensTheSiteWithTheDesktopOpener()
        {
            // A bin folder put first on PATH holds a shell script named xdg-open that writes its
            // arguments to the calls file, so the URL the command opens can be read back.
            var bin = Directory.CreateDirectory(Path.Combine(temp, "bin")).FullName;
            var calls = Path.Combine(bin, "calls");
            File.WriteAllText(Path.Combine(bin, "xdg-open"), "#!/bin/sh\necho \"$@\" > " + calls + "\n");
            // chmod makes the script executable, since it runs under a Unix-like system that looks
            // the opener up on PATH.
            Process.Start("chmod", "+x " + bin + "/xdg-open").WaitForExit();
            var pathVariable = Environment.GetEnvironmentVariable("PATH");
            // ':' is the Unix PATH separator; finally puts the old value back even when an
            // assertion fails.
            Environment.SetEnvironmentVariable("PATH", bin + ":" + pathVariable);
            try
            {
                // Taken from the container's tray commands, which must hold exactly one
                // PackagesManageOnSite.
                var command = AppContainer.GetAll<ITrayCommand>().OfType<PackagesManageOnSite>().Single();
                // Given a vendor user before the click, as happens after sign-in.
                command.OnUserLoaded(new UserInfo { Email = Email, Role = UserRoleEnum.Vendor });
                command.MenuItem.PerformClick();

                // The opener runs as a separate process, so the test polls until the file it
                // writes exists.
                WaitFor(() => File.Exists(calls));
                // Trim drops the newline that echo adds after the URL.
                Assert.Equal(ConstUrls.LANDERA_SITE + "?returnTo=user/own/addins", File.ReadAllText(calls).Trim());
            }
            finally
            {
                Environment.SetEnvironmentVariable("PATH", pathVariable);
            }
        }

        [Fact]
        public void ManifestNeedsItsFieldsAndMainFile()
        {
            // Each Manifest call overwrites the same package.xml, so every case below reads only
            // its own XML.
            var dev = new PackageDevService();
            void Manifest(string xml) => File.WriteAllText(Path.Combine(temp, "package.xml"), xml);

            Manifest("<Other/>");
            // A root element other than Package cannot be read as a manifest.
            Assert.Throws<InvalidOperationException>(() => dev.GetRegPackageFromXml(Path.Combine(temp, "package.xml")));
            Manifest("<Package><Type>addin</Type><Host>Excel</Host><Name>No id</Name></Package>");
            // A missing Id fails data-annotation validation with the required-field message.
            Assert.Equal("The Id field is required.", Assert.Throws<ValidationException>(() => dev.GetRegPackageFromXml(Path.Combine(temp, "package.xml"))).Message);
            Manifest("<Package><Id>p</Id><Type>addin</Type><Host>Excel</Host><Name>P</Name><MainFileName>missing.dll</MainFileName></Package>");
            // Every field is present, but the named main file does not exist in the manifest's
            // folder.
            Assert.Throws<FileNotFoundException>(() => dev.GetRegPackageFromXml(Path.Combine(temp, "package.xml")));
        }

        [Fact]
        public void MetadataNeedsTheAttributesAndAKnownHost()
        {
            // Visio is not a supported host: the product maps to Undefined and the constructor
            // throws with that host in its message.
            Assert.StartsWith("Unsupported Host: Undefined", Assert.ThrowsAny<Exception>(() => new PackageLocalMetadata(Addin("visio", "Visio", "Visio"))).Message);
            File.WriteAllText(Path.Combine(temp, "addin.txt"), "");
            // A .txt file is refused with NotSupportedException.
            Assert.Throws<NotSupportedException>(() => new PackageLocalMetadata(Path.Combine(temp, "addin.txt")));

            var meta = new PackageLocalMetadata(Addin("word", "Word Tools", "Word"));
            // Host comes from AssemblyProduct, Title from AssemblyTitle, Slug from the lower-cased
            // AssemblyTrademark and Description from AssemblyDescription.
            Assert.Equal((EnumHost.Word, "Word Tools", "word tools", "Built for the tests"), (meta.Host, meta.Title, meta.Slug, meta.Description));
        }

        [Fact]
        public void PackIsTheAddinsLibrariesAndXmlWithoutTheFrameworkOnes()
        {
            var dll = Addin("pack", "Packed", "Excel");
            var folder = Path.GetDirectoryName(dll);
            // Files placed beside the add-in: the XML named after the add-in's title is packed,
            // while the framework libraries and the text file are left out.
            foreach (var name in new[] { "Packed.xml", "Newtonsoft.Json.dll", "draterex.infra.dll", "readme.txt" })
                File.WriteAllText(Path.Combine(folder, name), "");
            var meta = new PackageLocalMetadata(dll);
            // The archive path is the add-in's folder plus the package Id with .zip, as asserted
            // below; packing is given only that path.
            var zip = PackagePackingService.GetPackageArchiveName(meta);

            PackagePackingService.PackPackageToZip(zip);

            Assert.Equal(Path.Combine(folder, meta.Id + ".zip"), zip);
            using (var archive = ZipFile.OpenRead(zip))
                Assert.Equal(new[] { "Packed.xml", Path.GetFileName(dll) }.OrderBy(n => n), archive.Entries.Select(e => e.Name).OrderBy(n => n));
        }
    }
}
