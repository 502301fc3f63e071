/*
 * Holds the current user in memory for MEF consumers and refreshes it from the registry on demand.
 * After each refresh it notifies every IOnUserLoaded handler with the new value.
 */
using draterex.core.account.contracts;
using draterex.core.account.events;
using draterex.core.services.logging;
using System.ComponentModel.Composition;
using System.Diagnostics;

namespace draterex.core.account
{
    [Export(typeof(IUserService))]
    public class UserService : IUserService
    {
        UserInfo _user;

        public UserInfo User
        {
            get
            {
                return _user;
            }
            private set
            {
                _user = value;
            }
        }

        /// <summary>
        /// True only after a ReloadUser call that found a readable profile.
        /// </summary>
        public bool IsLoggedIn => User != null;

        public void ReloadUser()
        {
            User = UserServiceStatic.GetLoggedInUser();
            var res = OnUserLoaded.Emit(User);
            // res is the number of handlers that ran without throwing.
            Log.Debug($"OnUserLoaded handlers fired...{res}");
        }
    }
}
