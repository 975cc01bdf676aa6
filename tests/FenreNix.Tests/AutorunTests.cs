/*
 * Runs the program unattended against settings text and checks both the program's log and the
 * lines the e-invoice plug-in writes for each company. Each test joins the shared path settings, a
 * company list and one section per company with helpers from TestFolder. It then asserts which
 * plug-in operations ran, with which arguments, and which log messages appeared. The tests cover a
 * normal run, a bad switch combination, failed logins, an empty company list and the places the
 * plug-in is looked for.
 */
using System;
using System.IO;
using System.Text.RegularExpressions;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class AutorunTests
    {
        /// <summary>
        /// Counts occurrences of a literal piece of text; Escape keeps characters such as the
        /// parentheses in "AutorunCompany()" from being read as pattern syntax.
        /// </summary>
        private static int Count(string text, string part) => Regex.Matches(text, Regex.Escape(part)).Count;

        [Fact]
        public void Autorun_logs_in_and_runs_the_plug_in_for_each_company_with_its_settings()
        {
            string log = RunLog(Paths + "[COMPANY]\nCompanies=1000,2000\n"
                + Section("1000", "eFacturaEnabled", "eFacturaStatus=2\neFacturaDateFrom=logindate - 3\neFacturaDateTo=logindate\neFacturaSeries=FV")
                + Section("2000", "eFacturaDownloadEnabled"));

            // "logindate - 3" and "logindate" resolve against today, so a run on the 10th of a
            // month expects DateFrom on the 7th and DateTo on the 10th.
            string from = DateTime.Today.AddDays(-3).ToString("yyyy-MM-dd"), to = DateTime.Today.ToString("yyyy-MM-dd");
            Assert.Equal($"ProcessingEFacturaUpload Status=2, DateFrom={from}, DateTo={to}, Series=FV, Company=1000", PlugInLog("1000").Trim());
            Assert.Equal("ProcessingEFacturaDownload, Company=2000", PlugInLog("2000").Trim());
            Assert.Contains("CompanyName=Demo Company SRL", log);
            Assert.Contains("CompanyName=Second Company SA", log);
            // Exactly two successes, one for each listed company.
            Assert.Equal(2, Count(log, "Main : AutorunCompany() SUCCESS"));
        }

        [Fact]
        public void Flags_not_exactly_one_end_the_run_before_later_companies()
        {
            string log = RunLog(Paths + "[COMPANY]\nCompanies=1000,2000\n"
                + Section("1000", "eFacturaEnabled", "eFacturaDownloadEnabled=true\neTransportEnabled=true")
                + Section("2000", "eFacturaDownloadEnabled"));

            Assert.Contains("WARNING - un singur parametru", log);
            // Neither plug-in log has a line: the three switches of the first company stop the run
            // before any processing, and the next assert shows that the second company never logs
            // in.
            Assert.Equal("", PlugInLog("1000") + PlugInLog("2000"));
            Assert.DoesNotContain("Username=Admin, Company=2000", log);
        }

        [Theory]
        [InlineData("Connection=", "Conexiunea .xco este obligatorie!")]
        [InlineData("Connection=Missing", "File does not exist ")]
        [InlineData("Password=wrong", "Invalid username or password")]
        public void A_company_that_cannot_log_in_is_skipped_and_the_next_one_runs(string setting, string message)
        {
            // The key of the setting, for example Password from "Password=wrong", picks the line
            // for that key in company 1000's section; the multiline anchors replace the whole line
            // with the test's value.
            string key = setting.Split('=')[0];
            string section = Regex.Replace(Section("1000", "eFacturaEnabled"), "(?m)^" + key + "=.*$", setting);

            string log = RunLog(Paths + "[COMPANY]\nCompanies=1000,2000\n" + section + Section("2000", "eTransportEnabled"));

            Assert.Contains("Main : GetConnectionCompany()  ERROR", log);
            Assert.Contains(message, log);
            Assert.Equal("", PlugInLog("1000"));
            // Company 2000 still runs, so a failed login skips only its own company.
            Assert.StartsWith("ProcessingETransport", PlugInLog("2000"));
        }

        [Fact]
        public void An_empty_company_list_ends_the_run_in_an_error()
        {
            string log = RunLog(Paths + "[COMPANY]\nCompanies=\n");

            Assert.Contains("Main : Autorun() CATCH ERROR : Invalid configuation! There is nothing to run!", log);
        }

        [Fact]
        public void The_plug_in_is_looked_for_beside_the_program_then_in_the_ERP_folder()
        {
            // The plug-in is moved away from the program and the ERP files are copied to a second
            // folder, so the search has to fall through to an ERP folder.
            string plugIn = PathOf("s1EDocs.dll"), away = PathOf("s1EDocs.dll.away");
            string otherErp = PathOf("OtherErp");
            Directory.CreateDirectory(otherErp);
            foreach (var file in Directory.GetFiles(Erp))
            {
                File.Copy(file, Path.Combine(otherErp, Path.GetFileName(file)), true);
            }
            File.Move(plugIn, away);
            try
            {
                string settings = "[COMPANY]\nCompanies=1000\n" + Section("1000", "eFacturaEnabled");

                string missing = RunLog(Paths + settings);
                Assert.Contains("Main : Autorun() CATCH ERROR : Main : Load s1EDocs.dll CATCH ERROR " + Path.Combine(Erp, "s1EDocs.dll"), missing);
                Assert.Contains("Message=Invalid file " + Path.Combine(Erp, "s1EDocs.dll"), missing);

                // An assembly that loads but lacks the plug-in type, placed in the second ERP
                // folder, gives a null plug-in rather than a load error.
                File.Copy(PathOf("Microsoft.Win32.TaskScheduler.dll"), Path.Combine(otherErp, "s1EDocs.dll"), true);
                string withoutType = RunLog($"[PATHS]\nOnPremiseFolderPath={otherErp}\n" + settings);
                Assert.Contains("Main : AutorunCompany() ERROR \n\ns1Docs is null", withoutType.Replace("\r", ""));
            }
            finally
            {
                // The plug-in is put back even when an assert fails, so later tests still find it
                // beside the program.
                File.Move(away, plugIn);
            }
        }
    }
}
