/*
 * Counts from one sync run; when the run fails, only Error is set and every count stays zero.
 */
namespace draterex.pm.package.packages_sync.contracts
{
	public class PackagesSyncResult
	{
		public int PackagesCount { get; set; }

		public int Removed { get; set; }
		public int Added { get; set; }
		public int Updated { get; set; }
		public string Error { get; set; }
	}
}
