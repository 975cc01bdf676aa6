namespace FenreNix.Infrastructure
{
    /// <summary>
    /// Arguments handed to the settings repository; it reads none of them.
    /// </summary>
    public class ConfigurationArguments
    {
    }
}
