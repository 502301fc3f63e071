/*
 * Hands PowerPoint's PresentationSave event to each imported IRunOnPresSave task. RunOnStartedPp
 * saves the application and one handler delegate and attaches the delegate. PresentationSave runs
 * the tasks one after another, and any task's exception is logged and dropped. Dispose detaches
 * the stored delegate, which requires RunOnStartedPp to have run earlier.
 */
using draterex.mso.host;
using System.Runtime.InteropServices;
using draterex.infra.services.logging;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using app = Microsoft.Office.Interop.PowerPoint;
using System;
using draterex.mso.pp.extensions;

namespace draterex.mso.pp.events.handlers
{
    public class PpEvent_PresSave : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// MEF composition fills this field, and PresentationSave enumerates it directly, so
        /// composition must be done before saving begins.
        /// </summary>
        [ImportMany]
        IEnumerable<IRunOnPresSave> presSaveTasks;

        #region IRunOnStarted members
        /// <summary>
        /// Reports 40 through IRunOnStartedPp; the caller decides what that number means for
        /// start-up sequencing.
        /// </summary>
        public int Order => 40;

        app.Application _host = null;
        /// <summary>
        /// Saved so Dispose can remove this same delegate instance.
        /// </summary>
        app.EApplication_PresentationSaveEventHandler _handler = null;

        /// <summary>
        /// Subscribes PresentationSave to the host's PresentationSave event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = PresentationSave;
            ((app.EApplication_Event)application).PresentationSave += _handler;
        }

        #endregion IRunOnStarted Members

        #region Event handlers
        /// <summary>
        /// Every task receives the saved presentation in enumeration order. A failure in one is
        /// logged, and the next task still runs.
        /// </summary>
        public void PresentationSave(app.Presentation pres)
        {
            foreach (var task in presSaveTasks)
            {
                try
                {
                    task.RunOnPresSave(pres);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        #endregion Event handlers 
        
        #region IDispose members

        public void Dispose()
        {
            // Nothing was attached if this is null, so removal is skipped.
            if (_handler != null)
            {
                try
                {
                    // The removal looks up the event by name, which has to match the event
                    // subscribed above.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "PresentationSave");
                    ei.RemoveEventHandler(_host, _handler);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        #endregion IDispose members
    }
}
