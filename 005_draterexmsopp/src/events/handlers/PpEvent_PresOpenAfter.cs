/*
 * Dispatches PowerPoint's AfterPresentationOpen event to each imported IRunOnPresOpenAfter task.
 * RunOnStartedPp records the application and one handler delegate and subscribes that delegate
 * through the event interface. AfterPresentationOpen hands the opened presentation to every task
 * in turn and logs any task's exception, so one failure does not block the rest. Dispose removes
 * the stored delegate from the stored host by event name and logs removal errors. Attaching must
 * precede detaching, because Dispose depends on both fields having been set.
 */
using draterex.mso.host;
using System.Runtime.InteropServices;
using draterex.infra.services.logging;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using app = Microsoft.Office.Interop.PowerPoint;
using draterex.mso.pp.extensions;
using System;
using System.Diagnostics;

namespace draterex.mso.pp.events.handlers
{
    public class PpEvent_PresOpenAfter : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// MEF fills this collection; it must already be composed when PowerPoint raises the event,
        /// because the handler enumerates it without checks.
        /// </summary>
        [ImportMany]IEnumerable<IRunOnPresOpenAfter> tasksPresOpen;

        #region IRunOnStarted Members
        /// <summary>
        /// Reports 20 through IRunOnStartedPp; the caller that runs the startup handlers interprets
        /// it.
        /// </summary>
        public int Order { get => 20; }

        app.Application _host = null;
        /// <summary>
        /// Kept so that the delegate passed to the removal call in Dispose is the one that was
        /// added.
        /// </summary>
        app.EApplication_AfterPresentationOpenEventHandler _handler = null;

        /// <summary>
        /// Subscribes AfterPresentationOpen to the host's AfterPresentationOpen event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = AfterPresentationOpen;
            ((app.EApplication_Event)application).AfterPresentationOpen += _handler;
        }

        #endregion IRunOnStarted Members

        #region Event handlers
        void AfterPresentationOpen_obsolete(app.Presentation pres)
        {
            Debug.WriteLine(GetType().Name + " press opened!");
            if (_host.Presentations.Count > 1)
            {
                Dispose();

            }
        }

        /// <summary>
        /// Tasks run in enumeration order with the same presentation, and each call is wrapped on
        /// its own.
        /// </summary>
        public void AfterPresentationOpen(app.Presentation pres)
        {
            foreach (var task in tasksPresOpen)
            {
                try
                {
                    task.RunOnPresOpenAfter(pres);
                }
                catch (Exception ex)
                {
                    // Swallowing after logging keeps the remaining tasks running and keeps
                    // exceptions out of PowerPoint.
                    Log.Error(ex);
                }
            }
        }

        #endregion Event handlers

        #region IDispose members

        public void Dispose()
        {
            // A null handler means nothing was attached, so detaching is skipped.
            if (_handler != null)
            {
                try
                {
                    // The name "AfterPresentationOpen" must match the event subscribed in
                    // RunOnStartedPp.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "AfterPresentationOpen");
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
