using System.IO;
using draterex.infra.services.logging;
using Xunit;

namespace draterex.tests.foundation
{
    /// <summary>
    /// "Show log" opens Log.LoggerFullFilePath: it must be the file the process writes to.
    /// </summary>
    public class LogTests
    {
        [Fact]
        public void ShowLogPathIsTheFileBeingWritten()
        {
            Log.Init("draterex.tests.log");
            Log.Info("info line {0}");
            Log.Error("failed", new IOException("disk gone"));

            string text;
            using (var stream = new FileStream(Log.LoggerFullFilePath, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var reader = new StreamReader(stream))
                text = reader.ReadToEnd();

            Assert.EndsWith("draterex.tests.log", Log.LoggerFullFilePath);
            Assert.Contains("[INFO]: info line {0}", text);
            Assert.Contains("[ERROR]: failed", text);
            Assert.Contains("disk gone", text);
        }
    }
}
