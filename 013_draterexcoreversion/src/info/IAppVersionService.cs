/*
 * Declares the version status values and the contract for reading current and latest versions, the
 * installer URL and whether an update exists.
 */
using System;
using System.Threading.Tasks;

namespace draterex.core.version.info
{
    public enum VersionStatusEnum
    {
        None,
        VersionIsOk,
        VersionIsStale,
        Error
    }

    public interface IAppVersionService
    {
        Version VersionCurrent { get; }

        Task<bool> GetHasUpdatesAsync();
        Task<Version> GetVersionLatestAsync();
        Task<string> GetVersionLatestUrlAsync();
    }
}
