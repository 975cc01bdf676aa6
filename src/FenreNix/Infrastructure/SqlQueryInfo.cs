/*
 * Pairs a named SQL text with the outcome of one run: the start time is taken at construction, the
 * end time is optional, and an error string and success flag record the result. ElapsedTime is
 * zero until EndTime is set, e.g. start 10:00:00 and end 10:00:02 give two seconds.
 */
using System;

namespace FenreNix.Infrastructure
{
    public class SqlQuery
    {
        public string Name { get; set; }
        public string Query { get; set; }
    }

    public class SqlQueryInfo
    {
        public SqlQuery Query { get; }

        public SqlQueryInfo(SqlQuery query)
        {
            this.Query = query;
            this.StartTime = DateTime.Now;
        }

        public string Error { get; set; }
        public DateTime StartTime { get; set; }
        public DateTime? EndTime { get; set; }
        public TimeSpan ElapsedTime
        {
            get
            {
                if (!this.EndTime.HasValue)
                {
                    return TimeSpan.Zero;
                }
                return this.EndTime.Value - this.StartTime;
            }
        }
        public bool Success { get; set; }
    }
}
