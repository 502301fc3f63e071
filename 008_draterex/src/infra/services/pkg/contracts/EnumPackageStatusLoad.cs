/*
 * Load states with fixed numbers, so the default value is On, not Undefined.
 */
namespace draterex.infra.services.pkg.contracts
{
	public enum EnumPackageStatusLoad
	{
		Undefined   = -1,
		On          = 0,
		Off         = 1,
		Error       = 3,
		NotFound    = 4		
	}
}
