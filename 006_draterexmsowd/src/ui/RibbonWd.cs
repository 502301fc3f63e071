/*
 * Defines a Word ribbon tab placed under A121_RnTabs. Its label is the host's ribbon name,
 * uppercased when HostBase.HasUppercaseRibbonTabs is set, and the tab is always visible. Startup
 * and each document activation call Invalidate on the tab.
 */
using draterex.mso.host;
using draterex.mso.ui;
using draterex.mso.ui.ribbon;
using draterex.mso.ui.shell;
using draterex.mso.wd.events;
using draterex.mso.wd.extensions;
using Microsoft.Office.Core;

namespace draterex.mso.wd.ui
{
	// Declared inside the namespace: at file level the name mso binds to the namespace draterex.mso.
	using mso = Microsoft.Office.Interop.Word;

	[Parent(typeof(A121_RnTabs), 3)]
	public class RibbonWd : UxControlTab, IRunOnStartedWd, IRunOnDocActivate
	{
		public RibbonWd()
		{
			GetVisible = HandleGetVisible;
			GetLabel = HandleGetLabel;
		}

		// ------------------ STUBS

		string HandleGetLabel()
		{
			var label = MsoHost.RibbonName;
			return HostBase.HasUppercaseRibbonTabs ? label.ToUpper() : label;
		}

		bool HandleGetVisible()
		{
			return true;
		}

		// ------------------ EVENTS

		public void RunOnStartedWd(mso.Application app)
		{
			Invalidate();
		}
		public void RunOnDocActivate(mso.Document Doc, mso.Window Wn)
		{
			Invalidate();
		}
	}
}
