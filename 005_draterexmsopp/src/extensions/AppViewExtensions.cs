/*
 * Sorts PowerPoint view types into master and normal, and reads the view type of the active window
 * or one of its panes. The zoom helpers force a redraw by changing the active view's zoom and then
 * restoring it, after activating pane 2 in Normal view so the change lands there.
 */
using System;
using System.Linq;
using Microsoft.Office.Interop.PowerPoint;
using Microsoft.Office.Core;

namespace draterex.mso.pp.extensions
{
	public static class AppViewExtensions
	{
		/// <summary>
		/// Any view type not in this list counts as normal, so IsNormalViewType and
		/// IsMasterViewType always give opposite answers.
		/// </summary>
		private static PpViewType[] MasterViews = new PpViewType[]
		{
			PpViewType.ppViewHandoutMaster,
			PpViewType.ppViewMasterThumbnails,
			PpViewType.ppViewNotesMaster,
			PpViewType.ppViewSlideMaster,
			PpViewType.ppViewTitleMaster,
		};

		public static bool IsNormalViewType(this PpViewType viewType)
		{
			return !MasterViews.Contains(viewType);
		}

		public static bool IsMasterViewType(this PpViewType viewType)
		{
			return MasterViews.Contains(viewType);
		}

		public static PpViewType GetViewTypePp(this Application app)
		{
			return app.ActiveWindow.ViewType;
		}

		/// <summary>
		/// If reading pane paneIndex throws, for example when the window has fewer panes, the
		/// active pane's view type is used instead.
		/// </summary>
		public static PpViewType GetViewTypePane(this Application app, int paneIndex = 2)
		{
			try
			{
				return app.ActiveWindow.Panes[paneIndex].ViewType;
			}
			catch (Exception)
			{
				return app.GetViewTypePaneActive();
			}
		}

		public static PpViewType GetViewTypePaneActive(this Application app)
		{
			return app.ActiveWindow.ActivePane.ViewType;
		}

		public static void UpdateScreenByZoom(this Application app)
		{
			var aw = app.ActiveWindow;

			if (aw.ViewType == PpViewType.ppViewNormal && aw.Panes.Count > 1)
				aw.Panes[2].Activate();

			// Zooms out by 5 and back: with ZoomToFit on, setting fit again restores the fitted
			// size; otherwise 80 becomes 75 and then 80 again.
			var fit = app.ActiveWindow.View.ZoomToFit;
			app.ActiveWindow.View.Zoom = app.ActiveWindow.View.Zoom - 5;
			if (fit == MsoTriState.msoTrue)
			{
				app.ActiveWindow.View.ZoomToFit = MsoTriState.msoTrue;
			}
			else
			{
				app.ActiveWindow.View.Zoom = app.ActiveWindow.View.Zoom + 5;
			}
		}

		public static void UpdateScreenByZoomToFit(this Application app)
		{
			var aw = app.ActiveWindow;
			if (aw.ViewType == PpViewType.ppViewNormal && aw.Panes.Count > 1)
				aw.Panes[2].Activate();
			// Fit is switched off so the manual change of 10 takes effect, then switched back on
			// to refit.
			app.ActiveWindow.View.ZoomToFit = MsoTriState.msoFalse;
			app.ActiveWindow.View.Zoom = app.ActiveWindow.View.Zoom - 10;
			app.ActiveWindow.View.ZoomToFit = MsoTriState.msoTrue;
		}
}
}
