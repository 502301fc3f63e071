/*
 * The user profile as returned by the service and cached in the registry as encrypted JSON, plus
 * the registry value names for the token and the profile.
 */
namespace draterex.core.account.contracts
{
    /// <summary>
    /// Numeric values are 0, 1 and 2 in declaration order; the later roles follow Managed.
    /// </summary>
    public enum UserRoleEnum { User = 0, Vendor, Managed, ProUser, ProTestUser, Member, BusinessOwner }

    /// <summary>
    /// Structure from the server: User account (login/logout actions)
    /// </summary>
    public class UserInfo
    {
        public string Email { get; set; }
        public string Name { get; set; }
        public UserRoleEnum Role { get; set; }
        public string RibbonName { get; set; }
        public string Organization { get; set; }
    }

    public static class UserConsts
    {
        /// <summary>
        /// Значение в регистре Auth1
        /// </summary>
        public const string VALUE_AUTH_TOKEN = "Auth1";

        /// <summary>
        /// Значение в регистре Auth3
        /// </summary>
        public const string VALUE_AUTH_USER_PROFILE = "Auth3";

    }
}
