/*
 * Relays Excel's WorkbookBeforeClose event to every imported IRunOnBookClose task, passing the
 * closing workbook and the shared cancel flag. RunOnStartedXl subscribes a stored delegate and
 * Dispose removes that delegate from the stored application.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_BookClose : IRunOnStartedXl, IDisposable
    {
        public int Order { get { return 20; } }

        [ImportMany]
        private IEnumerable<IRunOnBookClose> tasks;

        public void Handler(Workbook book, ref bool Cancel)
        {
            Log.Debug("XlEvent_BookClose");

            foreach (var item in tasks)
            {
                try
                {
                    // Cancel is passed by reference through every task in turn, so a task sees any
                    // value set by an earlier one, and the final value goes back to Excel, where
                    // true stops the close.
                    item.RunOnBookClose(book, ref Cancel);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        public void RunOnStartedXl(Application app)
        {
            _host = app;
            // Kept in a field so Dispose can remove this exact delegate instance.
            _handler = Handler;
            ((AppEvents_Event)_host).WorkbookBeforeClose += _handler;
        }

        private Application _host;
        private AppEvents_WorkbookBeforeCloseEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "WorkbookBeforeClose");
                    eventInfo.RemoveEventHandler(_host, _handler);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }
    }
}
