using System;
using System.CodeDom.Compiler;
using System.Diagnostics;
using System.IO;
using System.Linq;
using draterex.core.account;
using draterex.core.account.contracts;
using draterex.infra.constants;
using draterex.utils.serialization;
using Microsoft.CSharp;
using Microsoft.Win32;

namespace draterex.tests.server
{
    /// <summary>
    /// The registry as Connect leaves it for the Office add-in: the signed-in user's token and
    /// encrypted profile (written by 012, as Connect's sign-in does), ConnectStatus and the user's
    /// registered packages. Dispose puts back the values it found and removes the user's key.
    /// </summary>
    sealed class ConnectState : IDisposable
    {
        public const string Email = "office.test@example.com";
        static readonly string[] Names = { "Auth1", "Auth3", "ConnectStatus" };
        readonly object[] saved;

        public ConnectState(bool signedIn = true, string ribbonName = null, int connectStatus = 0)
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                saved = Names.Select(n => key.GetValue(n)).ToArray();
                key.SetValue("ConnectStatus", connectStatus);
            }
            RegAuthTokenService.Token = "office-test-token-0123456789";
            RegUserProfileService.SetUserProfile(signedIn ? new UserInfo { Email = Email, RibbonName = ribbonName }.SerializeToJson() : "");
        }

        public void AddPackage(string host, string id, string path, int? statusLoad = 0, string pathDev = null)
        {
            using (var key = Registry.CurrentUser.CreateSubKey($@"{ConstReg.KEY_APP}\{Email}\addins\{host}\{id}"))
            {
                key.SetValue("Path", path);
                if (statusLoad != null) key.SetValue("StatusLoad", statusLoad);
                if (pathDev != null) key.SetValue("PathDev", pathDev);
            }
        }

        public void Dispose()
        {
            using (var key = Registry.CurrentUser.CreateSubKey(ConstReg.KEY_APP))
            {
                for (int i = 0; i < Names.Length; i++)
                    if (saved[i] == null) key.DeleteValue(Names[i], false); else key.SetValue(Names[i], saved[i]);
                key.DeleteSubKeyTree(Email, false);
            }
        }

        /// <summary>The common output folder: the add-in, 004-007 and the host program that plays Office.</summary>
        public static readonly string Bin = Path.GetFullPath(Path.Combine(Path.GetDirectoryName(typeof(ConnectState).Assembly.Location), "..", "..", "bin", "Debug"));

        /// <summary>Runs the host program for a host and callbacks; gives what it prints.</summary>
        public static string Office(params string[] args)
        {
            // Mono writes registry values out a few seconds after a change: write them out before Office starts.
            using (var key = Registry.CurrentUser.OpenSubKey(ConstReg.KEY_APP, true)) key.Flush();
            var office = Process.Start(new ProcessStartInfo("mono", "officehost.exe " + string.Join(" ", args.Select(a => "\"" + a + "\"")))
            { WorkingDirectory = Bin, UseShellExecute = false, RedirectStandardOutput = true });
            var output = office.StandardOutput.ReadToEndAsync();
            if (!office.WaitForExit(120000)) office.Kill();
            return output.Result;
        }

        /// <summary>What the host program printed for a callback it was asked for (its last call).</summary>
        public static string Result(string output, string call)
        {
            var line = output.Split('\n').Last(l => l.StartsWith(call + " ->"));
            return line.Substring(line.IndexOf("): ") + 3).Trim();
        }

        public static string AddinLog(string output) => File.ReadAllText(output.Split('\n').Single(l => l.StartsWith("add-in log: ")).Substring(12).Trim());

        /// <summary>A small package made for the tests: its own tab with a button, a toggle and a gallery.</summary>
        public static readonly Lazy<string> Package = new Lazy<string>(() =>
        {
            var options = new CompilerParameters(new[] { "draterex.mso.dll", "office.dll", "Microsoft.Office.Interop.PowerPoint.dll" }.Select(f => Path.Combine(Bin, f))
                .Concat(new[] { "System.ComponentModel.Composition.dll", "System.Xml.Linq.dll", "System.Drawing.dll" }).ToArray(),
                Path.Combine(Path.GetTempPath(), "draterex.tests.package.dll"));
            var result = new CSharpCodeProvider().CompileAssemblyFromSource(options, @"
using draterex.mso.ui; using draterex.mso.ui.ribbon; using draterex.mso.ui.shell;
[Parent(typeof(A121_RnTabs), 90)] public class TestTab : UxControlTab { public TestTab() { Label = ""Test package""; } }
[Parent(typeof(TestTab), 1)] public class TestGroup : UxControlGroup { public TestGroup() { Label = ""Tools""; } }
[Parent(typeof(TestGroup), 1)] public class TestButton : UxControlButton { int clicks; public TestButton() { GetLabel = () => ""Clicked "" + clicks; OnAction = () => clicks++; } }
[Parent(typeof(TestGroup), 2)] public class TestToggle : UxControlButtonToggle { bool on; public TestToggle() { Label = ""Grid""; GetPressed = () => on; ToggleOnAction = p => on = p; } }
[Parent(typeof(TestGroup), 3)] public class TestGallery : UxControlGallery { string picked = ""none"";
  public TestGallery() { Label = ""Layouts""; Supertip = ""Pick a layout""; ShowItemLabel = false; GetItemCount = () => 3; GetItemScreentip = i => ""layout "" + i + "", picked "" + picked; CollectionOnAction = (id, i) => picked = id; } }");
            if (result.Errors.HasErrors) throw new Exception(string.Join("\n", result.Errors.Cast<CompilerError>()));
            return result.PathToAssembly;
        });
    }
}
