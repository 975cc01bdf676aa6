namespace FenreNix.Common
{
    /// <summary>
    /// The single-level logger: each message becomes one Info line through NLog.
    /// </summary>
    public class Logger : ILogger
    {
        private readonly NLog.Logger logger = NLog.LogManager.GetLogger(nameof(Logger));

        public void Log(string message)
        {
            logger.Info(message);
        }
    }
}
