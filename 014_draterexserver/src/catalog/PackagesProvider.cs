/*
 * Builds the list of extension DLL paths for a user and host from the subkeys of a per-user
 * add-ins registry key. An entry is loaded only when its StatusLoad value is 0 and its file
 * exists. For the vendor role, PathDev is tried before Path. Bad entries are logged and skipped,
 * so the result can be empty. GetAssemblies sets the static _isVendorRole flag before
 * GetExtensionPath reads it, which makes this shared state across calls.
 */
using draterex.core.account.contracts;
using draterex.infra.constants;
using draterex.infra.exceptions;
using draterex.core.services.logging;
using draterex.infra.services.reg;
using draterex.utils.reg;
using draterex.utils.text;
using Microsoft.Win32;
using System;
using System.Collections.Generic;
using System.IO;

namespace draterex.server.catalog;

internal static class PackagesProvider
{
    /// <summary>
    /// Overwritten on every GetAssemblies call and read only by GetExtensionPath during that call.
    /// </summary>
    private static bool _isVendorRole = false;

    public static string[] GetAssemblies(string userEmail, UserRoleEnum userRole, EnumHost hostKey)
    {
        _isVendorRole = userRole == UserRoleEnum.Vendor;

        if (hostKey == EnumHost.Undefined)
            throw new Exception("unknown host");

        //open Software\_LanderaAppInfo_\ADD_INS for current user
        using (RegistryKey appKey = RegLandera.OpenKeyAddinsFromHive(userEmail, hostKey))
        {

            return GetExtensionsPaths(appKey);
        }

    }

    private static string[] GetExtensionsPaths(RegistryKey appKey)
    {
        List<string> toLoad = new List<string>();

        try
        {
            string[] names = appKey.GetSubKeyNames();
            // A key with no subkeys yields an empty array rather than null.
            if (names == null || names.Length == 0)
                return toLoad.ToArray();

            foreach (string name in names)
            {

                // Each subkey is opened writable because GetExtensionPath may write StatusLoad
                // back to it.
                using (RegistryKey extKey = appKey.OpenSubKey(name, true))
                {
                    string dllPath = GetExtensionPath(extKey);

                    if (dllPath.HasValue())
                        toLoad.Add(dllPath);
                }
            }
        }
        catch (Exception ex)
        {
            // An exception partway through the loop keeps the paths already gathered and drops the
            // rest.
            Log.Error(ex);
        }

        return toLoad.ToArray();
    }

    private static string GetExtensionPath(RegistryKey extKey)
    {

        try
        {
            var status = extKey.GetValueInt("StatusLoad", -1);

            // The default of -1 marks a missing value, which is treated as an error rather than as
            // "not loaded".
            if (status == -1)
                throw new AppException("Status is missing for extension: " + extKey.Name);

            // Every nonzero status is skipped, including the 4 written below.
            if (status != 0)     //only if 0-loaded, to continue
                return null;

            string dllPath = null;

            if (_isVendorRole)
            {
                //pathDev overwrites business path
                dllPath = extKey.GetValueString("PathDev");
            }

            dllPath = dllPath ?? extKey.GetValueString("Path");

            if (!dllPath.HasValue())
                throw new AppException("Path is missing for extension: " + extKey.Name);

            if (!File.Exists(dllPath))
            {
                // For example, an entry with status 0 whose file is missing is set to 4, so the
                // next call skips it at the status check without touching the disk.
                extKey.SetValueOrThrow("StatusLoad", 4);

                throw new AppException("Path is not found: " + dllPath);
            }

            return dllPath;

        }
        catch (Exception ex)
        {
            // Every failure for an entry ends here as null, so GetExtensionsPaths leaves that
            // entry out.
            Log.Error(ex);
            return null;
        }
    }
}
