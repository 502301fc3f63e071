/*
 * Ribbon group labelled References under P_TabRibbon with index 40, hidden while lastViewType is
 * the slide master view.
 */
using System.ComponentModel.Composition;

using Microsoft.Office.Interop.PowerPoint;

using draterex.mso.pp.events;
using draterex.mso.pp.ui;
using draterex.mso.ui;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P_TabRibbon), 40)]
	public class P40_GroupRefs
		: UxControlGroup, IRunOnViewTypeChanged
	{
		public P40_GroupRefs()
		{
			Label = "References";
			GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster;
		}
	}
}
