using FenreNix.Infrastructure.Logging;
using Softone;
using System;

using Infrastructure.Softone.Interface;
using FenreNix.Infrastructure;

namespace Infrastructure
{
  /// <summary>
  /// Holds the services needed to read ERP data through the query provider and reports progress per
  /// query.
  /// </summary>
  public class SoftoneDataReader : IS1RoDataReader
  {
    private ISqlQueryProvider sqlQueryProvider;
    private readonly ISoftoneServiceProvider softoneServiceProvider;
    private readonly ISession session;
    private readonly ISqlQueryMappings sqlQueryMappings;
    private readonly ISqlQueryInfoRepository queryInfoRepository;
    private readonly ILogger<SoftoneDataReader> logger;
    /// <summary>
    /// Stays unset until something inside this class assigns it, because the setter is private.
    /// </summary>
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

    /// <summary>
    /// The null-conditional invoke makes raising safe when nothing is subscribed.
    /// </summary>
    protected virtual void OnProgressChanged(ProgressChangedEventArgs e)
    {
      ProgressChanged?.Invoke(this, e);
    }
  }
}
