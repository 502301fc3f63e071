/*
 * Registers or removes the server add-in under the current user's Office add-in keys for Excel,
 * Word and PowerPoint. AddServer writes the key for each host the caller lists and deletes it for
 * every other host, so repeated calls converge on the passed set. RemoveServer deletes the key for
 * all three hosts.
 */
using System;
using System.Linq;
using Microsoft.Win32;
using draterex.infra.constants;
using draterex.utils.dynamic;
using System.IO;

namespace draterex.pm.version.register
{
    public static class ServerRegService
    {
        private const string SERVER_ADDIN_NAME = "draterex.server";

        public static void AddServer(EnumHost[] usedHostTypes)
        {
            string vstoPath = GetLoaderPath();
            foreach (var hostType in allHostTypes)
            {
                // Determine if current host type is in the list of used host types
                var isUserHost = usedHostTypes.Contains(hostType);

                // The enum name fills the key, e.g.
                // Software\Microsoft\Office\Word\AddIns\draterex.server.
                var subKey = string.Format(
                    @"Software\Microsoft\Office\{0}\AddIns\{1}",
                    hostType,
                    SERVER_ADDIN_NAME);

                var uri = new Uri(vstoPath);
                var fileUri = uri.AbsoluteUri;

                if (isUserHost)
                {
                    using (var key = Registry.CurrentUser.CreateSubKey(subKey, true))
                    {
                        // The |vstolocal suffix makes the VSTO runtime load the add-in from this
                        // location instead of a ClickOnce cache.
                        key.SetValue("Manifest", fileUri + "|vstolocal");
                        // LoadBehavior 3 loads the add-in when the host starts.
                        key.SetValue("LoadBehavior", 3);
                        key.SetValue("FriendlyName", "LandeRa");
                        key.SetValue("Description", "Microsoft Office Productivity Toolkit");
                    }
                }
                else
                {
                    // Remove
                    Registry.CurrentUser.DeleteSubKey(subKey, false);
                }
            }
        }

        public static void RemoveServer()
        {
            foreach (var hostType in allHostTypes)
            {
                var subKey = string.Format(
                    @"Software\Microsoft\Office\{0}\AddIns\{1}",
                    hostType,
                    SERVER_ADDIN_NAME);

                // Passing false means a missing key is ignored rather than throwing.
                Registry.CurrentUser.DeleteSubKey(subKey, false);
            }
        }

        private static string GetLoaderPath()
        {
            // Dev builds point at the debug build folder; otherwise the manifest is expected
            // beside this assembly.
            var assetFolderPath = ConstEnv.IsDevApp
                    ? ConstFolders.BUILD_DEBUG
                    : typeof(ServerRegService).Assembly.GetAssemblyDir();
            return Path.Combine(
                        assetFolderPath,
                        "draterex.server.vsto");
        }

        private static readonly EnumHost[] allHostTypes = new[]
        {
            EnumHost.Excel,
            EnumHost.Word,
            EnumHost.PowerPoint
        };
    }
}
