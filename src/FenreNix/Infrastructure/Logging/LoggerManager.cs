/*
 * Builds the NLog configuration: a UTF-8 file target and a colored console target share one
 * pipe-separated layout, and both receive Trace and above when verbose is true, Info and above
 * otherwise. The file path is a public static field, so LogParser reads the same file written
 * here. Verbose mode also adds Trace and Debug row colors; Error and Warn colors are added in
 * every case.
 */
using System.IO;
using System.Text;
using NLog;
using NLog.Config;
using NLog.Conditions;
using NLog.Layouts;
using NLog.Targets;

namespace FenreNix.Infrastructure.Logging
{
    public static class LoggerManager
    {
        /// <summary>
        /// Sits in the executable's base directory and is named after the root namespace, giving
        /// FenreNix.log.
        /// </summary>
        public static string LogFileName = Path.Combine(System.AppDomain.CurrentDomain.BaseDirectory, nameof(FenreNix) + ".log");


        public static LoggingConfiguration GetConfig(bool verbose)
        {
            var config = new LoggingConfiguration();

            // The five pipe-separated fields are date, uppercase level, logger, message and
            // exception text; LogParser splits on the same five fields, and exception text
            // spanning several lines becomes continuation lines.
            var logfile = new FileTarget("logfile")
            {
                FileName = LogFileName,
                Encoding = Encoding.UTF8,
                Layout =
                    "${longdate}|${level:uppercase=true}|${logger}|${message}|${exception:format=toString,Data:maxInnerExceptionLevel=10}"

            };

            if (verbose)
            {
                config.AddRule(LogLevel.Trace, LogLevel.Fatal, logfile);
            }
            else
            {
                config.AddRule(LogLevel.Info, LogLevel.Fatal, logfile);
            }

            // Each condition compares one exact level, so at most one custom rule matches a row
            // and the order of the rules in the list does not change the color.
            var errorRowHightLight = new ConsoleRowHighlightingRule()
            {
                Condition = ConditionParser.ParseExpression("level == LogLevel.Error"),
                ForegroundColor = ConsoleOutputColor.Magenta
            };

            var warnRowHightLight = new ConsoleRowHighlightingRule()
            {
                Condition = ConditionParser.ParseExpression("level == LogLevel.Warn"),
                ForegroundColor = ConsoleOutputColor.Yellow
            };

            // Default row highlighting stays enabled alongside the custom rules added below.
            var logconsole = new ColoredConsoleTarget("logconsole")
            {
                UseDefaultRowHighlightingRules = true,
                Encoding = Encoding.UTF8,
                Layout =
                            "${longdate}|${level:uppercase=true}|${logger}|${message}|${exception:format=toString,Data:maxInnerExceptionLevel=10}"
            };

            // Trace and Debug colors are added only here, because only in verbose mode do those
            // levels reach the console.
            if (verbose)
            {
                var debugRowHightLight = new ConsoleRowHighlightingRule()
                {
                    Condition = ConditionParser.ParseExpression("level == LogLevel.Debug"),
                    ForegroundColor = ConsoleOutputColor.Black,
                    BackgroundColor = ConsoleOutputColor.Green
                };

                var traceRowHightLight = new ConsoleRowHighlightingRule()
                {
                    Condition = ConditionParser.ParseExpression("level == LogLevel.Trace"),
                    ForegroundColor = ConsoleOutputColor.Black,
                    BackgroundColor = ConsoleOutputColor.Cyan
                };

                logconsole.RowHighlightingRules.Add(traceRowHightLight);
                logconsole.RowHighlightingRules.Add(debugRowHightLight);
                config.AddRule(LogLevel.Trace, LogLevel.Fatal, logconsole);
            }
            else
            {
                config.AddRule(LogLevel.Info, LogLevel.Fatal, logconsole);
            }

            logconsole.RowHighlightingRules.Add(errorRowHightLight);
            logconsole.RowHighlightingRules.Add(warnRowHightLight);

            return config;
        }
    }
}
