/*
 * Calls RunOnAppShutdown on every IOnAppShutdownHandler the container returns, in the order the
 * container gives them.
 */
using draterex.infra;
using draterex.infra.services.logging;
using System;

namespace draterex.connect.@event
{
    internal static class IOnAppShutdown
    {
        internal static void Emit()
        {
            var handlers = AppContainer.GetAll<IOnAppShutdownHandler>();
            if ( handlers != null )
            {
                foreach ( var handler in handlers )
                {
                    // Each handler runs in its own try, so one failure is logged and the remaining
                    // handlers still run.
                    try
                    {
                        handler.RunOnAppShutdown();
                    }
                    catch ( Exception e )
                    {
                        Log.Error(e);
                    }
                }
            }
        }
    }
}
