/*
 * Ribbon group labelled Colors under P_TabRibbon with index 50, without a visibility rule.
 */
using Microsoft.Office.Core;

using draterex.mso.host;
using draterex.mso.ui;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P_TabRibbon), 50)]
	public class P50_GroupColors
		: UxControlGroup
	{
		public P50_GroupColors()
		{
			Label = "Colors";
		}
	}
}
