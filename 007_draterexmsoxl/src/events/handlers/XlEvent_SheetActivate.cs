/*
 * Relays Excel's SheetActivate event to every imported IRunOnSheetActivate task, passing the
 * activated sheet as an untyped object. RunOnStartedXl stores the application in _app and the
 * subscribed delegate in _handler; Dispose uses both to detach the subscription.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_SheetActivate : IRunOnStartedXl, IDisposable
    {
        /// <summary>
        /// Order 30, between the workbook relays at 10 and 20 and the chart and selection relays at
        /// 70.
        /// </summary>
        public int Order { get { return 30; } }
        
        [ImportMany]
        private IEnumerable<IRunOnSheetActivate> tasksSheetActivate;

        public void SheetActivate(object Sh)
        {
            Log.Debug("XlEvent_SheetActivate");

            // A task that throws is logged and the loop continues with the next one.
            foreach (var item in tasksSheetActivate)
            {
                try
                {
                    item.RunOnSheetActivate(Sh);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        public void RunOnStartedXl(Application app)
        {
            _app = app;
            // The same delegate instance must be passed to RemoveEventHandler, hence the field.
            _handler = SheetActivate;
            ((AppEvents_Event)_app).SheetActivate += _handler;
        }

        private Application _app;
        private AppEvents_SheetActivateEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "SheetActivate");
                    eventInfo.RemoveEventHandler(_app, _handler);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }
    }
}
