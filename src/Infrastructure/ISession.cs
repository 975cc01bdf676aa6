/*
 * Holds the current AuditFile as a settable property.
 */
using FenreNix.Assets;

namespace Infrastructure
{
    public interface ISession
    {
        AuditFile AuditFile { get; set; }
    }
}
