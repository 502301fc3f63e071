/*
 * Maps an installer download URL to a local path by placing the URL's last segment in the install
 * root folder.
 */
using draterex.core.constants;
using System.ComponentModel.Composition;
using System.IO;

namespace draterex.core.version.download
{
    interface IConnectSavePathService
    {
        string GetFileSavePath( string versionLatestUrl );
    }

    [Export( typeof( IConnectSavePathService ) )]
    class ConnectSavePathService : IConnectSavePathService
    {
        public string GetFileSavePath( string versionLatestUrl )
        {
            // For example, ".../app/pro/setup.msi" gives "setup.msi".
            string fileName = Path.GetFileName( versionLatestUrl );
            return Path.Combine( ConstFolders.INSTALL_ROOT, fileName );
        }
    }
}
