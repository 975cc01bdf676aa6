/*
 * Carries the SqlQueryInfo of one finished query run to ProgressChanged handlers.
 */
using FenreNix.Infrastructure;
using System;

namespace Infrastructure
{
  public class ProgressChangedEventArgs : EventArgs
  {
    public SqlQueryInfo SqlQueryInfo { get; set; }
  }
}
