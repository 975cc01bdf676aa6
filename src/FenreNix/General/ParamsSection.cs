/*
 * Names the sections of the parameters configuration, numbered 1 to 6.
 */
namespace FenreNix.General
{
    public enum ParamsSection
    {   
        Paths = 1,
        Config = 2,
        EFactura = 3,
        Autorun = 4,
        TaskScheduler = 5,
        TaskScheduler_Sample = 6
    }
}
