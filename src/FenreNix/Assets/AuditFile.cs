/*
 * Declares an empty class whose only member is a parameterless constructor, so instances hold no
 * state.
 */
namespace FenreNix.Assets
{
    public class AuditFile
    {
        public AuditFile()
        {
            
        }
    }
}
