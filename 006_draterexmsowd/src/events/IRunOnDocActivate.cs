using Microsoft.Office.Interop.Word;
using System.ComponentModel.Composition;

namespace draterex.mso.wd.events
{
	/// <summary>
	/// Called by WdEvent_DocActivate when a window of another document is activated.
	/// </summary>
	[InheritedExport(typeof(IRunOnDocActivate))]
	public interface IRunOnDocActivate
	{
		void RunOnDocActivate(Document Doc, Window Wn);
	}
}
