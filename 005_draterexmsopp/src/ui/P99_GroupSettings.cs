using System.ComponentModel.Composition;
using draterex.mso.ui.btns;
using draterex.mso.ui.ribbon;

namespace draterex.mso.pp.ui
{
	public class P99_GroupSettings
		: UxControlGroup
	{
		public P99_GroupSettings()
		{
			// A settings group with no visibility rule, so it shows in every view.
			Label = "Settings";
		}
	}
}
