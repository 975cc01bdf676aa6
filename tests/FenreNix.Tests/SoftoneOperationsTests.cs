/*
 * Checks that the common ERP operations of a logged-in session return two things. The first is the
 * company list as a DataSet, with COMPANY and BRANCH tables linked by the COMPANY-BRANCH relation.
 * The second is the login info for company and branch 1000 in the current year.
 */
using System;
using System.Data;
using System.Linq;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class SoftoneOperationsTests
    {
        [Fact]
        public void The_ERP_operations_give_the_companies_and_the_login()
        {
            using (var service = Login())
            {
                DataSet companies = service.CommonOperations.GetCompaniesTest();
                var info = service.CommonOperations.GetLoginInfo();

                // Single throws unless exactly one row has id 1000; Convert.ToInt32 accepts
                // whichever numeric type the column holds.
                var company = companies.Tables["COMPANY"].Rows.Cast<DataRow>().Single(row => Convert.ToInt32(row["COMPANY"]) == 1000);
                Assert.Equal(2, companies.Tables["COMPANY"].Rows.Count);
                Assert.Equal(new object[] { "Headquarters" }, company.GetChildRows("COMPANY-BRANCH").Select(row => row["NAME"]));
                Assert.Equal(2, companies.Tables["BRANCH"].Rows.Count);
                Assert.Equal(1000, info.S1CompanyId);
                Assert.Equal(1000, info.BranchID);
                Assert.Equal(DateTime.Now.Year, info.YearID);
                // The fiscal year should start on the first of January of the login year, because
                // Login passes DateTime.Now.
                Assert.Equal(new DateTime(DateTime.Now.Year, 1, 1), info.StartFyDate);
            }
        }
    }
}
