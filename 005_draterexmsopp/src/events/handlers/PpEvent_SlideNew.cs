/*
 * Relays PowerPoint's PresentationNewSlide event to each imported IRunOnSlideNew task, unless the
 * static Disabled switch is on. RunOnStartedPp stores the application and one handler delegate and
 * subscribes the delegate. SlideNew checks Disabled first, then calls each task with the new slide
 * and logs failures. Dispose unsubscribes the stored delegate by event name.
 */
using draterex.mso.host;
using System.Runtime.InteropServices;
using draterex.infra.services.logging;
using System.ComponentModel.Composition;
using System.Collections.Generic;
using System;
using draterex.mso.pp.extensions;
using app = Microsoft.Office.Interop.PowerPoint;

namespace draterex.mso.pp.events.handlers
{
    public class PpEvent_SlideNew : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// Provided by MEF; SlideNew enumerates it without a null check, so composition must come
        /// first.
        /// </summary>
        [ImportMany]
        IEnumerable<IRunOnSlideNew> tasksSlideNew;

        #region IRunOnStarted members
        public int Order => 60;

        app.Application _host = null;
        /// <summary>
        /// Kept so Dispose detaches exactly what was attached.
        /// </summary>
        app.EApplication_PresentationNewSlideEventHandler _handler = null;

        /// <summary>
        /// Subscribes SlideNew to the host's PresentationNewSlide event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = SlideNew;
            ((app.EApplication_Event)application).PresentationNewSlide += _handler;
        }

        #endregion IRunOnStarted Members

        /// <summary>
        /// Static, so the switch is shared by every instance. While it is true, each new slide is
        /// ignored by all tasks until something sets it back to false.
        /// </summary>
        public static bool Disabled { get; set; } = false;

        #region Event handlers
        /// <summary>
        /// Tasks run in enumeration order with the new slide. An exception from one is logged, and
        /// the rest continue.
        /// </summary>
        void SlideNew(app.Slide sld)
        {
            if (Disabled)
            {
                return;
            }

            foreach (var task in tasksSlideNew)
            {
                try
                {
                    task.Run(sld);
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
            // Skips detaching when RunOnStartedPp never set the handler.
            if (_handler != null)
            {
                try
                {
                    // The string must be the name of the event subscribed in RunOnStartedPp.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "PresentationNewSlide");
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
