/*
 * Declares an empty internal class with no members or behavior.
 */
namespace draterex.mso.pp.ui.backstage
{
	class BackstagePage
	{
	}
}
