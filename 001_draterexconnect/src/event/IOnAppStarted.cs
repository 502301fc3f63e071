/*
 * Calls RunOnAppStart on every IOnAppStartedHandler the container returns, in the order the
 * container gives them.
 */
using draterex.infra;
using draterex.infra.services.logging;
using System;
using System.Threading.Tasks;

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
                        // reaches its first incomplete await; a handler that fails later is logged
                        // when it ends.
                        handler.RunOnAppStart().ContinueWith(t => Log.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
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
