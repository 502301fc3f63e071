/*
 * Relays Excel's NewWorkbook event, raised when a workbook is created, to every imported
 * IRunOnBookNew task. RunOnStartedXl subscribes a stored delegate and Dispose detaches it through
 * ComAwareEventInfo, logging instead of throwing if that fails.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_BookNew : IRunOnStartedXl, IDisposable
    {
        /// <summary>
        /// Order 20, shared with the open, close and save relays.
        /// </summary>
        public int Order { get { return 20; } }

        [ImportMany]
        private IEnumerable<IRunOnBookNew> tasksBookNew;

        public void NewWorkbook(Workbook book)
        {
            Log.Debug("XlEvent_BookNew");

            // A task that throws is logged and the loop goes on, so later tasks still get the new
            // workbook.
            foreach (var item in tasksBookNew)
            {
                try
                {
                    item.RunOnBookNew(book);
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
            // Stored so that Dispose removes the very instance that was added.
            _handler = NewWorkbook;
            ((AppEvents_Event)_host).NewWorkbook += _handler;
        }

        private Application _host;
        private AppEvents_NewWorkbookEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "NewWorkbook");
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
