/*
 * Forwards PowerPoint's PresentationBeforeClose event to each imported IRunOnPresClose task.
 * RunOnStartedPp stores the application and a single handler delegate, then attaches that
 * delegate. PresentationClose runs the tasks in enumeration order, and they all share one cancel
 * flag. Dispose detaches the same delegate through the COM event interface. RunOnStartedPp must
 * run first, or Dispose has nothing to remove.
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
    public class PpEvent_PresClose : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// MEF fills this during composition, and composition has to happen before the event fires
        /// because PresentationClose enumerates the field directly.
        /// </summary>
        [ImportMany]
        IEnumerable<IRunOnPresClose> tasksPresClose;

        #region IRunOnStarted Members
        /// <summary>
        /// A fixed value of 50, reported through IRunOnStartedPp; the caller decides how it ranks
        /// against the other startup handlers.
        /// </summary>
        public int Order { get => 50; }

        app.Application _host = null;
        /// <summary>
        /// Kept in a field so that Dispose removes the exact delegate that was attached.
        /// </summary>
        app.EApplication_PresentationBeforeCloseEventHandler _handler = null;

        /// <summary>
        /// Subscribes PresentationClose to the host's PresentationBeforeClose event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = PresentationClose;
            ((app.EApplication_Event)application).PresentationBeforeClose += _handler;
        }

        #endregion IRunOnStarted Members

        #region Event handlers
        /// <summary>
        /// cancel is passed by reference down the task list. A task that sets it to true is seen by
        /// the later tasks, and the final value goes back to PowerPoint, which then keeps the
        /// presentation open. A later task can also set it back to false.
        /// </summary>
        public void PresentationClose(app.Presentation pres, ref bool cancel)
        {
            foreach (var task in tasksPresClose)
            {
                try
                {
                    task.RunOnPresClose(pres, ref cancel);
                }
                catch (Exception ex)
                {
                    // Logging instead of rethrowing lets the remaining tasks still run and keeps
                    // the exception out of PowerPoint's event call.
                    Log.Error(ex);
                }
            }

        }

        #endregion Event handlers 

        #region IDispose members

        public void Dispose()
        {
            // This is null when RunOnStartedPp never ran, so there is nothing to detach.
            if (_handler != null)
            {
                try
                {
                    // The event name string must match the event attached in RunOnStartedPp, or
                    // the removal targets a different event.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "PresentationBeforeClose");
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
