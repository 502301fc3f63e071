/*
 * Carries an update status and, on failure, its error message to listeners.
 */
using System;

namespace draterex.pm.version.update
{
    public class UpdateStatusEventArgs: EventArgs
    {
        public UpdateStatusEnum UpdateStatus { get; set; }
        public string Error { get; set; }
    }
}
