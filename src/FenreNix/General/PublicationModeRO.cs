/*
 * A second publication-mode enumeration that uses the same values as PublicationMode.
 */
namespace FenreNix.General
{
    public enum PublicationModeRO
    {
        Manual = 1,
        Automat = 2
    }
}
