/*
 * Ribbon group labelled Master under P_TabRibbon with index 1; it starts hidden.
 */
using System.ComponentModel.Composition;

using draterex.mso.host;
using draterex.mso.pp.events;
using draterex.mso.ui;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	[Parent(typeof(P_TabRibbon), 1)]
	public class P01_GroupMaster
		: UxControlGroup, IRunOnViewTypeChanged
	{
		#region overrides

		public P01_GroupMaster()
			: base()
		{
			Label = "Master";
			Visible = false;
		}

		#endregion overrides
	}
}
