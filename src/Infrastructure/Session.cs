/*
 * Holds the AuditFile shared by the data reader and the file generator.
 */
using FenreNix.Assets;

namespace Infrastructure
{
  public class Session : ISession
  {
    public AuditFile AuditFile { get; set; }
  }
}
