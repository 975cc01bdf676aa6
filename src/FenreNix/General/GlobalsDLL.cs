/*
 * Holds the host support object and data service used when AppStartType is DLL.
 */
using FenreNix.DataServices;
using Softone;

namespace FenreNix.General
{
    public static class GlobalsDLL
    {
        public static XSupport xSupport { get; set; }
        public static IDataService DataService { get; set; }
    }
}
