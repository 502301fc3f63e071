using draterex.infra.exceptions;
using Microsoft.Office.Interop.Word;
using System;

namespace draterex.mso.wd.extensions
{
	public static class AppExtensions
	{
		// The ONLY way I found, so far, to detect that we have an ACTIVE doc

		public static Document GetDocumentActive(this Microsoft.Office.Interop.Word.Application app, bool @throw = false)
		{
			// Reading ActiveDocument can throw even when documents are open, so any failure is
			// treated as no active document.
			try
			{
				if ((app == null) || (app.Documents.Count == 0))
					return null;

				return app?.ActiveDocument;
			}
			catch (Exception)
			{
				if (@throw)
				{
					// With @throw set, callers get a user-facing warning instead of null.
					throw new AppExceptionWarning("Open a document and try again");
				}
				return null;
			}
		}
	}
}
