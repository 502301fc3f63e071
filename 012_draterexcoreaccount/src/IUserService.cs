/*
 * Read-only view of the current user. User is null until a reload finds a readable profile, and
 * IsLoggedIn reflects that.
 */
using draterex.core.account.contracts;

namespace draterex.core.account
{
    /// <summary>
    /// Represents info about current user. 
    /// </summary>
    public interface IUserService
    {
        UserInfo User { get; }

        bool IsLoggedIn { get; }

        /// <summary>
        /// Relodes user from the reg.
        /// </summary>
        void ReloadUser();
    }
}
