/*
 * Extension methods that let callers query and drive PowerPoint through a HostPp. Most of them
 * forward to same-named or similar extension methods on HostPp.Application and pass the
 * throw-on-missing flag straight through. The methods that do their own work are ExecuteMso,
 * IsNormalViewType, GetTemplateNameActive, and two redraw helpers on Application. The redraw
 * helpers change the active window's zoom and then restore it or switch back to fit.
 */
using Microsoft.Office.Core;
using Microsoft.Office.Interop.PowerPoint;
using System;
using System.Collections.Generic;
using System.Linq;
using System.Security.Policy;

namespace draterex.mso.pp.extensions
{
    public static class HostPpExtensions
    {
        /// <summary>
        /// Runs a built-in ribbon command by its idMso. Any failure, such as an unknown id or a
        /// disabled command, is logged and not rethrown, so the caller cannot tell whether it ran.
        /// </summary>
        public static void ExecuteMso(this HostPp host, string idMso)
        {
            try
            {
                host.Application.CommandBars.ExecuteMso(idMso);
            }
            catch (Exception ex)
            {
                draterex.infra.services.logging.Log.Error(ex);
            }
        }
         public static bool HasPresentations(this HostPp context) =>
                context.Application.HasPresentations();
            /// <summary>
            /// True only for normal, slide, slide sorter and thumbnails views. Any other value
            /// returned by GetViewTypePp gives false.
            /// </summary>
            public static bool IsNormalViewType(this HostPp context)
            {
                var nvTypes = new[]{ PpViewType.ppViewNormal,
                                 PpViewType.ppViewSlide,
                                 PpViewType.ppViewSlideSorter,
                                 PpViewType.ppViewThumbnails };

                return nvTypes.Contains(context.GetViewTypePp());
            }

            public static bool IsShapeSelection(this HostPp context) =>
                context.Application.IsShapeSelection();

            public static bool IsShapeMultipleSelection(this HostPp context) =>
                context.Application.IsShapeMultipleSelection();

            public static bool IsShapeSingleSelection(this HostPp context) =>
                context.Application.IsShapeSingleSelection();

            /// <summary>
            /// The three view-type accessors differ in which view they ask about: the window, the
            /// slide pane passed by its pane-type number, or the active pane.
            /// </summary>
            public static PpViewType GetViewTypePp(this HostPp context) => 
                context.Application.GetViewTypePp();
            public static PpViewType GetViewTypePaneSlide(this HostPp context) => 
                context.Application.GetViewTypePane((int)PpPaneType.ppPaneSlide);
            public static PpViewType GetViewTypePaneActive(this HostPp context) => 
                context.Application.GetViewTypePaneActive();

            public static Presentation GetPresentationActive(this HostPp context, bool @throw = false) =>
                context.Application.GetPresentationActive(@throw);
            /// <summary>
            /// Calls GetPresentationActive with its non-throwing default. If that yields null, the
            /// ?. makes the result null instead of throwing.
            /// </summary>
            public static string GetTemplateNameActive(this HostPp host)
            {
                var pres = host.GetPresentationActive();

                return pres?.GetTemplateName();
            }

            public static Selection GetSelection(this HostPp context, bool throwIfNull = true) =>
                context.Application.GetSelection(throwIfNull);
            public static PpSelectionType GetSelectionType(this HostPp context) =>
            context.Application.GetSelectionType();

            public static SlideRange GetSlideRangeSelected(this HostPp context, bool throwIfNull=true) =>
                context.Application.GetSlideRangeSelected(throwIfNull);

            public static Slide[] GetSlidesSelected(this HostPp context, bool throwIfNull = true) =>
                context.Application.GetSlidesSelected(throwIfNull);

            public static Slide GetSlideActive(this HostPp context, bool throwIfNull = true) =>
                context.Application.GetSlideActive(throwIfNull);

            public static ShapeRange GetShapesSelection(this HostPp context, bool throwIfNull = true) =>
                context.Application.GetShapesSelection(throwIfNull);
        
            /// <summary>
            /// The public name says "selected single", but the call goes to GetShapeActive on
            /// Application.
            /// </summary>
            public static Shape GetShapeSelectedSingle(this HostPp context, bool throwIfNull = true) =>
                context.Application.GetShapeActive(throwIfNull);
        
            public static Shape GetShapeSelectedInner(this HostPp context, bool throwIfNull = true) =>
                context.Application.GetShapeSelectedInner(throwIfNull);
        
            public static IEnumerable<TextRange2> GetParagraphsSelected(this HostPp context, bool @throw = true) =>
                context.Application.GetSelectedParagraphs(@throw);

            /// <summary>
            /// Reads the active window again after the pane activation, so the zoom calls act on
            /// the window in its new state.
            /// </summary>
            public static void UpdateScreen(this Application app)
            {
                var wnd = app.ActiveWindow;
                // In normal view with more than one pane, the second pane is activated before the
                // zoom is changed. With one pane, or in any other view, the pane is left as it is.
                if (wnd.ViewType == PpViewType.ppViewNormal && wnd.Panes.Count > 1)
                    wnd.Panes[2].Activate();

                // Read before the zoom change so the original fit state can be restored
                // afterwards.
                var zoomToFit = app.ActiveWindow.View.ZoomToFit;
                // Example: at zoom 80 the view drops to 75 and then returns to 80 in the else
                // branch. If fit was on, fit is switched back on instead of adding 5.
                app.ActiveWindow.View.Zoom = app.ActiveWindow.View.Zoom - 5;
                if (zoomToFit == MsoTriState.msoTrue)
                {
                    app.ActiveWindow.View.ZoomToFit = MsoTriState.msoTrue;
                }
                else
                {
                    app.ActiveWindow.View.Zoom = app.ActiveWindow.View.Zoom + 5;
                }
            }

            /// <summary>
            /// Unlike UpdateScreen, this always ends with zoom-to-fit on, whatever the window's
            /// earlier zoom or fit state was.
            /// </summary>
            public static void UpdateScreenViaFit(this Application app)
            {
                var wnd = app.ActiveWindow;
                if (wnd.ViewType == PpViewType.ppViewNormal && wnd.Panes.Count > 1)
                    wnd.Panes[2].Activate();

                // Fit is switched off first so that the manual zoom below takes effect before fit
                // is turned on again. Example: 66 becomes 56, then fit recomputes the zoom.
                app.ActiveWindow.View.ZoomToFit = MsoTriState.msoFalse;
                app.ActiveWindow.View.Zoom = app.ActiveWindow.View.Zoom - 10;
                app.ActiveWindow.View.ZoomToFit = MsoTriState.msoTrue;
            }
    }
}
