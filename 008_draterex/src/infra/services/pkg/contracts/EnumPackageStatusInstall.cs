/*
 * Four install outcomes; None comes first, so it is the default value.
 */
namespace draterex.infra.services.pkg.contracts
{
	public enum EnumPackageStatusInstall
	{
		None,
		Installed,
		Error,
		NotFound
	}
}
