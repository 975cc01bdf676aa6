/*
 * Seeds the shared static state before any other code reads it. Initialize records the start type
 * and main form. It then fills either GlobalsEXE or GlobalsDLL with the support object and a fresh
 * data service, and resets the publication mode to Manually. Last, it creates the data
 * communicator, so the communicator exists for every start type.
 */
using FenreNix.DataServices;
using FenreNix.Forms;
using FenreNix.Services;
using Softone;
using System.Threading.Tasks;

namespace FenreNix.General
{
    public class S1InitGlobals
    {
        public async Task<bool> Initialize(AppStartType appStartType, XSupport xSupport, global::Infrastructure.ISoftoneServiceProvider SoftoneServiceProvider, MainForm mainForm)
        {
            Globals.AppStartType = appStartType;
            Globals.MainForm = mainForm;
            // For a start type other than EXE or DLL, neither holder is filled and PublicationMode
            // keeps its previous value.
            switch (appStartType)
            {
                case AppStartType.EXE:
                    GlobalsEXE.SoftoneServiceProvider = SoftoneServiceProvider;
                    GlobalsEXE.DataService = new DataServiceEXE();
                    GlobalsEXE.xSupport = xSupport;
                    Globals.PublicationMode = PublicationMode.Manually;
                    break;
                case AppStartType.DLL:
                    GlobalsDLL.xSupport = xSupport;
                    GlobalsDLL.DataService = new DataServiceDLL();
                    GlobalsDLL.xSupport = xSupport;
                    Globals.PublicationMode = PublicationMode.Manually;
                    break;
            }

            Globals.DataCommunicator = new Soft1DataCommunicatorService();

            // Nothing here awaits, so the returned task has already finished with true when the
            // caller gets it.
            return true;
        }

        /// <summary>
        /// Lets callers move away from the Manually default that Initialize applies.
        /// </summary>
        public void SetPublicationMode(PublicationMode mode)
        {
            Globals.PublicationMode = mode;
        }
    }
}
