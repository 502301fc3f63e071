/*
 * Defines the handler contract for a completed login and calls every implementation found in the
 * application container. LoginService fires it after both the token and the profile are stored.
 */
using draterex.core.account.contracts;
using draterex.core.services.logging;
using draterex.infra;
using System;
using System.ComponentModel.Composition;

namespace draterex.core.account.events
{
    [InheritedExport]
    public interface IOnAuthLoginHandler
    {

        /// <summary>
        /// Успешный логин состоялся
        /// </summary>
        void RunOnUserLogin();
    }

    public static class IOnUserLogin
    {
        public static void Emit()
        {
            var items = AppContainer.GetAll<IOnAuthLoginHandler>();
            if (items != null)
                foreach (var item in items)
                {
                    // A throwing handler is logged and skipped, so the others still run and the
                    // login is not undone.
                    try
                    {
                        item.RunOnUserLogin();
                    }
                    catch (Exception x)
                    {
                        Log.Error(x, false);
                    }
                }
        }
    }
}
