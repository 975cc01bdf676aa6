/*
 * Two small enumerations, one for how the app starts and one for publication mode.
 */
namespace FenreNix.General
{
    /// <summary>
    /// Values start at 1, so default(AppStartType) is 0 and names no member.
    /// </summary>
    public enum AppStartType
    {
        EXE = 1,
        DLL = 2
    }

    /// <summary>
    /// Holds the same numbers, 1 and 2, as PublicationModeRO.
    /// </summary>
    public enum PublicationMode
    {
        Manually = 1, 
        Automatically = 2
    }
}
