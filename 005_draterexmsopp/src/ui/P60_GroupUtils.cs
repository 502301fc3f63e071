/*
 * Ribbon group labelled Utils; it carries no Parent attribute.
 */
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	public class P60_GroupUtils
		: UxControlGroup
	{
		public P60_GroupUtils()
			: base()
		{
			Label = "Utils";
		}
	}
}
