/*
 * Ribbon group labelled Library under P_TabRibbon with index 20; its GetVisible lambda hides it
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
	[Parent(typeof(P_TabRibbon), 20)]
	public class P20_GroupLibs
		: UxControlGroup, IRunOnViewTypeChanged
	{
		#region constructors

		public P20_GroupLibs()
			: base()
		{
			Label = "Library";
			GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster;
		}

		#endregion constructors
	}
}
