/*
 * Drives the data reader against a logged-in ERP session and a query file written by each test.
 * The tests check which queries run and are recorded, how the file's software sections are
 * validated, how a failing query is reported, and that the audit file written for the D406
 * declaration types reads back into the session. The reader, query provider and audit generator
 * share one configuration, session and query-info repository. xUnit builds a new instance for each
 * test, so none of this state carries over between tests.
 */
using FenreNix.Assets;
using FenreNix.Infrastructure;
using FenreNix.Infrastructure.Logging;
using Infrastructure;
using System;
using System.IO;
using Xunit;
using static FenreNix.Tests.TestFolder;

namespace FenreNix.Tests
{
    public class DataReaderTests
    {
        /// <summary>
        /// The three sections every query file needs, each written as name***value and ended by a
        /// --- line.
        /// </summary>
        private const string Software = "SoftwareCompanyName***Maker SRL\n---\nSoftwareID***FNX\n---\nSoftwareVersion***1.0\n---\n";

        /// <summary>
        /// Shared with the query provider and the audit generator, so a declaration type or results
        /// folder set by a test reaches both.
        /// </summary>
        private readonly ConfigurationProvider configuration = Configuration();
        private readonly SqlQueryInfoRepository queryInfos = new SqlQueryInfoRepository();
        private readonly Session session = new Session();
        private readonly SoftoneDataReader reader;

        public DataReaderTests()
        {
            var services = new SoftoneServiceProvider();
            // The reader reaches the ERP through this provider, which must be set before any query
            // runs, as the last test shows.
            services.Set(Login());
            var mappings = new SqlQueryMappings();
            reader = new SoftoneDataReader(new NLogLogger<SoftoneDataReader>(), new SqlQueryProvider(services, mappings, configuration), services, mappings, queryInfos, session);
        }

        private static void WriteQueries(string text) => File.WriteAllText(PathOf("CustomStatements.txt"), text);

        private string GenerateAuditFile(string declarationType)
        {
            configuration.ParamsModel.DeclarationType = declarationType;
            // A fresh folder for each file keeps runs apart, so the later count of files sees only
            // this run's output.
            configuration.ParamsModel.PathResults = PathOf(Guid.NewGuid().ToString("N"));
            var generator = new AuditFileGenerator(session, configuration);
            generator.GenerateFile();
            return Path.Combine(generator.FilesDirectory, generator.FileName + ".xml");
        }

        [Fact]
        public void ReadData_runs_the_mapped_queries_of_the_query_file_and_the_audit_file_reads_back()
        {
            // Only CompanyHeader is recorded, since the test finds a single query info; Customers
            // and the unnamed SELECT 3 are not among the recorded queries. The {3} placeholder is
            // filled in with 1000, the company of the login.
            WriteQueries(Software + "CompanyHeader***SELECT NAME FROM COMPANY WHERE COMPANY = {3}\n---\nCustomers***SELECT NAME FROM COMPANY\n---\nSELECT 3");

            reader.ReadData();

            var info = Assert.Single(queryInfos.GetAll());
            Assert.Equal("CompanyHeader", info.Query.Name);
            Assert.Equal("SELECT NAME FROM COMPANY WHERE COMPANY = 1000", info.Query.Query);
            Assert.True(info.Success);
            Assert.NotNull(info.EndTime);
            Assert.Equal("Maker SRL", configuration.ParamsModel.SoftwareCompanyName);

            string auditFile = GenerateAuditFile("D406");
            // Cleared first, so the NotNull below proves that ReadXml filled it.
            session.AuditFile = null;
            reader.ReadXml(auditFile);
            Assert.NotNull(session.AuditFile);
        }

        [Theory]
        [InlineData(null, "Eroare determinare intructiuni selectie date!")]
        [InlineData("SoftwareCompanyName***Maker SRL\n---\nSoftwareVersion***1.0", "lipsa sectiune SoftwareID!")]
        [InlineData("SoftwareCompanyName*** \n---\nSoftwareID***FNX\n---\nSoftwareVersion***1.0", "Sectiunea SoftwareCompanyName trebuie completata!")]
        [InlineData("SoftwareCompanyName***Maker SRL\n---\nSoftwareID***FNX\n---\nSoftwareVersion***Soft1 7", "Sectiunea SoftwareVersion nu trebuie sa contina cuvintele")]
        public void The_query_file_must_name_the_software_without_the_forbidden_words(string text, string message)
        {
            // Removing the file first lets the null case check the error for a missing query file.
            File.Delete(PathOf("CustomStatements.txt"));
            if (text != null)
            {
                WriteQueries(text);
            }

            Assert.Contains(message, Assert.ThrowsAny<Exception>(() => reader.ReadData()).Message);
            // Validation fails before any query is recorded.
            Assert.Empty(queryInfos.GetAll());
        }

        [Fact]
        public void A_failing_query_ends_the_read_with_its_info()
        {
            WriteQueries(Software + "CompanyHeader***SELECT NAME FROM NOWHERE");
            var reported = 0;
            reader.ProgressChanged += (sender, e) => reported++;

            var error = Assert.Throws<SoftoneSqlQueryException>(() => reader.ReadData());

            Assert.Equal("CompanyHeader", error.QueryInfo.Query.Name);
            Assert.False(error.QueryInfo.Success);
            Assert.Contains("NOWHERE", error.QueryInfo.Error);
            Assert.Same(error.QueryInfo, Assert.Single(queryInfos.GetAll()));
            // Exactly one progress report, because the failing query is the only one read.
            Assert.Equal(1, reported);
            // The same query file gives the error-scan read its own error message.
            Assert.Equal("Eroare determinare intructiuni selectie date scanare erori!", Assert.ThrowsAny<Exception>(() => reader.ReadDataScanErrors()).Message);
        }

        [Theory]
        [InlineData("D406T", 1)]
        [InlineData("D394", 0)]
        public void The_audit_file_is_written_for_D406_and_D406T_only(string declarationType, int files)
        {
            // Set beforehand because the generator writes the session's audit file; for D394 the
            // results folder holds no file.
            session.AuditFile = new AuditFile();
            string auditFile = GenerateAuditFile(declarationType);

            Assert.Equal(files, Directory.GetFiles(Path.GetDirectoryName(auditFile)).Length);
            if (files == 1)
            {
                session.AuditFile = null;
                reader.ReadXml(auditFile);
                Assert.NotNull(session.AuditFile);
            }
        }

        [Fact]
        public void The_service_provider_is_set_once_and_read_after()
        {
            var services = new SoftoneServiceProvider();
            // Reading before Set throws. A second Set throws even with the same service, and the
            // first service stays readable.
            Assert.Equal("SoftoneService not set.", Assert.ThrowsAny<Exception>(() => services.SoftoneService).Message);
            using (var service = Login())
            {
                services.Set(service);
                Assert.Equal("SoftoneService already set.", Assert.ThrowsAny<Exception>(() => services.Set(service)).Message);
                Assert.Same(service, services.SoftoneService);
            }
        }
    }
}
