/*
 * Calls RunOnAppStart on every IOnAppStartedHandler the container returns, in the order the
 * container gives them.
 */
using draterex.infra;
using draterex.infra.services.logging;
using System;

namespace draterex.connect.@event
{
    internal static class IOnAppStarted
    {
        internal static void Emit()
        {
            var handlers = AppContainer.GetAll<IOnAppStartedHandler>();
            if ( handlers != null )
            {
                foreach ( var handler in handlers )
                {
                    try
                    {
                        // The returned Task is not awaited, so the loop moves on once a handler
                        // reaches its first incomplete await.
                        handler.RunOnAppStart();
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
