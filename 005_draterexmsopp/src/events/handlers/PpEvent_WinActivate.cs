/*
 * Turns PowerPoint's WindowActivate event into two narrower notifications: a presentation change
 * and a view-type change. RunOnStartedPp stores the application and one handler delegate and
 * subscribes it. Each activation compares the presentation's FullName and the active pane's view
 * type with the values remembered from the previous activation. A change in either runs the
 * matching imported tasks, and the two checks are independent, so one activation can fire both,
 * either or neither. Dispose detaches the stored delegate.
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
    public class PpEvent_WinActivate : IRunOnStartedPp, IDisposable
    {
        #region IRunOnStarter members
        /// <summary>
        /// Reports 30 through IRunOnStartedPp; how this ranks against the other handlers is up to
        /// the caller.
        /// </summary>
        public int Order => 30;

        
        #endregion IRunOnStarter

        #region Import tasks
        /// <summary>
        /// Both collections come from MEF composition and are enumerated directly, so they must be
        /// composed before the first activation.
        /// </summary>
        [ImportMany]IEnumerable<IRunOnPresChanged> tasksWinActivate;
        [ImportMany]
        IEnumerable<IRunOnViewTypeChanged> tasksViewTypeChangedHandlers;
        #endregion Import tasks

        #region Handler fields
        app.Application _host = null;
        app.EApplication_WindowActivateEventHandler _handler = null;
        /// <summary>
        /// Starts null, so the first activation always counts as a presentation change.
        /// </summary>
        string _lastPresName = null;
        /// <summary>
        /// Nullable so that the first activation always counts as a view-type change, whatever the
        /// view is.
        /// </summary>
        app.PpViewType? lastPresViewType = null;
        #endregion Handler fields

        /// <summary>
        /// Subscribes WindowActivate to the host's WindowActivate event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = WindowActivate;
            ((app.EApplication_Event)application).WindowActivate += _handler;
        }

        #region Event handlers
        /// <summary>
        /// Example: after a window of A in slide sorter, activating a window of B in normal view
        /// runs both task sets. Activating another window of B, also in normal view, then runs
        /// neither.
        /// </summary>
        public void WindowActivate(app.Presentation pres, app.DocumentWindow wnd)
        {
            // Comparison is by full path name. Switching between two windows of the same
            // presentation therefore does not count as a presentation change.
            if (pres.FullName != _lastPresName)
            {
                _lastPresName = pres.FullName;
                foreach (var task in tasksWinActivate)
                {
                    try
                    {
                        task.RunOnPresChange(pres);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
                }
            }

            // The non-nullable ViewType is lifted for this comparison, so it differs from null on
            // the first call.
            if (wnd.ActivePane.ViewType != lastPresViewType)
            {
                lastPresViewType = wnd.ActivePane.ViewType;
                foreach (var task in tasksViewTypeChangedHandlers)
                {
                    try
                    {
                        // Value is safe to read here because the field was just assigned a
                        // non-null view type.
                        task.RunOnViewTypeChanged(lastPresViewType.Value);
                    }
                    catch (Exception ex)
                    {
                        Log.Error(ex);
                    }
                }
            }
        }


        #endregion Event handlers 

        #region IDispose members

        public void Dispose()
        {
            // Detaching is skipped when nothing was attached.
            if (_handler != null)
            {
                try
                {
                    // The event name must match the WindowActivate subscription made in
                    // RunOnStartedPp.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "WindowActivate");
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
