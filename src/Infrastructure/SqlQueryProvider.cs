/*
 * Loads named SQL statements from CustomStatements.txt in the application folder. It fills in date
 * and company placeholders, splits the text into named queries, and returns the ones the mappings
 * enable. In GetSqlQueries, three sections hold software metadata rather than SQL. Their text is
 * checked and written to the configuration's ParamsModel as a side effect. The scan-error methods
 * take the same format-and-split path. All three methods need the Softone service to be set
 * already, because they read the connection's CompanyId and AccSchema.
 */
using FenreNix.Infrastructure;
using Softone;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace Infrastructure
{
  public class SqlQueryProvider : ISqlQueryProvider
  {
    private readonly ISoftoneServiceProvider softoneServiceProvider;
    private readonly ISqlQueryMappings sqlQueryMappings;
    /// <summary>
    /// Stays null when the two-argument constructor is used.
    /// </summary>
    private IConfigurationProvider configurationProvider;

    public SqlQueryProvider(ISoftoneServiceProvider softoneServiceProvider, ISqlQueryMappings sqlQueryMappings)
    {
      this.sqlQueryMappings = sqlQueryMappings;
      this.softoneServiceProvider = softoneServiceProvider;
    }

    public SqlQueryProvider(ISoftoneServiceProvider softoneServiceProvider, ISqlQueryMappings sqlQueryMappings, IConfigurationProvider configurationProvider) : this(softoneServiceProvider, sqlQueryMappings)
    {
      this.configurationProvider = configurationProvider;
    }

    public IConfigurationProvider ConfigurationProvider
    {
      get
      {
        return configurationProvider;
      }
    }

    public IEnumerable<SqlQuery> GetSqlQueries()
    {
      var mappings = sqlQueryMappings.GetMappings();
      int Year = DateTime.Now.Year;
      // month1 and month2 are both the current month and fill {0} and {1}; Year fills {2}.
      int month1 = DateTime.Now.Month;
      int month2 = DateTime.Now.Month;
      var connectionInfo = softoneServiceProvider.SoftoneService.CommonOperations.GetConnectionInfo();
      // AccSchema fills {4} and CompanyId fills {3} in the statement text.
      var branchId = connectionInfo.AccSchema;
      var companyId = connectionInfo.CompanyId;

      var strsqls = "";
      var fileName = "CustomStatements.txt";
      // The file is looked up in the application base directory, not in the current working
      // directory.
      var filePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, fileName);
      bool isCustomQuery = false;
      if (File.Exists(filePath))
      {
        isCustomQuery = true;
        strsqls = File.ReadAllText(filePath);
      }
      // A missing file and an empty file both stop here, before any query is built.
      if (String.IsNullOrEmpty(strsqls))
      {
        throw new Exception("Eroare determinare intructiuni selectie date!");
      }

      // Both bounds are today's date as SQL DATEFROMPARTS text and fill {5} and {6}. Numbers
      // appear without leading zeros, for example month 3 as 3.
      string fromDate = string.Format("DATEFROMPARTS({0}, {1}, {2})", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
      string toDate = string.Format("DATEFROMPARTS({0}, {1}, {2})", DateTime.Now.Year, DateTime.Now.Month, DateTime.Now.Day);
      // Literal braces in the file must be doubled as {{ or }}, or string.Format throws
      // FormatException. A placeholder index above 6 also throws.
      var combinedQuery = string.Format(strsqls, month1, month2, Year, companyId, branchId, fromDate, toDate);
      var queries = GetNamedSQL(combinedQuery);

      // Reaching this point means the file was read, so these metadata checks run on every call
      // that gets this far.
      if (isCustomQuery)
      {
        // Contains is ordinal and case-sensitive, so only these exact spellings are rejected.
        string[] searches = { "SoftOne", "Soft1", "Softone Technollogies" };

        // The section's text after *** is the value, not SQL. When several sections share the
        // name, the first one wins.
        var entry = queries.Where(x => x.Name.Trim() == "SoftwareCompanyName").FirstOrDefault();
        if (entry == null)
        {
          throw new Exception("Eroare determinare intructiuni selectie date - lipsa sectiune SoftwareCompanyName!");
        }
        if (String.IsNullOrEmpty(entry.Query.ToString()))
        {
          throw new Exception("Eroare determinare intructiuni selectie date - Sectiunea SoftwareCompanyName trebuie completata!");
        }
        if (searches.Any(s => entry.Query.ToString().Contains(s)))
        {
          throw new Exception("Eroare determinare intructiuni selectie date - Sectiunea SoftwareCompanyName nu trebuie sa contina cuvintele SoftOne, Soft1, Softone Technollogies!");
        }
        // Writes into the ParamsModel of the provider given to the three-argument constructor, so
        // later readers of the configuration see the value from the file.
        configurationProvider.ParamsModel.SoftwareCompanyName = entry.Query.ToString().Trim();

        // SoftwareID gets the same three checks, missing, empty and forbidden words, before being
        // stored.
        entry = queries.Where(x => x.Name.Trim() == "SoftwareID").FirstOrDefault();
        if (entry == null)
        {
          throw new Exception("Eroare determinare intructiuni selectie date - lipsa sectiune SoftwareID!");
        }
        if (String.IsNullOrEmpty(entry.Query.ToString()))
        {
          throw new Exception("Eroare determinare intructiuni selectie date - Sectiunea SoftwareID trebuie completata!");
        }
        if (searches.Any(s => entry.Query.ToString().Contains(s)))
        {
          throw new Exception("Eroare determinare intructiuni selectie date - Sectiunea SoftwareID nu trebuie sa contina cuvintele SoftOne, Soft1, Softone Technollogies!");
        }
        configurationProvider.ParamsModel.SoftwareID = entry.Query.ToString().Trim();

        // SoftwareVersion gets the same three checks before being stored.
        entry = queries.Where(x => x.Name.Trim() == "SoftwareVersion").FirstOrDefault();
        if (entry == null)
        {
          throw new Exception("Eroare determinare intructiuni selectie date - lipsa sectiune SoftwareVersion!");
        }
        if (String.IsNullOrEmpty(entry.Query.ToString()))
        {
          throw new Exception("Eroare determinare intructiuni selectie date - Sectiunea SoftwareVersion trebuie completata!");
        }
        if (searches.Any(s => entry.Query.ToString().Contains(s)))
        {
          throw new Exception("Eroare determinare intructiuni selectie date - Sectiunea SoftwareVersion nu trebuie sa contina cuvintele SoftOne, Soft1, Softone Technollogies!");
        }
        configurationProvider.ParamsModel.SoftwareVersion = entry.Query.ToString().Trim();
      }

      // No mapping lists the metadata section names, so those sections drop out here. For example,
      // a section named customers is kept only because the MustRun header list names none like it,
      // so it is dropped too. The filter is deferred and runs when the caller enumerates it.
      return queries.Where(x => mappings.Any(m => m.MustRun && m.SqlTableNames.Contains(x.Name, StringComparer.InvariantCultureIgnoreCase)));
    }

    public IEnumerable<SqlQuery> GetSqlQueriesScanErrors()
    {
      int Year = DateTime.Now.Year;
      int month1 = DateTime.Now.Month;
      int month2 = DateTime.Now.Month;
      var connectionInfo = softoneServiceProvider.SoftoneService.CommonOperations.GetConnectionInfo();
      var branchId = connectionInfo.AccSchema;
      var companyId = connectionInfo.CompanyId;

      var strsqls = "";
      if (String.IsNullOrEmpty(strsqls))
      {
        throw new Exception("Eroare determinare intructiuni selectie date scanare erori!");
      }
      var combinedQuery = string.Format(strsqls, month1, month2, Year, companyId, branchId);
      var queries = GetNamedSQL(combinedQuery);
      // Keeps only sections whose text contains SELECT in any case.
      return queries.Where(x => x.Query.ToUpper().Contains("SELECT"));
    }
    public IEnumerable<SqlQuery> GetSqlQueriesScanErrorsDetails()
    {

      int Year = DateTime.Now.Year;
      int month1 = DateTime.Now.Month;
      int month2 = DateTime.Now.Month;
      var connectionInfo = softoneServiceProvider.SoftoneService.CommonOperations.GetConnectionInfo();
      var branchId = connectionInfo.AccSchema;
      var companyId = connectionInfo.CompanyId;

      var strsqls = "";
      if (String.IsNullOrEmpty(strsqls))
      {
        throw new Exception("Eroare determinare intructiuni selectie date scanare erori - detalii!");
      }
      var combinedQuery = string.Format(strsqls, month1, month2, Year, companyId, branchId);
      var queries = GetNamedSQL(combinedQuery);
      return queries.Where(x => x.Query.ToUpper().Contains("SELECT"));
    }
    /// <summary>
    /// Splits the text on --- into sections, then each section on *** into a name and SQL, dropping
    /// empty pieces. Example: "A***SELECT 1---SELECT 2" gives query A with "SELECT 1", then "SQL 2"
    /// with "SELECT 2". Unnamed sections are numbered by their 1-based position. Whitespace-only
    /// pieces are not empty, so a trailing newline after the last --- becomes its own numbered
    /// query.
    /// </summary>
    private List<SqlQuery> GetNamedSQL(string strsqls)
    {
      List<SqlQuery> queries = new List<SqlQuery>();
      var qs = strsqls.Split(new string[] { "---" }, StringSplitOptions.RemoveEmptyEntries);

      for (int i = 0; i < qs.Length; i++)
      {
        var sqls = qs[i].Split(new string[] { "***" }, StringSplitOptions.RemoveEmptyEntries);
        string name = string.Empty;
        string sql = string.Empty;

        // Happens only when a section holds nothing but *** markers. The skipped index still
        // counts toward later numbers.
        if (sqls.Length == 0)
          continue;
        if (sqls.Length == 1)
        {
          // A single piece is kept untrimmed. "***SELECT 1" also lands here, because the empty
          // name piece is dropped.
          sql = sqls[0];
        }
        if (sqls.Length == 2)
        {
          name = sqls[0].Trim();
          sql = sqls[1].Trim();
        }
        // A section with three or more pieces matches neither branch above, so it gets a numbered
        // name and an empty query.
        var sn = new SqlQuery
        {
          Name = string.IsNullOrEmpty(name) ? string.Format("SQL {0}", i + 1) : name,
          Query = sql,
        };
        queries.Add(sn);
      }

      return queries;
    }
  }
}
