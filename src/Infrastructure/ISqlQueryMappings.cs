/*
 * Supplies the set of SqlQueryMapping entries.
 */
using System.Collections.Generic;

namespace Infrastructure
{
    public interface ISqlQueryMappings
    {
        IEnumerable<SqlQueryMapping> GetMappings();
    }
}
