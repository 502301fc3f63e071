/*
 * Holds one settable PID string; the constructor sets nothing.
 */
using Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.services
{
	class TemplateContextProvider
	{
		public string PID { get; set; }

		public TemplateContextProvider()
		{
		}
	}
}
