/*
 * Answers the data service's questions about the logged-in ERP session from one XSupport. Company,
 * user and computer come straight from its ConnectionInfo, while the company name is asked of the
 * main form. A subclass changes the session by overriding XSupport.
 */
using FenreNix.General;
using Softone;
using System.Threading.Tasks;

namespace FenreNix.DataServices
{
    /// <summary>
    /// Reads the session's values from the XSupport of the standalone program.
    /// </summary>
    public class DataServiceEXE : IDataService
    {
        protected virtual XSupport XSupport => GlobalsEXE.xSupport;

        public int GetCompanyId()
        {
            return XSupport.ConnectionInfo.CompanyId;
        }

        public Task<string> GetCompanyName()
        {
            return Globals.MainForm.GetCompanyName(XSupport);
        }

        public int GetUserId()
        {
            return XSupport.ConnectionInfo.UserId;
        }

        public string GetComputerName()
        {
            return XSupport.ConnectionInfo.ComputerName;
        }
    }
}
