/*
 * Defines the handler contract for user loads and sends a loaded user to every implementation
 * found in the application container.
 */
using draterex.core.account.contracts;
using draterex.core.services.logging;
using draterex.infra;
using System;
using System.ComponentModel.Composition;

namespace draterex.core.account.events
{
    /// <summary>
    /// InheritedExport makes every implementing class an export under this contract without needing
    /// its own attribute.
    /// </summary>
    [InheritedExport]
    public interface IOnUserLoaded
    {

        /// <summary>
        /// ВОзвращает НОВОГО! ПОЛЬЗОВАТЕЛЯ В МОМЕНТ ВЫЗОВА!
        /// </summary>
        /// <param name="user"></param>
        void OnUserLoaded(UserInfo user);
    }

    public static class OnUserLoaded
    {
        internal static int Emit(UserInfo user)
        {
            var handlers = AppContainer.GetAll<IOnUserLoaded>();
            int count = 0;
            if (handlers != null)
                foreach (var handler in handlers)
                {
                    // Each handler is isolated: if one throws, the error is logged and the rest
                    // still run. The return value counts only the handlers that completed, so 3
                    // handlers with one throwing gives 2.
                    try
                    {
                        handler.OnUserLoaded(user);
                        count++;
                    }
                    catch (Exception x)
                    {
                        Log.Error(x, false);
                    }
                }
            return count;
        }
    }
}
