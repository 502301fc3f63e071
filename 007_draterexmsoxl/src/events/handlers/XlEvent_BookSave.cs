/*
 * Relays Excel's WorkbookBeforeSave event to every imported IRunOnBookBeforeSave task before the
 * workbook is written. RunOnStartedXl subscribes a stored delegate, WorkbookSave passes the book,
 * the Save As flag and the cancel flag on, and Dispose detaches the delegate.
 */
using System;
using System.ComponentModel.Composition;
using Microsoft.Office.Interop.Excel;
using draterex.infra.services.logging;
using draterex.mso.host;
using System.Collections.Generic;

namespace draterex.mso.xl.events.handlers
{
    public partial class XlEvent_BookSave : IRunOnStartedXl, IDisposable
    {
        public int Order { get { return 20; } }
        
        [ImportMany]
        private IEnumerable<IRunOnBookBeforeSave> tasksBookSave;

        /// <summary>
        /// saveAsUI is true when Excel is about to show the Save As dialog; cancel is shared by
        /// reference, so any task can set it to true to stop the save, and later tasks see that
        /// value.
        /// </summary>
        public void WorkbookSave(Workbook book, bool saveAsUI, ref bool cancel)
        {
            Log.Debug("XlEvent_BookSave");
            
            foreach (var item in tasksBookSave)
            {
                try
                {
                    item.RunOnBookBeforeSave(book, saveAsUI, ref cancel);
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
            // Stored for removal in Dispose.
            _handler = WorkbookSave;
            ((AppEvents_Event)_host).WorkbookBeforeSave += _handler;
        }

        private Application _host;
        private AppEvents_WorkbookBeforeSaveEventHandler _handler;

        public void Dispose()
        {
            if (_handler != null)
            {
                try
                {
                    var eventInfo = new System.Runtime.InteropServices.ComAwareEventInfo(typeof(AppEvents_Event), "WorkbookBeforeSave");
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
