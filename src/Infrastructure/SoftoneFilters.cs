/*
 * Carries the date range for a filtered read; ReadData(SoftoneFilters) passes only From and To on
 * to the queries.
 */
using System;

namespace Infrastructure
{
  public class SoftoneFilters
  {
    public DateTime From { get; set; }
    public DateTime To { get; set; }
    public string AuditFileVersion { get; set; }
    public string HeaderComment { get; set; }
    public string TotalSegmentsinSequence { get; set; }
    public string SegmentIndex { get; set; }
    public string TaxAccountingBasis { get; set; }
  }
}
