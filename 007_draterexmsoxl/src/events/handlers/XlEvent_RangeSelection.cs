/*
 * Relays Excel's SheetSelectionChange event to every imported IRunOnRangeSelection task, with the
 * sheet object and the newly selected range. RunOnStartedXl subscribes a stored delegate and
 * Dispose detaches it from the stored application, logging rather than throwing on failure.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;
using System.Linq;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_RangeSelection : IRunOnStartedXl, IDisposable
    {
        public int Order { get { return 70; } }
        
        [ImportMany]
        private IEnumerable<IRunOnRangeSelection> tasksSheetSelChanged;

        public void SheetSelectionChanged(object Sh, Range Target)
        {
            Log.Debug("XlEvent_RangeSelection");

            // Returns before the loop when the imported list is null, which would make foreach
            // throw, or when it has no items.
            if (tasksSheetSelChanged == null || tasksSheetSelChanged.Any() == false)
                return;

            foreach (var item in tasksSheetSelChanged)
            {
                try
                {
                    // Sh stays an untyped object for the tasks; each task gets its own try block,
                    // so one failure doesn't block the rest.
                    item.RunOnRangeSelection(Sh, Target);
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
            _handler = SheetSelectionChanged;
            ((AppEvents_Event)_host).SheetSelectionChange += _handler;
        }

        private Application _host;
        private AppEvents_SheetSelectionChangeEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "SheetSelectionChange");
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
