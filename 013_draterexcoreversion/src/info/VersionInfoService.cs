/*
 * Reads the latest version and installer URL from a version-info.json file on the release channel
 * and compares that version with the running assembly's version. Each value is fetched once and
 * cached in a field, so later calls reuse the first response. The preview flag picks the channel
 * folder.
 */
using draterex.core.constants;
using draterex.core.services.api;
using draterex.utils.dynamic;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.core.version.info
{
    public class VersionInfoResponce
    {
        public Version Version { get; set; }
        public string UrlInstall { get; set; }
    }

    [Export( typeof( IAppVersionService ) )]
    public class VersionInfoService : IAppVersionService
    {
        // fields

        Version _versionCurrent;
        /// <summary>
        /// A null field means the channel has not been read yet.
        /// </summary>
        Version _versionLatest;
        string _versionLatestUrl = null;
        bool? _hasUpdates = null;

        // properties
        public Version VersionCurrent
        {
            get
            {
                if ( _versionCurrent == null )
                {
                    _versionCurrent = typeof(VersionInfoService).Assembly.GetAsmVersion();
                }
                return _versionCurrent;
            }
        }

        public async Task<Version> GetVersionLatestAsync()
        {
            if ( _versionLatest == null )
            {
                await GetVersionInfoAsync();
            }
            return _versionLatest;
        }

        public async Task<string> GetVersionLatestUrlAsync()
        {
            if ( _versionLatestUrl == null )
            {
                // If the response has no UrlInstall, the field stays null and every later call
                // fetches the file again.
                await GetVersionInfoAsync();
            }
            return _versionLatestUrl;
        }

        public async Task<bool> GetHasUpdatesAsync()
        {
            if ( !_hasUpdates.HasValue )
            {
                Version versionLatest = await GetVersionLatestAsync();
                // The result is cached, e.g. 1.3.0 latest against 1.2.0 current gives true, and
                // equal versions give false.
                _hasUpdates = versionLatest > VersionCurrent;
            }
            return _hasUpdates.GetValueOrDefault();
        }

        private async Task GetVersionInfoAsync()
        {
            string url = GetChannelUrlVersion();
            // One request fills both the latest version and its URL.
            VersionInfoResponce info = await ApiClient.GetAsync<VersionInfoResponce>( url );
            _versionLatest = info.Version;
            _versionLatestUrl = info.UrlInstall;
        }

        private string GetChannelUrlVersion()
        {
            // The release channel is "pro", and preview builds switch to "pre".
            string pathSegment = "pro";
            if ( ConstEnv.IsPreview )
            {
                pathSegment = "pre";
            }

            return $@"{ConstUrls.LANDERA_CDN}/app/{pathSegment}/version-info.json";
        }
    }
}
