/*
 * Routes an exception to logging and user messages by its type, after passing the control id to
 * Log.Collect at INFO level. A user cancellation produces nothing further, and a warning shows a
 * warning box without logging. Any other exception is logged and shown as an error unless hideInfo
 * is set.
 */
using draterex.infra.services.logging;
using draterex.infra.services.Message;
using System;

namespace draterex.infra.exceptions
{
    public static class ExceptionInspector
    {
        public static void Inspect(
            this Exception e,
            string controlId,
            bool hideInfo = false)
        {
            Log.Collect("controlId: " + controlId, LogLevel.INFO);

            if (e is AppException)
            {
                if (e is AppExceptionUserCancelAction)
                {

                }
                else if (e is AppExceptionWarning)
                {
                    Msg.Warning(e.Message);
                }
                else
                {
                    Log.Error(e);
                    if (!hideInfo) Msg.Error(e.Message);
                }
            }
            else
            {
                // A NotImplementedException is still shown but is not logged.
                if (!(e is NotImplementedException))
                {
                    Log.Error(e);
                }

                if (!hideInfo) Msg.Error(e.Message);
            }
        }
    }
}
