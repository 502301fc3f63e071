/*
 * Forwards each loaded user, or null, to the imported AppIcon so the tray icon follows the sign-in
 * state.
 */
using draterex.connect.ui.app;
using System.ComponentModel.Composition;
using draterex.core.account.contracts;

namespace draterex.connect.@event.handlers
{
    internal class OnUserLoadedTrayIconSet : draterex.core.account.events.IOnUserLoaded
    {
        /// <summary>
        /// MEF composition supplies this; it stays null until the part is composed.
        /// </summary>
        [Import]
        public AppIcon AppIcon { get; set; }

        public void OnUserLoaded(UserInfo user)
        {
            AppIcon.OnUserLoaded(user);
        }

    }
}
