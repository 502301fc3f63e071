/*
 * Registry application key path and a connection-status value name.
 */
namespace draterex.connect.constants
{
    public static class ConstReg
    {
        public static string KEY_APP => @"SOFTWARE\LandeRa2";
        public const string VALUE_CONNECT_STATUS = "ConnectStatus";
    }
}
