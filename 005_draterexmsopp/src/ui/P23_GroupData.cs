/*
 * Ribbon group labelled Import under P_TabRibbon with index 23; its GetVisible lambda hides it
 * while lastViewType is the slide master view.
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
	[Parent(typeof(P_TabRibbon), 23)]
	public class P23_GroupData
		: UxControlGroup, IRunOnViewTypeChanged
	{
		#region overrides

		public P23_GroupData()
			: base()
		{
			Label = "Import";
			GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster;
		}

		#endregion overrides
	}
}
