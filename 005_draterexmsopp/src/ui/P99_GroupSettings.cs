/*
 * Ribbon group labelled Settings, attached under P_TabRibbon with index 99.
 */
using System.ComponentModel.Composition;
using draterex.mso.ui.ribbon;
using draterex.mso.ui;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P_TabRibbon), 99)]
	public class P99_GroupSettings
		: UxControlGroup
	{
		public P99_GroupSettings()
		{
			Label = "Settings";
		}
	}
}
