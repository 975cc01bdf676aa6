/*
 * Holds one log entry read back from the log file: timestamp, level, logger name, message and an
 * exception buffer that grows as continuation lines arrive. ToString returns only the Lines
 * buffer, which starts empty.
 */
using System;
using System.Text;

namespace FenreNix.Infrastructure.Logging
{
    public class Log
    {
        public DateTime DateTime { get; set; }

        public string Level { get; set; }

        public string LoggerName { get; set; }

        public string Message { get; set; }

        public StringBuilder Exception { get; set; }

        public StringBuilder Lines { get; }

        public Log()
        {
            Lines = new StringBuilder();
        }

        public override string ToString()
        {
            return Lines.ToString();
        }
    }
}
