/*
 * Company, branch, fiscal-year id and fiscal-year date range of the current connection, filled by
 * SoftoneOperations.GetLoginInfo.
 */
using System;

namespace Infrastructure.Softone.Interface
{
    public class SoftoneLoginInfo
    {
        public int S1CompanyId { get; set; }
        public int BranchID { get; set; }
        public DateTime EndFyDate { get; set; }
        public DateTime StartFyDate { get; set; }
        public int YearID { get; set; }
    }
}
