/*
 * Holds process-wide state shared across the app: the data communicator, parameters, publication
 * mode, start type and main form. DataService and XSupport route to GlobalsEXE or GlobalsDLL
 * according to AppStartType. S1InitGlobals.Initialize must therefore set the start type and fill
 * the matching holder before either accessor is read, or the caller gets null or an unset value.
 */
using FenreNix.DataServices;
using FenreNix.Forms;
using FenreNix.Infrastructure;
using FenreNix.Interfaces;
using FenreNix.Services;
using Softone;

namespace FenreNix.General
{
    public static class Globals
    {
        public static IDataCommunicator DataCommunicator { get; set; }
        public static ParamsModel ParamsModel { get; set; }
        public static PublicationMode PublicationMode { get; set; }
        public static AppStartType AppStartType { get; set; }
        public static MainForm MainForm { get; set; }
        /// <summary>
        /// Returns null for any start type other than EXE or DLL, and callers must be ready for
        /// that.
        /// </summary>
        public static IDataService DataService()
        {

            switch (AppStartType)
            {
                case AppStartType.EXE:
                    return GlobalsEXE.DataService;
                case AppStartType.DLL:
                    return GlobalsDLL.DataService;
                default:
                    return null;
            }
        }

        public static XSupport XSupport()
        {

            switch (AppStartType)
            {
                case AppStartType.EXE:
                    return GlobalsEXE.xSupport;
                case AppStartType.DLL:
                    return GlobalsDLL.xSupport;
                default:
                    return null;
            }
        }

        public static string GetPublicationModeDescription(PublicationMode publicationMode)
        {
            // Maps Manually to "Manual" and Automatically to "Automat"; any other value yields
            // null.
            return publicationMode == PublicationMode.Manually ? "Manual" : publicationMode == PublicationMode.Automatically ? "Automat" : null;

        }

    }
}
