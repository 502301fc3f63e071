/*
 * Contract for turning a version download URL into a local save path.
 */
namespace draterex.pm.version.download
{
    internal interface IConnectSavePathService
    {
        string GetFileSavePath(string versionLatestUrl);
    }
}
