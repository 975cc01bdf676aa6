/*
 * Implements IDataCommunicator under the type tag "Soft1". It takes its data service from Globals
 * when it is constructed, and Dispose releases nothing.
 */
using FenreNix.DataServices;
using FenreNix.General;
using FenreNix.Interfaces;

namespace FenreNix.Services
{
    public class Soft1DataCommunicatorService : IDataCommunicator
    {
        private readonly IDataService _dataService;

        public string DataCommunicatorType { get; } = "Soft1";

        public Soft1DataCommunicatorService()
        {
            _dataService = Globals.DataService();
        }

        public void Dispose()
        {
        }
    }
}
