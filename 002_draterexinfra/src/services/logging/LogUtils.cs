using System;

namespace draterex.infra.services.logging
{
    public static class LogUtils
    {
        private const string DatetimeFormat = "yyyy-MM-dd HH:mm:ss.fff";

        /// <summary>
        /// Gives "2024-01-31 12:00:00.000 [INFO]: text".
        /// </summary>
        public static string FormatWithLevel(string text, LogLevel level)
        {
            return DateTime.Now.ToString(DatetimeFormat) + " [" + level + "]: " + text;
        }
    }
}
