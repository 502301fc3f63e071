/*
 * At app start, asks the imported IAppVersionService whether updates exist and raises
 * IOnAppVersionChecked with Outdated, UpToDate or Error. Development builds skip the check and
 * raise nothing.
 */
using draterex.core.constants;
using draterex.core.services.logging;
using draterex.core.version.info;
using draterex.core.version.info.events;
using System;
using System.ComponentModel.Composition;
using System.Threading.Tasks;

namespace draterex.connect._event.handlers
{
    class OnAppStartVersionStatusLoad : IOnAppStartedHandler
    {
        [Import] private IAppVersionService appVersionService { get; set; }

        public async Task RunOnAppStart()
        {
            // In a development build no version status event is emitted at all.
            if (ConstEnv.IsDevApp)
                return;

            Log.Debug($"Loading version status...", nameof(RunOnAppStart));
            try
            {
                bool hasUpdates = await appVersionService.GetHasUpdatesAsync();
                if (hasUpdates)
                {
                    IOnAppVersionChecked.Emit(VersionStatusEnum.Outdated);
                    Log.Debug($"Loading version status is outdated.", nameof(RunOnAppStart));
                }
                else
                {
                    IOnAppVersionChecked.Emit(VersionStatusEnum.UpToDate);
                    Log.Debug($"Loading version status is up to date", nameof(RunOnAppStart));
                }

            }
            catch (Exception e)
            {
                // Any exception from the awaited check lands here, so listeners still receive a
                // status, Error, instead of none.
                Log.Error(e, false);
                IOnAppVersionChecked.Emit(VersionStatusEnum.Error);
            }
        }
    }
}
