/*
 * Holds three string constants whose values name a last sync date, user and error count.
 */
namespace draterex.pm.package.packages_sync.contracts
{
	public static class VersionConstants
	{
		public const string VALUE_CONNECT_SYNC_LAST_DATE	= "ConnectSyncLastDate";
		public const string VALUE_CONNECT_SYNC_LAST_USER	= "ConnectSyncLastUser";
		public const string VALUE_CONNECT_SYNC_ERROR_COUNT	= "ConnectSyncErrorCount";
	}
}
