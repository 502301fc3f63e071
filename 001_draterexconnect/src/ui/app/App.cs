/*
 * Starts the tray application. It hooks the exit and UI-thread exception events, builds the
 * composition container from AppCatalog, resolves AppIcon so the tray icon appears, and emits the
 * start event. On exit it closes open forms, emits the shutdown event and disposes the container.
 * A failure during startup is logged and ends the app.
 */
using draterex.connect.@event;
using draterex.infra;
using System;
using System.Linq;
using System.Windows.Forms;
using draterex.infra.services.logging;
using System.Threading;

namespace draterex.connect.ui.app
{
    public class App : ApplicationContext
    {
        public App()
        {
            try
            {
                Application.ApplicationExit += HandleApplicationExit;
                Application.ThreadException += Application_ThreadException;
                // CatchException sends UI-thread exceptions to Application_ThreadException, which
                // ends the app.
                Application.SetUnhandledExceptionMode(UnhandledExceptionMode.CatchException);

                AppContainer.CreateCompositionContainer(new AppCatalog());

                AppContainer.Get<AppIcon>();

                IOnAppStarted.Emit();
                Log.Debug("Landera Connect started.");
            }
            catch (Exception ex)
            {
                Log.Error(ex);
                Application.Exit();
            }
        }

        /// <summary>
        /// Any unhandled UI-thread exception ends the app; its ApplicationExit runs the shutdown steps
        /// of a normal exit once.
        /// </summary>
        private void Application_ThreadException(object sender, ThreadExceptionEventArgs e) => Application.Exit();

        private void HandleApplicationExit(object sender, EventArgs e)
        {
            try
            {
                // The forms are copied into a list first because closing a form removes it from
                // OpenForms, and that would break the enumeration.
                var forms = Application.OpenForms.Cast<Form>().ToList();
                foreach (var form in forms) form.Close();

                IOnAppShutdown.Emit();
                AppContainer.Dispose();

                Log.Debug("Application exited.");
            }
            catch (Exception ex)
            {
                Log.Error(ex);
            }
        }
    }
}
