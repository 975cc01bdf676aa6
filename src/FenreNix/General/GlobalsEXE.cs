/*
 * Holds the support object, Softone service provider and data service used when AppStartType is
 * EXE. S1InitGlobals.Initialize fills these values.
 */
using FenreNix.DataServices;
using Softone;

namespace FenreNix.General
{
    public static class GlobalsEXE
    {
        public static XSupport xSupport { get; set; }
        public static global::Infrastructure.ISoftoneServiceProvider SoftoneServiceProvider { get; set; }
        public static IDataService DataService { get; set; }
    }
}
