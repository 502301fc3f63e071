/*
 * Passes every user-loaded event, null user included, straight to the Action<UserInfo> that the
 * container imports as HandleIconChange.
 */
using draterex.connect.ui.models;
using draterex.core.account.contracts;
using draterex.core.account.events;
using System;
using System.ComponentModel.Composition;

namespace draterex.connect._event.handlers
{
    class OnUserLoadedTrayIconSet : IOnUserLoaded
    {
        [Import] public Action<UserInfo> HandleIconChange { get; set; }

        public void OnUserLoaded(UserInfo user)
        {
            HandleIconChange(user);
        }
    }
}
