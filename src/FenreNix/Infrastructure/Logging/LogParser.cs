/*
 * Reads the application log file and turns each pipe-delimited line into a Log entry. A line that
 * does not split into five fields is appended to the previous entry's exception text, which is how
 * multi-line stack traces stay attached to their entry. Lines that fail to parse are dropped
 * silently.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Text;

namespace FenreNix.Infrastructure.Logging
{
    public class LogParser : ILogParser
    {
        private string[] WriteSafeReadAllLines(String path)
        {
            // FileShare.ReadWrite lets the read succeed while another handle, such as the file
            // logger, still has the file open for writing.
            using (var csv = new FileStream(path, FileMode.Open, FileAccess.Read, FileShare.ReadWrite))
            using (var sr = new StreamReader(csv, Encoding.UTF8))
            {
                List<string> file = new List<string>();
                while (!sr.EndOfStream)
                {
                    file.Add(sr.ReadLine());
                }

                return file.ToArray();
            }
        }

        public IEnumerable<Log> Parse()
        {
            var fileName = LoggerManager.LogFileName;

            var lines = WriteSafeReadAllLines(fileName);

            List<Log> logs = new List<Log>();
            Log log = null;

            foreach (var line in lines)
            {
                try
                {
                    var parts = line.Split('|');
                    // A line without exactly five fields, such as a stack trace line or a message
                    // that itself contains a pipe, joins the current entry; before any entry
                    // exists it falls through to parsing, where it usually throws and is skipped
                    // by the empty catch.
                    if (parts.Length != 5 && log != null)
                    {
                        log.Exception.AppendLine(line);
                        continue;
                    }

                    // Parsed with the current culture, so it must read back the date format that
                    // the logger wrote.
                    DateTime dateTime = DateTime.Parse(parts[0]);
                    log = new Log
                    {
                        DateTime = dateTime,
                        Level = parts[1],
                        LoggerName = parts[2],
                        Message = parts[3],
                        Exception = new StringBuilder(parts[4])
                    };

                    logs.Add(log);
                }
                catch
                {
                }
            }

            return logs;
        }
    }
}
