/*
 * Adds or deletes the current user's Office add-in registry keys for Excel, Word and PowerPoint.
 * Each key points at the dp.server.vsto manifest, found in the debug build folder for dev runs and
 * otherwise beside this assembly. AddServer registers the hosts it is given and deletes the keys
 * of the others, and RemoveServer deletes all three.
 */
using draterex.core.constants;
using draterex.utils.dynamic;
using Microsoft.Win32;
using System;
using System.IO;
using System.Linq;

namespace draterex.core.version.register
{
    public static class ServerRegService
    {
        // fields
        private const string SERVER_ADDIN_NAME = "dp.server";

        /// <summary>
        /// Fixed host list that both methods walk, so hosts outside it are never touched.
        /// </summary>
        private static readonly EnumHost[] allHostTypes = new[]
        {
            EnumHost.Excel,
            EnumHost.Word,
            EnumHost.PowerPoint
        };

        // methods: public

        public static void AddServer( EnumHost[] usedHostTypes )
        {
            string serverVstoPath = GetLoaderPath();

            foreach ( EnumHost hostType in allHostTypes )
            {
                bool isHostUsed = usedHostTypes.Contains( hostType );
                string regKeyPath = $@"Software\Microsoft\Office\{hostType}\AddIns\{SERVER_ADDIN_NAME}";
                Uri path = new Uri( serverVstoPath );
                string serverVstoInReg = path.AbsoluteUri;
                if ( isHostUsed )
                {
                    using ( RegistryKey rk = Registry.CurrentUser.CreateSubKey( regKeyPath, true ) )
                    {
                        rk.SetValue( "Manifest", $@"{serverVstoInReg}|vstolocal" );
                        // A LoadBehavior of 3 tells Office to load the add-in at startup.
                        rk.SetValue( "LoadBehavior", 3 );
                        rk.SetValue( "FriendlyName", "LandeRa" );
                        rk.SetValue( "Description", "Microsoft Office Productivity Toolkit" );
                    }
                    continue;
                }
                // Passing false means a host with no key is skipped without an exception.
                Registry.CurrentUser.DeleteSubKey( regKeyPath, false );
            }
        }

        public static void RemoveServer()
        {
            foreach ( EnumHost type in allHostTypes )
            {
                string regKeyPath = $@"Software\Microsoft\Office\{type}\AddIns\{SERVER_ADDIN_NAME}";
                Registry.CurrentUser.DeleteSubKey( regKeyPath, false );
            }
        }

        // methods: private

        private static string GetLoaderPath()
        {
            string releaseDir = ConstEnv.IsDevApp ? ConstFolders.BUILD_DEBUG : typeof(ServerRegService).Assembly.GetAssemblyDir();

            return Path.Combine( releaseDir, "dp.server.vsto" );
        }
    }
}
