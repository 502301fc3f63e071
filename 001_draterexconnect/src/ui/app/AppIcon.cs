/*
 * Shows and manages the tray icon. The container builds it with an AppMenu as its context menu. It
 * switches between the signed-in and signed-out icons when a user is loaded. A left click opens
 * the menu beside the cursor.
 */
using draterex.connect.Properties;
using draterex.core.account.contracts;
using draterex.utils.pinvoke;
using System;
using System.ComponentModel.Composition;
using System.Drawing;
using draterex.infra.services.logging;
using System.Windows.Forms;

namespace draterex.connect.ui.app
{
    /// <summary>
    /// Exported so the container can build it; constructing it makes the tray icon appear, and
    /// disposing the container removes it.
    /// </summary>
    [Export]
    internal class AppIcon : IDisposable
    {
        private readonly NotifyIcon _trayIcon = null;

        [ImportingConstructor]
        public AppIcon(AppMenu appMenu)
        {
            _trayIcon = new NotifyIcon()
            {
                Text = "Landera Connect",
                Icon = Resources.icon_app_signed_out,
                Visible = true
            };

            _trayIcon.MouseClick += HandleTrayIconClick;
            _trayIcon.ContextMenuStrip = appMenu;
        }

        public void OnUserLoaded(UserInfo user) => _trayIcon.Icon = user != null ? Resources.icon_app_signed_in : Resources.icon_app_signed_out;

        public void Dispose() => _trayIcon.Dispose();

        private void HandleTrayIconClick(object sender, MouseEventArgs e)
        {
            // NotifyIcon already opens its ContextMenuStrip on a right click, so only left clicks
            // are handled here.
            if (e.Button != MouseButtons.Left) return;

            try
            {
                User32.SetForegroundWindow(_trayIcon.ContextMenuStrip.Handle);
                // Puts the menu's right edge 4 pixels past the cursor and its top 4 pixels below
                // it. For example, a cursor at (800, 600) and a width of 150 give (654, 604).
                var pos = new Point(Control.MousePosition.X - _trayIcon.ContextMenuStrip.Width + 4, Control.MousePosition.Y + 4);
                _trayIcon.ContextMenuStrip.Show(pos);

            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
