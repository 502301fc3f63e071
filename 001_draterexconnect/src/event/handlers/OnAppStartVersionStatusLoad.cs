/*
 * At startup, asks the version service whether updates exist and broadcasts VersionIsStale,
 * VersionIsOk or Error through IOnAppVersionChecked. Handlers such as the tray's update command
 * relabel themselves from that status. Dev builds return at once, so this handler broadcasts no
 * status for them.
 */
using draterex.pm.version.version;
using draterex.pm.version.version.events;
using draterex.infra.services.logging;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;
using draterex.infra.constants;

namespace draterex.connect.@event.handlers
{
    internal class OnAppStartVersionStatusLoad : IOnAppStartedHandler
    {
        [Import] private IAppVersionService appVersionService { get; set; }

        public async Task RunOnAppStart()
        {
            // NOTE it is now common to test the app before release
            // even agains client procedures, so this check is set
            // not to run for DEV app in order to be able to test
            if ( ConstEnv.IsDevApp == true )
                return;

            Log.Debug($"Loading version status...");

            try
            {
                // The outcome is reduced to a single boolean: true means the running version
                // differs from the published one.
                bool hasUpdates = await appVersionService.GetHasUpdatesAsync();

                if ( hasUpdates == true )
                {
                    IOnAppVersionChecked.Emit(VersionStatusEnum.VersionIsStale);

                    Log.Debug($"Loading version status is outdated.");
                }
                else
                {
                    IOnAppVersionChecked.Emit(VersionStatusEnum.VersionIsOk);

                    Log.Debug($"Loading version status is up to date");
                }
            }
            catch ( Exception e )
            {
                // Any exception from the check is logged and reported as Error, so listeners get
                // exactly one status per non-dev run.
                Log.Error(e);

                IOnAppVersionChecked.Emit(VersionStatusEnum.Error);
            }
        }
    }
}
