using draterex.infra;
using draterex.infra.services.logging;
using draterex.pm.package.packages_list.contracts;
using System;

namespace draterex.connect.@event
{
    internal static class IOnPackagesSynced
    {
        internal static void Emit(Package[] packages)
        {
            var handlers = AppContainer.GetAll<IOnPackagesSyncedHandler>();
            if (handlers != null)
            {
                foreach (var h in handlers)
                {
                    try
                    {
                        h.OnPackagesSyncedAsync(packages);
                    }
                    catch (Exception e)
                    {
                        Log.Error(e);
                    }
                }
            }
        }
    }
}
