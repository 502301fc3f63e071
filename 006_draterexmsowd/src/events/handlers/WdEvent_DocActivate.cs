/*
 * Subscribes to Word's WindowActivate event at startup and passes each change of active document
 * to every imported IRunOnDocActivate subscriber. The last document's full name is kept so that
 * repeated activations of the same document are dropped. If a subscriber throws, the exception is
 * logged and the loop goes on. Dispose detaches the handler delegate stored at startup.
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
	public class WdEvent_DocActivate : IRunOnStartedWd, IDisposable
	{
		[ImportMany]
		IEnumerable<IRunOnDocActivate> Subs { get; set; }
		Microsoft.Office.Interop.Word.Application _host;
		ApplicationEvents4_WindowActivateEventHandler _handler;
		string _lastDocName = null;

		public int Order { get => 30; }

		public void RunOnStartedWd(Microsoft.Office.Interop.Word.Application app)
		{
			_host = app;
			// The delegate is kept in a field so that Dispose removes this exact instance; a newly
			// created delegate would not match the subscription.
			_handler = WindowActivate;
			((ApplicationEvents4_Event)_host).WindowActivate += _handler;
		}

		public void WindowActivate(Document Doc, Window Wn)
		{
			// WindowActivate seems to just FIRE a LOT of events...
			if (Doc.FullName != _lastDocName)
			{
				// The name is recorded before the subscribers run, so a subscriber that throws
				// does not cause the same document to be sent again on the next activation.
				_lastDocName = Doc.FullName;
				foreach (var s in Subs)
				{
					try
					{
						s.RunOnDocActivate(Doc, Wn);
					}
					catch (Exception x)
					{
						Log.Error(x);
					}
				}
			}
		}

		#region Dispose

		public void Dispose()
		{
			if(_handler != null)
            {
				try
				{
					var hook = new ComAwareEventInfo(
						typeof(ApplicationEvents4_Event),
						nameof(ApplicationEvents4_Event.WindowActivate)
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
