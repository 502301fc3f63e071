/*
 * Passes PowerPoint's AfterNewPresentation event on to each imported IRunOnPresNewAfter task.
 * RunOnStartedPp stores the application and one handler delegate and attaches it to the event
 * interface. AfterNewPresentation calls each task with the presentation and logs any exception, so
 * later tasks still run. Dispose uses the stored host and delegate to detach, so RunOnStartedPp
 * must have run first.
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
    public class PpEvent_PresNewAfter : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// Supplied by MEF composition and enumerated as is in AfterNewPresentation, so it must be
        /// composed before the event fires.
        /// </summary>
        [ImportMany]IEnumerable<IRunOnPresNewAfter> tasksPresNewAfter;

        #region IRunOnStarted members
        public int Order => 10;

        app.Application _host = null;
        /// <summary>
        /// Stored so that Dispose can hand the identical delegate to the removal call.
        /// </summary>
        app.EApplication_AfterNewPresentationEventHandler _handler = null;

        /// <summary>
        /// Subscribes AfterNewPresentation to the host's AfterNewPresentation event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = AfterNewPresentation;
            ((app.EApplication_Event)application).AfterNewPresentation += _handler;
        }

        #endregion IRunOnStarted Members

        #region Event handlers
        /// <summary>
        /// Each task gets the same presentation in enumeration order. A failing task is logged and
        /// does not stop the ones after it or reach PowerPoint.
        /// </summary>
        public void AfterNewPresentation(app.Presentation pres)
        {
            foreach (var task in tasksPresNewAfter)
            {
                try
                {
                    task.RunOnPresNewAfter(pres);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        #endregion Event handlers 

        #region IDispose Members

        public void Dispose()
        {
            // Null until RunOnStartedPp attaches the handler, so an early Dispose does nothing.
            if (_handler != null)
            {
                try
                {
                    // The event name must equal the one subscribed in RunOnStartedPp; any failure
                    // during removal is only logged.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "AfterNewPresentation");
                    ei.RemoveEventHandler(_host, _handler);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        #endregion IDispose Members
    }
}
