using Microsoft.Office.Interop.Word;
using System.ComponentModel.Composition;

namespace draterex.mso.wd.events
{
	/// <summary>
	/// Called by WdEvent_SelectionChange on every selection change in a Word window.
	/// </summary>
	[InheritedExport(typeof(IRunOnSelectionChange))]
	public interface IRunOnSelectionChange
	{
		void RunOnSelectionChange(Selection sel);
	}
}
