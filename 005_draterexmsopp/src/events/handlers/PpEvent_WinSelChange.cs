/*
 * Reports selection changes in PowerPoint windows at two levels of detail. Every
 * WindowSelectionChange event first runs all IRunOnSelectionChanged tasks. The
 * IRunOnSelectionTypeChanged tasks run only when the selection type differs from the last one
 * seen, or when the type stays as shapes but the number of selected shapes changes. The last type
 * and shape count are kept in fields between events. RunOnStartedPp attaches the handler, and
 * Dispose detaches it again.
 */
using draterex.mso.host;
using System.Runtime.InteropServices;
using draterex.infra.services.logging;
using System.Collections.Generic;
using System.ComponentModel.Composition;
using app = Microsoft.Office.Interop.PowerPoint;
using System;
using draterex.mso.pp.extensions;

namespace draterex.mso.pp.events.handlers
{
    public class PpEvent_WinSelChange : IRunOnStartedPp, IDisposable
    {
        /// <summary>
        /// Starts as "no selection" with a count of zero, so the first selection of any other type
        /// counts as a type change.
        /// </summary>
        app.PpSelectionType _lastSelType = app.PpSelectionType.ppSelectionNone;
        /// <summary>
        /// Only refreshed while the type is shapes. A stale value left over from a non-shape
        /// selection is never compared, because returning to shapes is itself a type change that
        /// resets it.
        /// </summary>
        int _lastSelShapeCount = 0;

        #region IRunOnStarted members
        public int Order => 80;

        app.Application _host = null;
        app.EApplication_WindowSelectionChangeEventHandler _handler = null;

        /// <summary>
        /// Subscribes WindowSelectionChange to the host's WindowSelectionChange event; Dispose detaches it again.
        /// </summary>
        public void RunOnStartedPp(app.Application application)
        {
            _host = application;
            _handler = WindowSelectionChange;
            ((app.EApplication_Event)application).WindowSelectionChange += _handler;
        }

        #endregion IRunOnStarted Members

        #region Event handlers

        /// <summary>
        /// Example: selecting one shape moves the type from none to shapes, records a count of 1
        /// and notifies once. Shift-clicking a second shape keeps the type, sees a count of 2
        /// instead of 1, and notifies again with ppSelectionShapes.
        /// </summary>
        private void WindowSelectionChange(app.Selection sel)
        {
            // Runs for every event, before any type or count checks.
            SelectionChanged(sel);

            if (_lastSelType != sel.Type)
            {
                _lastSelType = sel.Type;
                if (sel.Type == app.PpSelectionType.ppSelectionShapes)
                {
                    app.ShapeRange shpRng = sel.ShapeRange;
                    _lastSelShapeCount = shpRng.Count;
                }

                SelectionTypeChanged(_lastSelType);
                // Returning here stops the count check below from firing a second notification for
                // the same event.
                return;
            }

            if (sel.Type == app.PpSelectionType.ppSelectionShapes)
            {
                app.ShapeRange shpRng = sel.ShapeRange;
                if (_lastSelShapeCount != shpRng.Count)
                {
                    _lastSelShapeCount = shpRng.Count;
                    // The type has not changed, yet the type tasks are told again, so a change in
                    // shape count reaches them as the same type.
                    SelectionTypeChanged(_lastSelType);
                }
            }
        }

        #endregion Event handlers 

        #region Handlers
        /// <summary>
        /// Filled by MEF and enumerated without null checks, so composition must come before the
        /// first selection change.
        /// </summary>
        [ImportMany]IEnumerable<IRunOnSelectionTypeChanged> tasksSelTypeChanged;
        [ImportMany]IEnumerable<IRunOnSelectionChanged> tasksSelectionChanged;


        /// <summary>
        /// Each task is wrapped separately; a failure is logged and the loop continues.
        /// </summary>
        void SelectionChanged(app.Selection sel)
        {
            foreach (var task in tasksSelectionChanged)
            {
                try
                {
                    task.RunOnSelectionChanged(sel);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }
        /// <summary>
        /// Receives the current type. Each task runs in its own try block, so one failure does not
        /// affect the others.
        /// </summary>
        void SelectionTypeChanged(app.PpSelectionType selType) {

            foreach (var task in tasksSelTypeChanged)
            {
                try
                {
                    task.RunOnSelTypeChanged(selType);
                }
                catch (Exception ex)
                {
                    Log.Error(ex);
                }
            }
        }

        #endregion Handlers

        #region IDispose members

        public void Dispose()
        {
            // No delegate means no subscription, so there is nothing to remove.
            if (_handler != null)
            {
                try
                {
                    // The event name must match the WindowSelectionChange subscription.
                    var ei = new ComAwareEventInfo(typeof(app.EApplication_Event), "WindowSelectionChange");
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
