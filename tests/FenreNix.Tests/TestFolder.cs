using FenreNix.Forms;
using FenreNix.Infrastructure;
using FenreNix.Infrastructure.Logging;
using Infrastructure.Softone;
using Infrastructure.Softone.Interface;
using System;
using System.IO;
using System.Text;

namespace FenreNix.Tests
{
    /// <summary>
    /// The folder beside the test assembly, where the program looks for its settings, plug-in and log.
    /// </summary>
    internal static class TestFolder
    {
        public static readonly string Folder = AppDomain.CurrentDomain.BaseDirectory;
        public static readonly string Erp = Path.Combine(Folder, "ERP");

        public static string PathOf(string name) => Path.Combine(Folder, name);

        public static string Paths => $"[PATHS]\nOnPremiseFolderPath={Erp}\n";

        /// <summary>
        /// An AUTORUN_ section logging in as Admin to company id, branch id, with the flag enabled set.
        /// </summary>
        public static string Section(string id, string enabled, string more = "") =>
            $"[AUTORUN_{id}]\nConnection=Main\nUsername=Admin\nPassword=\nCompany={id}\nBranch={id}\n{enabled}=true\n{more}\n";

        public static void WriteSettings(string text) => File.WriteAllText(PathOf("FenreNixParams.cfg"), text);

        public static string Settings() => File.ReadAllText(PathOf("FenreNixParams.cfg"));

        /// <summary>
        /// What the action appends to the file.
        /// </summary>
        public static string Tail(string name, Action action)
        {
            string path = PathOf(name);
            int start = File.Exists(path) ? (int)new FileInfo(path).Length : 0;
            action();
            byte[] bytes = File.Exists(path) ? File.ReadAllBytes(path) : new byte[0];
            return Encoding.UTF8.GetString(bytes, Math.Min(start, bytes.Length), Math.Max(bytes.Length - start, 0));
        }

        /// <summary>
        /// Runs MainForm.Autorun with these settings and returns what it logs; Autorun logs its own
        /// error before it rethrows it.
        /// </summary>
        public static string RunLog(string settings)
        {
            WriteSettings(settings);
            foreach (var plugInLog in Directory.GetFiles(Folder, "s1EDocs_*_log.txt"))
            {
                File.Delete(plugInLog);
            }
            return Tail("FenreNix.log", () =>
            {
                try
                {
                    new MainForm().Autorun().GetAwaiter().GetResult();
                }
                catch (Exception)
                {
                }
            });
        }

        public static string PlugInLog(string company)
        {
            string path = PathOf($"s1EDocs_{company}_log.txt");
            return File.Exists(path) ? File.ReadAllText(path) : "";
        }

        public static ConfigurationProvider Configuration()
        {
            WriteSettings(Paths + "[COMPANY]\nCompanies=\n");
            return new ConfigurationProvider(new ParamsCfgRepository(new IniFileParser(), new ConfigurationArguments(), new NLogLogger<MainForm>()), null);
        }

        public static ISoftoneService Login()
        {
            var configuration = new SoftoneConfiguration();
            configuration.InitFolder(Erp);
            return new SoftoneServiceFactory(new SoftoneLibFactory(configuration, new SoftoneInitializer())).Create("Admin", "", 1000, 1000, DateTime.Now);
        }
    }
}
