/*
 * Logger that shows every message to the user instead of storing it. Each level formats like
 * LoggerFile and passes the text to ShowMessageWithCrumbs, which appends a separator and the
 * collected crumbs before displaying it.
 */
using draterex.infra.exceptions;
using draterex.infra.services.Message;
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;

namespace draterex.infra.services.logging
{
	internal class LoggerMemory : ILogger, IDisposable
	{
		private readonly List<string> crumbs = new List<string>();

		/// <summary>
		/// Filled by MEF composition when an IExceptionForm export exists; while it is null,
		/// messages fall back to Msg.Info.
		/// </summary>
		[Import] IExceptionForm exceptionForm;

		public string LogFullFileName => null;

		public string Scope { get; set; }

		public void Init(string logFileName)
		{

		}

		public void Info(string message, params object[] strs)
		{
			var sInformation = strs.Length > 0 ? string.Format(message, strs) : message;
			ShowMessageWithCrumbs(sInformation);
		}

		public void Warning(string message, params object[] strs)
		{
			var sInformation = strs.Length > 0 ? string.Format(message, strs) : message;
			ShowMessageWithCrumbs(sInformation);
		}

		public void Error(string message, params object[] strs)
		{
			var sInformation = strs.Length > 0 ? string.Format(message, strs) : message;
			ShowMessageWithCrumbs(sInformation);
		}

		public void Error(Exception e)
		{
			ShowMessageWithCrumbs(e.ToString());
		}

		private void ShowMessageWithCrumbs(string text)
		{
			var msg = text;
			msg += Environment.NewLine;
			msg += "------------------------";
			foreach (var crumb in crumbs)
			{
				msg += Environment.NewLine;
				msg += crumb;
			}
			// Crumbs are cleared after each display, so each entry appears in one message only;
			// with no crumbs, "boom" is shown as "boom", a newline and the dashed line.
			crumbs.Clear();

			ShowMessage(msg);
		}

		private void ShowMessage(string msg)
		{
			if (this.exceptionForm != null)
			{
				this.exceptionForm?.ShowMessage(msg);
				return;
			}

			Msg.Info(msg);
		}

		public void Dispose()
		{
		}
	}
}
