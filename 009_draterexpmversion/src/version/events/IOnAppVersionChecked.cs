using System;
using System.ComponentModel.Composition;
using draterex.infra;
using draterex.infra.services.logging;

namespace draterex.pm.version.version.events
{
    [InheritedExport]
    public interface IOnAppVersionCheckedHandler
    {
        void RunOnVersionChecked(VersionStatusEnum versionStatus);
    }

    /// <summary>
    ///  How to invoke the event emitter.
    ///  First find all services which implement this event, then calls RunOnVersionChecked on each
    /// </summary>
    public static class IOnAppVersionChecked
    {
        public static void Emit(VersionStatusEnum appVersionStatus)
        {
            var handlers = AppContainer.GetAll<IOnAppVersionCheckedHandler>();
            foreach (var handler in handlers)
            {
                try
                {
                    handler.RunOnVersionChecked(appVersionStatus);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }
    }
}
