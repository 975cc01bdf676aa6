/*
 * Runs the configured SQL queries through the Softone service held by the service provider and
 * reports each run. Read resets the session's AuditFile and then runs the GetSqlQueries list in
 * order, passing the same parameters to each query. ReadQuery stamps each run's SqlQueryInfo,
 * stores it in the repository and raises ProgressChanged, on success and on failure alike. The
 * scan-error reads collect their results into a DataSet with one table per query. ReadXml instead
 * fills the session's AuditFile from a file.
 */
using FenreNix.Assets;
using FenreNix.Infrastructure.Logging;
using Softone;
using System;
using System.Collections.Generic;
using System.Data;
using System.IO;
using System.Xml.Serialization;

using Infrastructure.Softone.Interface;
using FenreNix.Infrastructure;

namespace Infrastructure
{
  public class SoftoneDataReader : IS1RoDataReader
  {
    private ISqlQueryProvider sqlQueryProvider;
    private readonly ISoftoneServiceProvider softoneServiceProvider;
    private readonly ISession session;
    private readonly ISqlQueryMappings sqlQueryMappings;
    private readonly ISqlQueryInfoRepository queryInfoRepository;
    private readonly ILogger<SoftoneDataReader> logger;
    public object MYTRADERID { get; private set; }

    public SoftoneDataReader(ILogger<SoftoneDataReader> logger, ISqlQueryProvider sqlQueryProvider, ISoftoneServiceProvider softoneServiceProvider,
    ISqlQueryMappings sqlQueryMappings,
      ISqlQueryInfoRepository queryInfoRepository,
      ISession session)
    {
      this.logger = logger;
      this.queryInfoRepository = queryInfoRepository;
      this.sqlQueryMappings = sqlQueryMappings;
      this.sqlQueryProvider = sqlQueryProvider;
      this.softoneServiceProvider = softoneServiceProvider;
      this.session = session;
    }

    public event EventHandler<ProgressChangedEventArgs> ProgressChanged;

    public void ReadData()
    {
      // Runs with an empty parameter array, and the returned rows are discarded.
      Read();
    }

    public void ReadDataAutorun()
    {
      Read();
    }

    /// <summary>
    /// Filter From and To are the parameters :0 and :1 of each query.
    /// </summary>
    public XTable ReadData(SoftoneFilters filter)
    {
      return Read(filter.From, filter.To);
    }

    /// <summary>
    /// Starts the session's audit file anew and runs each query; returns the rows of the last one.
    /// </summary>
    private XTable Read(params object[] parameters)
    {
      // The old AuditFile is replaced before any query runs, so it is gone even when a query later
      // fails.
      session.AuditFile = new AuditFile();
      // Stays null when the provider yields no queries.
      XTable rows = null;
      foreach (var query in sqlQueryProvider.GetSqlQueries())
      {
        // Each result overwrites the previous one. A SoftoneSqlQueryException stops the loop, so
        // later queries do not run.
        rows = ReadQuery(query, parameters);
      }
      return rows;
    }

    /// <summary>
    /// Every run is reported and kept in the query-info repository; a failure ends the read.
    /// </summary>
    private XTable ReadQuery(SqlQuery query, params object[] parameters)
    {
      var queryInfo = new SqlQueryInfo(query);
      try
      {
        var rows = softoneServiceProvider.SoftoneService.CommonOperations.GetSQLDataSet(query.Query, parameters);
        queryInfo.Success = true;
        return rows;
      }
      catch (Exception ex)
      {
        queryInfo.Error = ex.Message;
        logger.Error(ex, "SoftoneDataReader : " + query.Name);
        // The wrapper keeps the failed run's info, whose Error holds the exception message.
        throw new SoftoneSqlQueryException(ex, queryInfo);
      }
      finally
      {
        // Runs after both success and failure, and before the exception propagates. The repository
        // and the listeners therefore see every attempt, in order.
        queryInfo.EndTime = DateTime.Now;
        queryInfoRepository.Add(queryInfo);
        OnProgressChanged(new ProgressChangedEventArgs { SqlQueryInfo = queryInfo });
      }
    }

    /// <summary>
    /// Reads each query into a table of ds named after it; returns the last table added.
    /// </summary>
    private DataTable ReadTables(IEnumerable<SqlQuery> queries, DataSet ds)
    {
      DataTable table = null;
      foreach (var query in queries)
      {
        // CreateDataTable(true) turns the XTable into a DataTable. Naming it after the query lets
        // callers find it in ds.Tables; a second query with the same name makes Tables.Add throw
        // DuplicateNameException.
        table = ReadQuery(query).CreateDataTable(true);
        table.TableName = query.Name;
        ds.Tables.Add(table);
      }
      return table;
    }

    public Tuple<DataSet, DataTable> ReadDataScanErrors()
    {
      var ds = new DataSet();
      ReadTables(sqlQueryProvider.GetSqlQueriesScanErrors(), ds);
      // The first table comes from the first scan query, or is null when there are no scan
      // queries.
      return Tuple.Create(ds, ds.Tables.Count > 0 ? ds.Tables[0] : null);
    }

    public Tuple<DataSet, DataTable> ReadDataScanErrorsDetails(DataSet ds)
    {
      // Detail tables are appended to the caller's ds, next to the scan tables. The method returns
      // the last table added, or null when there are no detail queries.
      return Tuple.Create(ds, ReadTables(sqlQueryProvider.GetSqlQueriesScanErrorsDetails(), ds));
    }

    public void ReadXml(string filePath)
    {
      using (var stream = File.OpenRead(filePath))
      {
        // The assignment happens only after deserialization succeeds, so invalid XML leaves the
        // previous AuditFile in place.
        session.AuditFile = (AuditFile)new XmlSerializer(typeof(AuditFile)).Deserialize(stream);
      }
    }

    /// <summary>
    /// The id of the logged-in company's trader with that tax number; empty when there is none.
    /// </summary>
    public string GetTrdrId(string afm, int country, int countryType, string shorcut, int cmpMode, int trdr, string trdrCode, int vatsts, int gsismd)
    {
      var operations = softoneServiceProvider.SoftoneService.CommonOperations;
      // The company id comes from the current connection, and afm is bound as :1 rather than
      // pasted into the SQL. When several traders share the tax number, the row returned first
      // wins, since the query has no ORDER BY.
      var rows = operations.GetSQLDataSet("SELECT TRDR FROM TRDR WHERE COMPANY = :0 AND AFM = :1", operations.GetConnectionInfo().CompanyId, afm).CreateDataTable(true).Rows;
      return rows.Count == 0 ? string.Empty : rows[0][0].ToString();
    }

    protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
    {
      ProgressChanged?.Invoke(this, e);
    }
  }
}
