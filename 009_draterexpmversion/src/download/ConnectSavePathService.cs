/*
 * Builds the local save path for a download: the URL's last segment placed under the install root.
 */
using System.IO;
using System.ComponentModel.Composition;
using draterex.infra.constants;

namespace draterex.pm.version.download
{
    [Export(typeof(IConnectSavePathService))]
    class ConnectSavePathService : IConnectSavePathService
    {
        public string GetFileSavePath(string versionLatestUrl)
        {

            // For "x/app/setup.msi" this yields "setup.msi".
            var fileName = Path.GetFileName(versionLatestUrl);
            return Path.Combine(
                ConstFolders.INSTALL_ROOT,
                fileName);
        }

    }

}
