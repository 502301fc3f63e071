/*
 * Fetches the published version info from the CDN channel that matches the environment and
 * compares it with the running assembly's version. Each value is computed once and cached in a
 * field for the instance's lifetime, so later calls make no network request.
 */
using System;
using System.Threading.Tasks;
using System.ComponentModel.Composition;
using draterex.infra;
using draterex.utils.dynamic;
using draterex.infra.constants;
using draterex.infra.services.api;

namespace draterex.pm.version.version
{
    [Export(typeof(IAppVersionService))]
    public class VersionInfoService : IAppVersionService
    {
        private Version _versionAssembly;
        private VersionInfo _versionRemote;
        private bool? _hasUpdates;

        public Version VersionAssembly
        {
            get
            {
                if (_versionAssembly == null)
                {
                    _versionAssembly = typeof(AppContainer).Assembly.GetAsmVersion();
                }
                return _versionAssembly;
            }
        }

        public async Task<VersionInfo> GetVersionRemoteAsync()
        {
            if (_versionRemote == null)
            {
                // A failed fetch throws before the assignment, leaving the cache empty so the next
                // call retries.
                _versionRemote = await GetVersionInfoAsync();
            }
            return _versionRemote;
        }

        public async Task<bool> GetHasUpdatesAsync()
        {
            if (!_hasUpdates.HasValue)
            {
                // Version compares component by component, so a remote 2.1.0 against a local 2.0.5
                // gives true.
                _hasUpdates = (await GetVersionRemoteAsync()).Version > this.VersionAssembly;
            }

            return _hasUpdates.GetValueOrDefault();
        }

        public async Task<VersionInfo> GetVersionInfoAsync()
        {
            var url = this.GetChannelUrlVersion();
            return await ApiClient.GetAsync<VersionInfo>(url, null);
        }

        private string GetChannelUrlVersion()
        {
            // Staging builds read the "pre" channel; all others read "pro".
            var channel = "pro";
            if (ConstEnv.IsStaging)
            {
                channel = "pre";
            }

            return ConstUrls.LANDERA_CDN + "/app/" + channel + "/version-info.json";
         }
    }
}
