// Stand-in for the e-invoice plug-in s1EDocs.dll, which trades documents with the national e-invoice
// and e-transport servers (not to be had here). Each operation appends a line naming itself, the
// company and its arguments to s1EDocs_<company>_log.txt beside this assembly and answers that line.
using Softone;
using System;
using System.IO;
using System.Threading.Tasks;

namespace s1EDocs
{
    public class Autorun
    {
        private readonly XSupport xSupport;

        public Autorun(XSupport xSupport)
        {
            this.xSupport = xSupport;
        }

        public Task<Tuple<bool, string>> ProcessingEFacturaUpload(string status, DateTime dateFrom, DateTime dateTo, string series)
        {
            return Done($"ProcessingEFacturaUpload Status={status}, DateFrom={dateFrom:yyyy-MM-dd}, DateTo={dateTo:yyyy-MM-dd}, Series={series}");
        }

        public Task<Tuple<bool, string>> ProcessingEFacturaDownload()
        {
            return Done("ProcessingEFacturaDownload");
        }

        public Task<Tuple<bool, string>> ProcessingETransport(string status, DateTime dateFrom, DateTime dateTo, string series)
        {
            return Done($"ProcessingETransport Status={status}, DateFrom={dateFrom:yyyy-MM-dd}, DateTo={dateTo:yyyy-MM-dd}, Series={series}");
        }

        private Task<Tuple<bool, string>> Done(string operation)
        {
            int company = xSupport.ConnectionInfo.CompanyId;
            string line = $"{operation}, Company={company}";
            string folder = Path.GetDirectoryName(typeof(Autorun).Assembly.Location);
            File.AppendAllText(Path.Combine(folder, $"s1EDocs_{company}_log.txt"), line + Environment.NewLine);
            return Task.FromResult(Tuple.Create(true, line));
        }
    }
}
