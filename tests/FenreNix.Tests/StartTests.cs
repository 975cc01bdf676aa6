using System;
using System.IO;
using Xunit;

namespace FenreNix.Tests
{
    public class StartTests
    {
        [Fact]
        public void Main_runs_the_shipped_settings_against_the_stand_ins()
        {
            string folder = AppDomain.CurrentDomain.BaseDirectory;
            Environment.CurrentDirectory = folder;
            File.Delete(Path.Combine(folder, "FenreNix.log"));
            File.Delete(Path.Combine(folder, "s1EDocs_1000_log.txt"));

            Program.Main(new string[0]);

            string log = File.ReadAllText(Path.Combine(folder, "FenreNix.log"));
            Assert.Contains("CompanyName=Demo Company SRL", log);
            Assert.Contains("AutorunCompany() SUCCESS", log);
            Assert.Contains("ProcessingEFacturaUpload Status=1", File.ReadAllText(Path.Combine(folder, "s1EDocs_1000_log.txt")));
        }
    }
}
