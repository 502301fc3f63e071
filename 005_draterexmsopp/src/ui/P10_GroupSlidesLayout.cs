/*
 * Ribbon group under P_TabRibbon with index 10 that is hidden while lastViewType is the slide
 * master view.
 */
using System.ComponentModel.Composition;

using Microsoft.Office.Interop.PowerPoint;

using draterex.mso.pp.events;
using draterex.mso.ui;
using draterex.mso.ui.constants;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P_TabRibbon), 10)]
	public class P10_GroupSlidesLayout
		: UxControlGroup, IRunOnViewTypeChanged
	{
		#region constructors

		public P10_GroupSlidesLayout()
			: base()
		{
			Label = "New && Master";
			// This later assignment overwrites the one above, so only this label shows.
			Label = "Slides && Layout";

			GetVisible = () => lastViewType != PpViewType.ppViewSlideMaster;
		}

		#endregion constructors
	}
}
