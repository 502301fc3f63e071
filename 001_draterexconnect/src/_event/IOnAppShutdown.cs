/*
 * Broadcasts the shutdown event. RunOnAppShutdown is called on each IOnAppShutdownHandler from the
 * container in list order, and a handler that throws is logged so the rest still run.
 */
using draterex.core;
using draterex.core.services.logging;
using System;
using System.Collections.Generic;

namespace draterex.connect._event
{
    static class IOnAppShutdown
    {
        internal static void Emit()
        {
            List<IOnAppShutdownHandler> services = AppContainer.GetAll<IOnAppShutdownHandler>();
            // A null list from the container means there is nothing to notify.
            if (services == null)
                return;

            foreach (var serviceItem in services)
            {
                try
                {
                    serviceItem.RunOnAppShutdown();
                }
                catch (Exception e)
                {
                    Log.Error(e, false);
                }
            }
        }
    }
}
