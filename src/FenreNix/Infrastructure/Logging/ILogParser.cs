/*
 * Turns a log source into a sequence of Log entries.
 */
using FenreNix.Infrastructure;
using System.Collections.Generic;

namespace FenreNix.Infrastructure.Logging
{
    public interface ILogParser
    {
        IEnumerable<Log> Parse();
    }
}
