/*
 * Relays Excel's WorkbookActivate event to every imported IRunOnBookActivate task. RunOnStartedXl
 * subscribes a stored delegate, WorkbookActivate hands the activated workbook to each task in
 * turn, and Dispose detaches that same delegate from the stored application.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_BookActivate : IRunOnStartedXl, IDisposable
    {
        /// <summary>
        /// Fixed value 10, the lowest Order among these event relays.
        /// </summary>
        public int Order { get { return 10; } }

        [ImportMany]
        private IEnumerable<IRunOnBookActivate> tasksBookActivate;

        public void WorkbookActivate(Workbook book)
        {
            Log.Debug("XlEvent_BookActivate");

            // Each task runs in its own try block, so one that throws is logged and the rest still
            // run.
            foreach (var item in tasksBookActivate)
            {
                try
                {
                    item.RunOnBookActivate(book);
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
            // Kept in a field because Dispose must pass this same delegate instance to remove it.
            _handler = WorkbookActivate;
            ((AppEvents_Event)_host).WorkbookActivate += _handler;
        }

        private Application _host;
        private AppEvents_WorkbookActivateEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    // Removal goes through the COM event interface; a failure is only logged, so
                    // disposal carries on.
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "WorkbookActivate");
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
