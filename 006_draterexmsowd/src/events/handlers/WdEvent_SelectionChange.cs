/*
 * Hooks Word's WindowSelectionChange event at startup and passes each new selection to every
 * imported IRunOnSelectionChange handler. Any handler that throws is logged and skipped. Unlike
 * document activation, nothing is filtered, so every event reaches all handlers. Dispose removes
 * the stored delegate through ComAwareEventInfo and logs any failure.
 */
using draterex.infra.services.logging;
using draterex.mso.host;
using Microsoft.Office.Core;
using Microsoft.Office.Interop.Word;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using System.Runtime.InteropServices;

namespace draterex.mso.wd.events.handlers
{
	public class WdEvent_SelectionChange : IRunOnStartedWd, IDisposable
	{
		[ImportMany]
		IEnumerable<IRunOnSelectionChange> Handlers { get; set; }
		Microsoft.Office.Interop.Word.Application _host;
		ApplicationEvents4_WindowSelectionChangeEventHandler _handler;

		public int Order { get => 30; }

		public void RunOnStartedWd(Microsoft.Office.Interop.Word.Application app)
		{
			_host = app;
			_handler = HandleWindowSelectionChange;
			((ApplicationEvents4_Event)_host).WindowSelectionChange += _handler;
		}

		void HandleWindowSelectionChange(Selection sel)
		{
			foreach (var h in Handlers)
			{
				try
				{
					h.RunOnSelectionChange(sel);
				}
				catch (Exception x)
				{
					Log.Error(x);
				}
			}
		}

		#region Dispose

		public void Dispose()
		{
			// _handler is null only if RunOnStartedWd never ran, in which case there is nothing to
			// detach.
			if(_handler != null)
            {
				try
				{
					var hook = new ComAwareEventInfo(
							typeof(ApplicationEvents4_Event),
							nameof(ApplicationEvents4_Event.WindowSelectionChange)
						);
					hook.RemoveEventHandler(_host, _handler);
				}
				catch (Exception x)
				{
					Log.Error(x);
				}
			}
		}

		#endregion

	}
}
