/*
 * Names three processes, and each member's Description holds the upper-case process name that
 * EnumExtensions.GetDescription returns; for example powerpnt gives POWERPNT.
 */
using System.ComponentModel;

namespace draterex.utils.procs
{
	public interface IInterruptable {
		void Stop ();
	}
	
	public enum EnumProcessNames
	{
		[Description("WINWORD")]
		winword,
		[Description("POWERPNT")]
		powerpnt,
		[Description("EXCEL")]
		excel
	}
}
