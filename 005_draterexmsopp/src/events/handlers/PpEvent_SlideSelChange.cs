/*
 * Relays PowerPoint's SlideSelectionChanged event to each imported IRunOnSlideSelectionChanged
 * task. RunOnStartedPp keeps the application and one handler delegate and attaches it.
 * SlideSelectionChanged passes the selected slide range to every task in turn and logs failures
 * instead of letting them stop the loop. Dispose detaches the stored delegate by event name, so it
 * depends on RunOnStartedPp having set both fields.
 */
using draterex.mso.host;
using System.Runtime.InteropServices;
using draterex.infra.services.logging;
using System;
using app = Microsoft.Office.Interop.PowerPoint;
using draterex.mso.pp.extensions;
using System.ComponentModel.Composition;
using System.Collections.Generic;

namespace draterex.mso.pp.events.handlers
{
    public class PpEvent_SlideSelChange : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// MEF composition fills this; the handler enumerates it directly, so it must exist before
        /// the first selection change.
        /// </summary>
        [ImportMany]
        IEnumerable<IRunOnSlideSelectionChanged> tasksSlideSelChanged;

        #region IRunOnStarted members
        public int Order => 70;

        app.Application _host = null;
        /// <summary>
        /// The delegate is stored so that the removal in Dispose matches the subscription.
        /// </summary>
        app.EApplication_SlideSelectionChangedEventHandler _handler = null;

        /// <summary>
        /// Subscribes SlideSelectionChanged to the host's SlideSelectionChanged event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = SlideSelectionChanged;
            ((app.EApplication_Event)application).SlideSelectionChanged += _handler;
        }

        #endregion IRunOnStarted Members

        #region Event handlers
        /// <summary>
        /// Each task sees the same SlideRange in enumeration order. No filtering is done here, so
        /// every event reaches every task.
        /// </summary>
        public void SlideSelectionChanged(app.SlideRange sldRange)
        {
            foreach (var task in tasksSlideSelChanged)
            {
                try
                {
                    task.RunOnSlideSelectionChanged(sldRange);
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
            // A null handler means no subscription exists, so nothing is removed.
            if (_handler != null)
            {
                try
                {
                    // The name has to match the event attached in RunOnStartedPp.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "SlideSelectionChanged");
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
