/*
 * Round-trips log lines. It configures NLog from LoggerManager.GetConfig(true), then writes an
 * error with an exception and an info line through NLogLogger. It then reads every entry back with
 * LogParser and keeps only those starting with a fresh marker, which keeps entries from earlier
 * runs in the same log out of the result.
 */
using FenreNix.Infrastructure.Logging;
using System;
using System.Linq;
using Xunit;

namespace FenreNix.Tests
{
    public class LogTests
    {
        [Fact]
        public void Lines_written_through_NLogLogger_are_read_back_as_entries()
        {
            NLog.LogManager.Configuration = LoggerManager.GetConfig(true);
            var logger = new NLogLogger<LogTests>();
            // The "N" format gives 32 hex digits with no dashes, so the marker is unique to this
            // run.
            string marker = Guid.NewGuid().ToString("N");
            try
            {
                throw new InvalidOperationException("boom");
            }
            catch (Exception ex)
            {
                logger.Error(ex, marker + " failed");
            }
            logger.Info(marker + " next");

            var entries = new LogParser().Parse().Where(log => log.Message.StartsWith(marker)).ToList();

            Assert.Equal(new[] { "ERROR", "INFO" }, entries.Select(log => log.Level));
            Assert.Equal(new[] { "LogTests", "LogTests" }, entries.Select(log => log.LoggerName));
            Assert.StartsWith("System.InvalidOperationException: boom", entries[0].Exception.ToString());
            Assert.Contains("Lines_written_through_NLogLogger_are_read_back_as_entries", entries[0].Exception.ToString());
            // An entry logged without an exception still has a non-null Exception whose text is
            // empty.
            Assert.Equal("", entries[1].Exception.ToString());
        }
    }
}
