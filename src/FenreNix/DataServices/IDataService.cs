/*
 * Reads company identity, user identity and computer name for the current context.
 */
using System.Threading.Tasks;

namespace FenreNix.DataServices
{
    public interface IDataService
    {
        int GetCompanyId();
        /// <summary>
        /// Only the company name is fetched asynchronously; the other three getters return at once.
        /// </summary>
        Task<string> GetCompanyName();
        int GetUserId();
        string GetComputerName();
    }
}
