/*
 * Relays PowerPoint's NewPresentation event to each imported IRunOnPresNew task. RunOnStartedPp
 * keeps the host and one handler delegate and subscribes it. NewPresentationHandler passes the new
 * presentation to every task in turn, logging failures. Dispose unsubscribes the stored delegate,
 * which it can only do after RunOnStartedPp has run.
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
    public class PpEvent_PresNew : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// Composed by MEF; NewPresentationHandler enumerates it as is, so composition must be
        /// complete before PowerPoint raises the event.
        /// </summary>
        [ImportMany]IEnumerable<IRunOnPresNew> tasksPresNew;

        #region IRunOnStarted members
        public int Order => 10;

        /// <summary>
        /// Held as the event interface rather than Application; assigning the Application in
        /// RunOnStartedPp converts it, and Dispose passes this object to the removal call.
        /// </summary>
        app.EApplication_Event _host = null;
        /// <summary>
        /// The same delegate instance is reused in Dispose, so removal matches what was added.
        /// </summary>
        app.EApplication_NewPresentationEventHandler _handler = null;

        /// <summary>
        /// Subscribes NewPresentationHandler to the host's NewPresentation event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = NewPresentationHandler;
            ((app.EApplication_Event)application).NewPresentation += _handler;
        }


        #endregion IRunOnStarted Members

        #region Event handlers
        /// <summary>
        /// Runs in enumeration order. One task's exception is logged, and the following tasks still
        /// receive the presentation.
        /// </summary>
        public void NewPresentationHandler(app.Presentation pres)
        {
            foreach (var task in tasksPresNew)
            {
                try
                {
                    task.RunOnPresNew(pres);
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
            // Skips detaching when no handler was ever attached.
            if (_handler != null)
            {
                try
                {
                    // The string "NewPresentation" has to name the same event that RunOnStartedPp
                    // subscribed to.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "NewPresentation");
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
