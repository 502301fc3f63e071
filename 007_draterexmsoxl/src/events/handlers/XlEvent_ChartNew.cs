/*
 * Relays Excel's WorkbookNewChart event to every imported IRunOnChartNew task with the workbook
 * and the newly added chart. RunOnStartedXl subscribes a stored delegate on the application and
 * Dispose removes it through ComAwareEventInfo, only logging a failure.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_ChartNew : IRunOnStartedXl, IDisposable
    {
        /// <summary>
        /// Order 70, equal to the selection relay and the highest among these event relays.
        /// </summary>
        public int Order { get { return 70; } }
        
        [ImportMany]
        private IEnumerable<IRunOnChartNew> tasksChartNew;

        public void ChartNew(Workbook Wb, Chart Ch)
        {
            Log.Debug("DPX-EVENT: XlEvent_ChartNew");

            // Every task is tried in turn; an exception is logged and the next task still receives
            // the chart.
            foreach (var item in tasksChartNew)
            {
                try
                {
                    item.RunOnChartNew(Wb, Ch);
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
            // Kept so that Dispose can detach this same delegate instance.
            _handler = ChartNew;
            ((AppEvents_Event)_host).WorkbookNewChart += _handler;
        }

        private Application _host;
        private AppEvents_WorkbookNewChartEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "WorkbookNewChart");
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
