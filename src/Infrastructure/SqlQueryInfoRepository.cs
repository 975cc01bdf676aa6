/*
 * Keeps every SqlQueryInfo in the order added, duplicates included. GetAll returns a copy, so
 * later Adds do not change a list already handed out.
 */
using FenreNix.Infrastructure;
using System.Collections.Generic;
using System.Linq;

namespace Infrastructure
{
  public class SqlQueryInfoRepository : ISqlQueryInfoRepository
  {
    private List<SqlQueryInfo> sqlQueryInfos;

    public SqlQueryInfoRepository()
    {
      sqlQueryInfos = new List<SqlQueryInfo>();
    }

    public void Add(SqlQueryInfo queryInfo)
    {
      sqlQueryInfos.Add(queryInfo);
    }

    public IReadOnlyList<SqlQueryInfo> GetAll()
    {
      return sqlQueryInfos.ToList();
    }
  }
}
