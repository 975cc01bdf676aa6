/*
 * Checks how ParamsCfgRepository reads and writes FenreNixParams.cfg. Read writes the given text
 * to the settings file and parses it with a new repository on each call, so every test starts from
 * its own text. The tests cover eFacturaDateFrom expressions, company lists with bad entries, the
 * connection mode chosen from PATHS, saving into two files, and a file without a COMPANY section.
 */
using FenreNix.Forms;
using FenreNix.Infrastructure;
using FenreNix.Infrastructure.Logging;
using System;
using System.IO;
using System.Linq;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class SettingsTests
    {
        private static ParamsModel Read(string settings)
        {
            // The text is written before the repository is built, so GetConfiguration parses this
            // exact text from the test folder.
            WriteSettings(settings);
            return new ParamsCfgRepository(new IniFileParser(), new ConfigurationArguments(), new NLogLogger<MainForm>()).GetConfiguration();
        }

        /// <summary>
        /// Worked cases: empty text gives today; "logindate - 3" gives today minus three days;
        /// dates with slashes or dots are read day first, with one- or two-digit day and month;
        /// text matching neither form falls back to today.
        /// </summary>
        [Theory]
        [InlineData("", 0, null)]
        [InlineData("logindate - 3", -3, null)]
        [InlineData("01/10/2022", 0, "2022-10-01")]
        [InlineData("01/1/2022", 0, "2022-01-01")]
        [InlineData("1/10/2022", 0, "2022-10-01")]
        [InlineData("1/2/2023", 0, "2023-02-01")]
        [InlineData("05.06.2024", 0, "2024-06-05")]
        [InlineData("next monday", 0, null)]
        public void Date_expressions_are_login_date_offsets_or_day_first_dates(string expression, int days, string date)
        {
            // Single fails the test unless the one enabled company yields exactly one autorun
            // entry.
            var config = Read(Paths + "[COMPANY]\nCompanies=1000\n" + Section("1000", "eFacturaEnabled", "eFacturaDateFrom=" + expression)).AutorunConfig.Single();

            Assert.Equal(date == null ? DateTime.Today.AddDays(days) : DateTime.Parse(date), config.eFacturaDateFrom);
        }

        [Fact]
        public void Company_entries_that_are_not_numbers_are_dropped()
        {
            // abc is not a number and is skipped, while 1000 and 2000 keep their sections and
            // their order in both Companies and AutorunConfig.
            var model = Read(Paths + "[COMPANY]\nCompanies=1000,abc,2000\n" + Section("1000", "eFacturaEnabled") + Section("2000", "eTransportEnabled"));

            Assert.Equal(new[] { "1000", "2000" }, model.Companies.Keys);
            Assert.Equal(new[] { "1000", "2000" }, model.AutorunConfig.Select(config => config.Company));
        }

        /// <summary>
        /// An empty OnPremiseFolderPath gives OnCloud with the Azure folder; a non-empty one wins
        /// even when both folders are set.
        /// </summary>
        [Theory]
        [InlineData("OnPremiseFolderPath=/erp\nOnAzureFolderPath=/cloud", ConnectionMode.OnPremise, "/erp")]
        [InlineData("OnPremiseFolderPath=\nOnAzureFolderPath=/cloud", ConnectionMode.OnCloud, "/cloud")]
        public void The_connection_mode_follows_the_folder_that_PATHS_sets(string paths, ConnectionMode mode, string folder)
        {
            var config = Read("[PATHS]\n" + paths + "\n[COMPANY]\nCompanies=1000\n" + Section("1000", "eFacturaEnabled")).AutorunConfig.Single();

            Assert.Equal(mode, config.Mode);
            Assert.Equal(folder, config.FolderPath);
        }

        [Fact]
        public void Save_writes_the_connection_to_the_settings_file_and_the_DUK_values_to_the_second_file()
        {
            WriteSettings(Paths + "[COMPANY]\nCompanies=1000\n");
            // Deleting the second file first shows that Save creates it.
            File.Delete(PathOf("FenreNixParamsAuto.cfg"));

            new ParamsCfgRepository(new IniFileParser(), new ConfigurationArguments(), new NLogLogger<MainForm>())
                .Save(new ParamsModel { OnPremiseFolderPath = "/erp", Connection = "Main", User = "Admin", DeclarationType = "D406T", AutoXml = true });

            // The saved folder is checked by parsing the settings text again, not by reading back
            // the model that was saved.
            Assert.Equal("/erp", Read(Settings()).OnPremiseFolderPath);
            string auto = File.ReadAllText(PathOf("FenreNixParamsAuto.cfg"));
            // The second file uses "key = value" lines with lowercase keys and writes true as 1.
            Assert.Contains("declarationtype = D406T", auto);
            Assert.Contains("autoxml = 1", auto);
        }

        [Fact]
        public void A_missing_section_is_an_error()
        {
            // With only PATHS and no COMPANY section, reading throws NullReferenceException.
            Assert.Throws<NullReferenceException>(() => Read(Paths));
        }
    }
}
