/*
 * Runs Program.Main end to end from the test folder and reads what it appended to FenreNix.log and
 * to the plug-in log of company 1000. One test copies the shipped settings in and expects a
 * successful autorun with an e-invoice upload. The other deletes the settings and expects Main to
 * log the invalid-file error and stop before its END line.
 */
using System;
using System.IO;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class StartTests
    {
        [Fact]
        public void Main_runs_the_shipped_settings_against_the_stand_ins()
        {
            // The current directory is set to the test folder so that relative paths used by Main
            // resolve there.
            Environment.CurrentDirectory = Folder;
            File.Copy(PathOf(Path.Combine("Shipped", "FenreNixParams.cfg")), PathOf("FenreNixParams.cfg"), true);
            // Deleting the plug-in log means any upload line found afterwards came from this run.
            File.Delete(PathOf("s1EDocs_1000_log.txt"));

            string log = Tail("FenreNix.log", () => Program.Main(new string[0]));

            Assert.Contains("CompanyName=Demo Company SRL", log);
            Assert.Contains("AutorunCompany() SUCCESS", log);
            Assert.Contains("ProcessingEFacturaUpload Status=1", PlugInLog("1000"));
        }

        [Fact]
        public void Main_logs_the_error_of_the_run_with_its_own_message()
        {
            File.Delete(PathOf("FenreNixParams.cfg"));

            string log = Tail("FenreNix.log", () => Program.Main(new string[0]));

            Assert.Contains("Program : Main() ERROR : Invalid file: " + PathOf("FenreNixParams.cfg"), log);
            // The missing END line shows that the error ends Main before its normal finish.
            Assert.DoesNotContain("Program : Main() END", log);
        }
    }
}
