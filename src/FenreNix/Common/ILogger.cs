/*
 * Declares a minimal logging contract with one method that takes a message string.
 */
namespace FenreNix.Common
{
    public interface ILogger
    {
        void Log(string message);
    }
}
