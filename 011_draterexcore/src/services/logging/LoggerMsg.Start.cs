/*
 * LoggerMsg's Start writes the text as an ordinary INFO entry.
 */
using draterex.infra.services.logging;

namespace draterex.core.services.logging
{
    partial class LoggerMsg
    {
        public void Start(string text) => Write(text, LogLevel.INFO);
    }
}
