/*
 * Holds the Word application object once startup runs, and sets up two delegates: one checks
 * whether a document is active, the other gets the active window's handle. RunOnStartedWd must run
 * before Application, HasOpenDocs or GetWindowHandle are used. The GetDocumentActive extension
 * also reaches Word through Application, so it depends on that call too.
 */
using System;
using System.ComponentModel.Composition;
using draterex.infra.exceptions;
using draterex.infra.services.logging;
using draterex.mso.host;
using draterex.mso.wd.extensions;
using Microsoft.Office.Interop.Word;
using draterex.mso.wd.ui;
using draterex.mso.wd.events;
using draterex.mso.wd.events.handlers;
using draterex.mso.ui.ribbon;

namespace draterex.mso.wd
{

	[Export]
	public class HostWd : HostBase, IDisposable, IRunOnStartedWd
	{
		/// <summary>
		/// Dispose only clears the reference held here and does nothing else with the Word object.
		/// </summary>
		public void Dispose()
		{
			if (Application != null)
				Application = null;
		}

		public void RunOnStartedWd(Microsoft.Office.Interop.Word.Application app)
		{
			Log.Debug($"{nameof(HostWd)} starting...");

			// A null app throws AppException here, so Init and the delegates below never see a
			// null host.
			Application = app ?? throw new AppException($"host object is null");
			Init(app.Build);

			// init to current context: both delegates read the active document at call time
			HasOpenDocs = () => (Application?.GetDocumentActive() != null);
			// Gives IntPtr.Zero when no document is active.
			GetWindowHandle = () => !(Application?.GetDocumentActive() is Document docActive)
					? IntPtr.Zero
					: (IntPtr)docActive.ActiveWindow.Hwnd;
		}

		public Microsoft.Office.Interop.Word.Application Application { get; private set; }
	}


	public static class HostExtensions
	{
		public static Microsoft.Office.Core.CommandBar CommandBar(this Microsoft.Office.Interop.Word.Application host)
		{
			return host.CommandBars["Ribbon"];
		}
		public static Document GetDocumentActive(this HostWd wd, bool @throw = false)
		{
			return wd.Application.GetDocumentActive(@throw);
		}
	}


}
