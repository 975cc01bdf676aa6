/*
 * Starts the WinForms application and logs its start, its end and any top-level error. It runs the
 * main form's Autorun task under a message loop that exits once the task completes, whether it
 * succeeds or fails. ObjectFactory lazily creates one Logger and returns that same instance on
 * every later call. Program keeps the UI thread and the main form in static fields; the form is
 * built during static initialization, before Main runs.
 */
using FenreNix.Common;
using FenreNix.Forms;
using FenreNix.Infrastructure;
using FenreNix.Infrastructure.Logging;
using System;
using System.Threading;
using System.Threading.Tasks;
using System.Windows.Forms;
using ILogger = FenreNix.Common.ILogger;

namespace FenreNix
{
    public static class ObjectFactory
    {
        private static ILogger _logger;

        /// <summary>
        /// The first call creates the Logger and later calls return the stored instance; nothing
        /// resets _logger.
        /// </summary>
        public static ILogger CreateLogger()
        {
            if (_logger == null)
            {
                _logger = new Logger();
            }
            return _logger;
        }
    }

    public static class Program
    {
        public static Thread _UIThread;
        public static MainForm _Main = new MainForm();
        public static ConfigurationArguments _configurationArguments;

        [STAThread]
        public static void Main(string[] args)
        {
            // This logger is a local NLogLogger, separate from the instance that ObjectFactory
            // hands out.
            var logger = new NLogLogger<string>();
            try
            {
                _UIThread = Thread.CurrentThread;

                logger.Info("*********************************************************************");
                logger.Info("Program : Main() START");
                string sParm = string.Join(" ", args);
                if (!string.IsNullOrEmpty(sParm)) logger.Info("Program : Main() START : " + sParm);

                // Blocks until the main form's work is done. The message loop runs while it waits, so
                // the work's awaits resume on this STA thread, and its error reaches the catch below.
                var autorun = _Main.Autorun();
                // FromCurrentSynchronizationContext throws when the thread has no synchronization
                // context. The continuation calls ExitThread whether Autorun ran to completion or
                // faulted, so Application.Run below always returns once the task ends.
                autorun.ContinueWith(task => Application.ExitThread(), TaskScheduler.FromCurrentSynchronizationContext());
                Application.Run();
                // GetResult rethrows the task's own exception without wrapping it in an
                // AggregateException, so mex.Message below is the original message.
                autorun.GetAwaiter().GetResult();

                logger.Info("Program : Main() END");
            }
            catch (Exception mex)
            {
                // Only the message is logged, not the stack trace. The exception is swallowed, so
                // Main returns normally after the finally block.
                logger.Info("Program : Main() ERROR : " + mex.Message);
            }
            finally
            {
                logger.Info("Program : Main() FINALLY");
                logger.Info("*********************************************************************");
            }
        }

    }
}
