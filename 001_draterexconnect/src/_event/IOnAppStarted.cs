/*
 * Broadcasts the app-started event to each IOnAppStartedHandler from the container, logging any
 * handler that throws and moving on to the next.
 */
using draterex.core;
using draterex.core.services.logging;
using System;
using System.Collections.Generic;

namespace draterex.connect._event
{
    static class IOnAppStarted
    {
        internal static void Emit()
        {
            List<IOnAppStartedHandler> services = AppContainer.GetAll<IOnAppStartedHandler>();
            if (services == null)
                return;

            foreach (var serviceItem in services)
            {
                try
                {
                    // The returned Task is not awaited, so only exceptions raised before a
                    // handler's first await reach this catch.
                    serviceItem.RunOnAppStart();
                }
                catch (Exception e)
                {
                    Log.Error(e, false);
                }
            }
        }
    }
}
