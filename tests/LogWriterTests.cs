/*
 * Expects a LogWriter created with true to append each line to its file, and one created with
 * false to leave no file at all.
 */
using System.IO;
using App;
using Xunit;

namespace Tests
{
    public class LogWriterTests : TempFolder
    {
        [Fact]
        public void AnActiveLogAppendsLinesAndAnInactiveOneWritesNothing()
        {
            LogWriter log = new LogWriter(PathOf("active.log"), true);
            log.WriteLogLine("first");
            log.WriteLogLine("second");
            new LogWriter(PathOf("inactive.log"), false).WriteLogLine("first");

            Assert.Equal(new[] { "first", "second" }, File.ReadAllLines(PathOf("active.log")));
            Assert.False(File.Exists(PathOf("inactive.log")));
        }
    }
}
