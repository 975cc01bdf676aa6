/*
 * Supplies three groups of SQL queries and exposes the configuration provider it relies on.
 */
using FenreNix.Infrastructure;
using System.Collections.Generic;

namespace Infrastructure
{
    public interface ISqlQueryProvider
    {
        IEnumerable<SqlQuery> GetSqlQueries();
        /// <summary>
        /// The scan-errors queries are returned separately from the general ones.
        /// </summary>
        IEnumerable<SqlQuery> GetSqlQueriesScanErrors();
        IEnumerable<SqlQuery> GetSqlQueriesScanErrorsDetails();
        IConfigurationProvider ConfigurationProvider { get; }
    }
}
