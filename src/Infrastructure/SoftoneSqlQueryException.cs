/*
 * Wraps a failed query's exception, keeping its message and the SqlQueryInfo of that run. The
 * serialization constructor leaves QueryInfo null.
 */
using FenreNix.Infrastructure;
using System;
using System.Runtime.Serialization;

namespace Infrastructure
{
  [Serializable]
  public class SoftoneSqlQueryException : Exception
  {
    public SoftoneSqlQueryException(Exception inner, SqlQueryInfo queryInfo) : base(inner.Message, inner)
    {
      QueryInfo = queryInfo;
    }

    protected SoftoneSqlQueryException(SerializationInfo info, StreamingContext context) : base(info, context) { }

    public SqlQueryInfo QueryInfo { get; }
  }
}
