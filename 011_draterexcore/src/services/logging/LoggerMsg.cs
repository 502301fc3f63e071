/*
 * ILogger that keeps Collect calls in memory as breadcrumbs. On each Write it shows the text or
 * exception, a separator and all breadcrumbs in one information box, then clears them. Levels and
 * categories are ignored, and no file is used.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using draterex.infra.exceptions;
using draterex.infra.services.Message;
using draterex.infra.services.logging;

namespace draterex.core.services.logging
{
    partial class LoggerMsg : ILogger, IDisposable
    {
        [Import]
        private IExceptionForm exceptionForm;
        List<string> crumbs = new List<string>();

        public string LogFullFileName => null;

        public void Collect(string text, string category, LogLevel logLevel = LogLevel.INFO)
        {
            crumbs.Add(text);
        }

        public void Write(Exception e, LogLevel logLevel = LogLevel.ERROR)
        {
            string msg = e.ToString();
            msg += Environment.NewLine;
            msg += "------------------------";
            foreach (string crumb in crumbs)
            {
                msg += Environment.NewLine;
                msg += crumb;
            }

            // Example: Collect("a"), Collect("b"), Write("x") shows x, the dashed line, a and b on
            // separate lines; the next Write starts with no crumbs.
            crumbs.Clear();
            ShowMessage(msg);
        }

        public void Write(string text, LogLevel logLevel = LogLevel.INFO)
        {
            string msg = text;
            msg += Environment.NewLine;
            msg += "------------------------";
            foreach(string crumb in crumbs)
            {
                msg += Environment.NewLine; 
                msg += crumb;
            }

            crumbs.Clear();

            ShowMessage(msg);
        }

        private void ShowMessage(string msg)
        {
            // No format arguments are passed, so braces in exception text are shown literally.
            Msg.Info(msg);
        }

        public void Dispose()
        {
        }
    }
}
