using System.IO;
using draterex.infra.services.logging;
using draterex.tests.common;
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

            var text = LogFile.Text();

            Assert.EndsWith("draterex.tests.log", Log.LoggerFullFilePath);
            Assert.Contains("[INFO]: info line {0}", text);
            Assert.Contains("[ERROR]: failed", text);
            Assert.Contains("disk gone", text);
        }
    }
}
