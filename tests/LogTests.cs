/*
 * Checks that a log set to Warning writes Fatal and Warning entries to the daily file and drops
 * Info and Verbose ones.
 */
using System;
using System.IO;
using Bririrex.KeFirma.Core;
using Xunit;

namespace KeFirma.Tests
{
    public class LogTests
    {
        [Fact]
        public void WarningLevelWritesErrorsAndWarningsOnly()
        {
            // A fresh GUID marks this run's lines, because the daily file may already hold other
            // entries.
            string marker = Guid.NewGuid().ToString();
            var log = new KeFirmaLog(KeFirmaLogLevels.Warning);

            log.WriteLog(KeFirmaLogLevels.Fatal, marker + " errore");
            log.WriteLog(KeFirmaLogLevels.Warning, marker + " avviso");
            log.WriteLog(KeFirmaLogLevels.Info, marker + " info");
            log.WriteLog(KeFirmaLogLevels.Verbose, marker + " debug");

            string logFile = Path.Combine(Path.GetDirectoryName(typeof(KeFirmaLog).Assembly.Location), "logs",
                DateTime.Now.ToString("yyyyMMdd") + " - kefirmaclient.txt");
            string text = File.ReadAllText(logFile);
            // Fatal appears under the ERROR label. Labels are padded to one width, so WARNING has
            // no space before its dash.
            Assert.Contains("ERROR  - " + marker + " errore", text);
            Assert.Contains("WARNING- " + marker + " avviso", text);
            Assert.DoesNotContain(marker + " info", text);
            Assert.DoesNotContain(marker + " debug", text);
        }
    }
}
