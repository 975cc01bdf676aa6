/*
 * Stores SqlQueryInfo entries and returns them as a read-only list.
 */
using FenreNix.Infrastructure;
using System.Collections.Generic;

namespace Infrastructure
{
    public interface ISqlQueryInfoRepository
    {
        IReadOnlyList<SqlQueryInfo> GetAll();
        void Add(SqlQueryInfo queryInfo);
    }
}
