/*
 * Relays Excel's WorkbookOpen event to every imported IRunOnBookOpen task, handing each the opened
 * workbook. RunOnStartedXl must run first: it stores the application and the delegate that Dispose
 * later needs to detach the subscription.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_BookOpen : IRunOnStartedXl, IDisposable
    {
        public int Order { get { return 20; } }
        
        [ImportMany]
        private IEnumerable<IRunOnBookOpen> tasksBookOpen;

        public void WorkbookOpen(Workbook book)
        {
            Log.Debug("XlEvent_BookOpen");

            // Tasks run one after another in the order the imported collection yields them; an
            // exception from one is logged and does not stop the others.
            foreach (var item in tasksBookOpen)
            {
                try
                {
                    item.RunOnBookOpen(book);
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
            _handler = WorkbookOpen;
            ((AppEvents_Event)_host).WorkbookOpen += _handler;
        }

        private Application _host;
        private AppEvents_WorkbookOpenEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    // Removal uses the stored delegate; if Dispose runs before RunOnStartedXl,
                    // _handler is null and nothing is removed.
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "WorkbookOpen");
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
