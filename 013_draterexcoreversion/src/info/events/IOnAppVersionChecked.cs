/*
 * Sends the result of a version check to every handler the container supplies. InheritedExport
 * makes each class that implements the handler interface exportable without its own attribute.
 */
using draterex.core.services.logging;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace draterex.core.version.info.events
{
    [InheritedExport]
    public interface IOnAppVersionCheckedHandler
    {
        void RunOnVersionChecked( VersionStatusEnum versionStatus );
    }

    public static class IOnAppVersionChecked
    {
        public static void Emit( VersionStatusEnum appVersionStatus )
        {
            List<IOnAppVersionCheckedHandler> allHandlers = AppContainer.GetAll<IOnAppVersionCheckedHandler>();
            foreach ( IOnAppVersionCheckedHandler handler in allHandlers )
            {
                try
                {
                    // A handler that throws is logged and skipped, and the rest still run.
                    handler.RunOnVersionChecked( appVersionStatus );
                }
                catch ( Exception ex )
                {
                    Log.Error( ex );
                }
            }
        }
    }
}
