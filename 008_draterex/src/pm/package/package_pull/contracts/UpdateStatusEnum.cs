/*
 * Update states; Idle comes first, so it is the default value.
 */
namespace draterex.pm.package.package_pull.contracts
{
	public enum UpdateStatusEnum
	{
		Idle,
		Downloading,
		Extracting,
		Installing,
		Cancelled,
		Error,
		Completed
	}
}
