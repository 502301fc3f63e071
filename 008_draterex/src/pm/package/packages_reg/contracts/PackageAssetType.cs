/*
 * Asset kinds with lowercase names, so ToString yields "template", "covers" or "icons".
 */
namespace draterex.pm.package.packages_reg.contracts
{
	public enum PackageAssetType
	{
		template,
		covers,
		icons
	}
}
