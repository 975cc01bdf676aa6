/*
 * Lists where a connection lives: on premise or in the cloud.
 */
namespace FenreNix.Infrastructure
{
    /// <summary>
    /// Has no explicit values, so OnPremise is 0 and is the default.
    /// </summary>
    public enum ConnectionMode
    {
        OnPremise,
        OnCloud
    }
}
