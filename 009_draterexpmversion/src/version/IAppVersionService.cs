/*
 * Contract for reading the running and published versions and whether an update exists, plus a
 * status enum for the check's outcome.
 */
using System;
using System.Threading.Tasks;

namespace draterex.pm.version.version
{

    public interface IAppVersionService
    {
        Version VersionAssembly { get; }

        Task<VersionInfo> GetVersionRemoteAsync();

        Task<bool> GetHasUpdatesAsync();
    }
 
    public enum VersionStatusEnum
    {
        None,
        VersionIsOk,
        VersionIsStale,
        Error
    }

}
