/*
 * Package kinds; undefined is -1, so addin gets 0 and is the default.
 */
namespace draterex.pm.package.contracts
{
	public enum EnumPackageType
	{
		undefined = -1,
		addin,
		pack_template,
		pack_covers,
		pack_icons
	}
}
