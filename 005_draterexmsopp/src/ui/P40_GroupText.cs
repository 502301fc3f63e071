/*
 * Ribbon group labelled Text under P_TabRibbon with index 40, hidden in slide master view.
 */
using Microsoft.Office.Interop.PowerPoint;

using draterex.mso.pp.events;
using draterex.mso.ui;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P_TabRibbon), 40)]
	public class P40_GroupText
		: UxControlGroup, IRunOnViewTypeChanged
	{
		public P40_GroupText()
		{
			Label = "Text";
			GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster;
		}
	}
}
