/*
 * Offers common operations: web calls, login and connection info, modules, SQL and published
 * calls.
 */
using Softone;
using System.Data;
using System.Runtime.InteropServices;

namespace Infrastructure.Softone.Interface
{
    /// <summary>
    /// ComVisible(true) exposes this interface to COM clients.
    /// </summary>
    [ComVisibleAttribute(true)]
    public interface ISoftoneOperations
    {
        /// <summary>
        /// The response is returned, and its content type comes back through the out parameter.
        /// </summary>
        string CallWebService(string url, string request, out string contenttype);
        string CallWebService2(string request, out string contenttype);
        SoftoneLoginInfo GetLoginInfo();
        XConnectionInfo GetConnectionInfo();
        XModule CreateModule(string modulename);
        DataSet GetCompaniesTest();
        /// <summary>
        /// SQL parameters are passed as a params array, so callers may supply any number of them.
        /// </summary>
        XTable GetSQLDataSet(string asql, params object[] aparams);
        int ExecuteSQL(string asql, params object[] aparams);
        object GetStockObj(string aname, bool autocreate);
        /// <summary>
        /// Calls the published member named aname on the given module object, passing prm as its
        /// arguments.
        /// </summary>
        object CallPublished(object module, string aname, params object[] prm);
        XSupport GetXSupport();
    }
}
