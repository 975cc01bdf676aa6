/*
 * Ties a checkbox name to the query names it enables and to whether those queries run.
 */
using System.Collections.Generic;

namespace Infrastructure
{
  public class SqlQueryMapping
  {
    public string CheckboxName { get; set; }
    public List<string> SqlTableNames { get; set; }
    public bool MustRun { get; set; }
  }
}
