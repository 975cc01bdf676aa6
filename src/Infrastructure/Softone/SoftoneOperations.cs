/*
 * Thin wrapper over a SoftoneLib's XSupport for web-service calls, SQL queries and commands, stock
 * objects, published calls, module creation and connection details. The web-service calls and
 * GetConnectionInfo wrap failures in OperationsException; the web-service messages include the URL
 * and request text. The other wrappers rethrow the caught exception unchanged, and GetLoginInfo
 * has no handler, so its failures propagate as raised. GetCompaniesTest builds a DataSet of
 * companies and active branches linked by the COMPANY column. GetXSupport hands out the underlying
 * XSupport itself.
 */
using System;
using System.Data;
using Infrastructure.Softone.Interface;
using Infrastructure.Softone.Interface.Exceptions;
using Softone;
using System.Runtime.InteropServices;
using System.Security.Permissions;

namespace Infrastructure.Softone
{
    [ComVisible(true)]
    [PermissionSet(SecurityAction.Demand, Name = "FullTrust")]
    public class SoftoneOperations : ISoftoneOperations
    {
        private readonly SoftoneLib SoftoneLib;

        public SoftoneOperations(SoftoneLib SoftoneLib)
        {
            this.SoftoneLib = SoftoneLib;
        }

        public string CallWebService(string url, string request, out string contenttype)
        {
            string result = string.Empty;
            try
            {
                result = SoftoneLib.XSupport.CallWebService(url, request, out contenttype);
            }
            catch (Exception ex)
            {
                // The message includes the full URL and request text, so large request bodies end
                // up in the exception message.
                throw new OperationsException("CallWebService Operation Error: url:" + url + " request:" + request, ex);
            }
            return result;
        }

        public string CallWebService2(string request, out string contenttype)
        {
            string result = string.Empty;
            try
            {
                result = SoftoneLib.XSupport.CallWebService(request, out contenttype);
            }
            catch (Exception ex)
            {
                throw new OperationsException("CallWebService2 Operation Error: request:" + request, ex);
            }
            return result;
        }

        /// <summary>
        /// Returns a DataSet with a COMPANY table and a BRANCH table of active branches, both
        /// ordered by NAME and linked by a relation on COMPANY.
        /// </summary>
        public DataSet GetCompaniesTest()
        {
            DataSet ds = new DataSet();
            DataTable tb1 = new DataTable();
            DataTable tb2 = new DataTable();
            try
            {
                XTable xt1 = SoftoneLib.XSupport.GetSQLDataSet("SELECT COMPANY, NAME FROM COMPANY ORDER BY NAME");
                XTable xt2 = SoftoneLib.XSupport.GetSQLDataSet("SELECT COMPANY, BRANCH, NAME FROM BRANCH WHERE ISACTIVE=1 ORDER BY NAME");
                tb1 = xt1.CreateDataTable(true);
                tb2 = xt2.CreateDataTable(true);
                ds.Tables.Add(tb1);
                ds.Tables.Add(tb2);
                // The tables are renamed after they are added, and the relation below looks them
                // up by these names, so this step must come first.
                ds.Tables[0].TableName = "COMPANY";
                ds.Tables[1].TableName = "BRANCH";
                // Adding a DataRelation with the default constraints puts a unique constraint on
                // COMPANY.COMPANY and a foreign key on BRANCH.COMPANY. For example, an active
                // branch whose company code is missing from the COMPANY rows makes Relations.Add
                // throw.
                DataRelation relation = new DataRelation("COMPANY-BRANCH", ds.Tables["COMPANY"].Columns["COMPANY"], ds.Tables["BRANCH"].Columns["COMPANY"]);
                ds.Relations.Add(relation);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return ds;
        }

        public XConnectionInfo GetConnectionInfo()
        {
            try
            {
                return SoftoneLib.XSupport.ConnectionInfo;
            }
            catch(Exception ex)
            {
                // Any failure to read ConnectionInfo comes out as OperationsException.
                throw new OperationsException("GetCompaniesTest Operation Error", ex);
            }
        }

        /// <summary>
        /// Each property reads ConnectionInfo separately. With no handler here, failures propagate
        /// unwrapped.
        /// </summary>
        public SoftoneLoginInfo GetLoginInfo()
        {
            return new SoftoneLoginInfo
            {
                S1CompanyId = SoftoneLib.XSupport.ConnectionInfo.CompanyId,
                BranchID = SoftoneLib.XSupport.ConnectionInfo.BranchId,
                StartFyDate = SoftoneLib.XSupport.ConnectionInfo.StartFyDate,
                EndFyDate = SoftoneLib.XSupport.ConnectionInfo.EndFyDate,
                YearID = SoftoneLib.XSupport.ConnectionInfo.YearId
            };
        }

        /// <summary>
        /// The parameters are passed straight to XSupport. Errors propagate unwrapped, unlike in
        /// the web-service methods.
        /// </summary>
        public XTable GetSQLDataSet(string asql, params object[] aparams)
        {

            XTable xt = null;
            try
            {
                xt = SoftoneLib.XSupport.GetSQLDataSet(asql, aparams);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return xt;
        }

        public int ExecuteSQL(string asql, params object[] aparams)
        {
            int k = 0;
            try
            {
                // Returns XSupport's count as given, with no checks.
                k = SoftoneLib.XSupport.ExecuteSQL(asql, aparams);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return k;
        }

        /// <summary>
        /// autocreate is passed through unchanged; whether a missing object is created is up to
        /// XSupport.
        /// </summary>
        public object GetStockObj(string aname, bool autocreate)
        {
            object result = null;
            try
            {
                result = SoftoneLib.XSupport.GetStockObj(aname, autocreate);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public object CallPublished(object module, string aname, params object[] prm)
        {
            object result = null;
            try
            {
                result = SoftoneLib.XSupport.CallPublished(module, aname, prm);
            }
            catch (Exception ex)
            {
                throw ex;
            }
            return result;
        }

        public XModule CreateModule(string modulename)
        {
            try
            {
                return SoftoneLib.XSupport.CreateModule(modulename);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returning XSupport lets callers reach calls that these wrappers do not cover, and such
        /// calls bypass the wrappers' error handling.
        /// </summary>
        public XSupport GetXSupport()
        {
            try
            {
                return SoftoneLib.XSupport;
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }
    }
}
