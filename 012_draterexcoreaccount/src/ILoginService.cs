using draterex.core.account.contracts;
using System.Threading.Tasks;

namespace draterex.core.account
{
    /// <summary>
    /// Contract for signing in and out. LoginAsync throws on any failure after clearing stored auth
    /// data, and Logout clears that data and reloads the user.
    /// </summary>
    public interface ILoginService
    {
        /// <summary>
        /// Logins to server.
        /// </summary>
        /// <param name="email">Email</param>
        /// <param name="password">Password</param>
        /// <returns>Returns task</returns>
        Task LoginAsync(string email, string password);

        /// <summary>
        /// Logout of Server
        /// </summary>
        void Logout();
    }
}
