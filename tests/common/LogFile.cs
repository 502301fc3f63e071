using System.IO;
using draterex.infra.services.logging;

namespace draterex.tests.common
{
    /// <summary>The process log as written so far, read while the logger still holds it open.</summary>
    public static class LogFile
    {
        public static string Text()
        {
            using (var stream = new FileStream(Log.LoggerFullFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                return reader.ReadToEnd();
        }
    }
}
