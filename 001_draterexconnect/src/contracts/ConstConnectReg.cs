/*
 * Holds the key name under which the connector's running status is stored.
 */
namespace draterex.connect.contracts
{
    public static class ConstConnectReg
    {
        public const string VALUE_CONNECT_STATUS = "ConnectStatus";
    }
}
