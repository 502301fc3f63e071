/*
 * Broadcasts a finished package sync to every IOnPackagesSyncedHandler the AppContainer returns,
 * and passes each one the same Package array. Each handler is started in turn and not waited for.
 * If a handler fails, whether it throws at once or its task faults later, the failure is logged
 * and the remaining handlers still run.
 */
using draterex.infra;
using draterex.infra.services.logging;
using draterex.pm.package.packages_list.contracts;
using System;
using System.Threading.Tasks;

namespace draterex.connect.@event
{
    internal static class IOnPackagesSynced
    {
        internal static void Emit(Package[] packages)
        {
            var handlers = AppContainer.GetAll<IOnPackagesSyncedHandler>();
            if (handlers != null)
            {
                foreach (var handler in handlers)
                {
                    try
                    {
                        // Not awaited: a handler that fails after its first await is logged when it ends.
                        handler.OnPackagesSyncedAsync(packages).ContinueWith(t => Log.Error(t.Exception), TaskContinuationOptions.OnlyOnFaulted);
                    }
                    catch (Exception e)
                    {
                        // Reached when a handler throws before it returns its task; the loop then
                        // goes on to the next handler.
                        Log.Error(e);
                    }
                }
            }
        }
    }
}
