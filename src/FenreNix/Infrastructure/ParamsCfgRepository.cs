/*
 * Loads and saves the application's INI settings, kept in FenreNixParams.cfg and
 * FenreNixParamsAuto.cfg in the executable's directory. GetConfiguration reads the main file into
 * a ParamsModel: the PATHS entries decide the connection mode, a comma list of company ids selects
 * AUTORUN_<id> sections, and an optional TASKSCHEDULER section fills the scheduling fields. Date
 * and time entries pass through GetDateFromExpression, which accepts "logindate" with a signed day
 * offset or a fixed day-first date. Save merges paths and credentials into the main file and DUK
 * settings into the auto file, creating empty files first. SaveDefaultFileConfig seeds both files
 * from the parent directory, and only when neither file exists.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using IniParser.Model;
using FenreNix.Forms;
using Ini = IniParser.Model;

namespace FenreNix.Infrastructure
{
    public class ParamsCfgRepository : IParamsCfgRepository
    {
        #region General
        /// <summary>
        /// Every read and write goes through this parser, so each method rereads the file from disk
        /// instead of caching it.
        /// </summary>
        private readonly IIniFileParser iniFileParser;

        string name = "FenreNixParams.cfg";

        /// <summary>
        /// The constructor resolves directory, filename and filenameAuto once, so both files always
        /// sit in the executable's base directory.
        /// </summary>
        string directory;
        string filename;
        string filenameAuto;

        FenreNix.Infrastructure.Logging.ILogger<MainForm> _logger;
        #endregion

        public bool Autorun { get; set; }
        public bool Autoxml { get; set; }
        public Dictionary<string, string> FilterRowsMapDefault = new Dictionary<string, string>();

        /// <summary>
        /// pathsSection, companySection and taskSchedulerSection are overwritten on each
        /// GetConfiguration call and hold the sections from the most recent read.
        /// </summary>
        SectionData pathsSection;
        SectionData companySection;
        SectionData configSection;
        SectionData eFacturaSection;
        SectionData debugSection;
        SectionData autorunSection;
        SectionData taskSchedulerSection;
        SectionData taskSchedulerSection_Sample;
        /// <summary>
        /// Resolves the two file paths and turns Autorun on; no file is read or created here.
        /// </summary>
        public ParamsCfgRepository(IIniFileParser iniFileParser, ConfigurationArguments configurationArguments, FenreNix.Infrastructure.Logging.ILogger<MainForm> logger)
        {
            name = "FenreNixParams.cfg";
            directory = AppDomain.CurrentDomain.BaseDirectory;
            filename = Path.Combine(directory, name);
            filenameAuto = Path.Combine(directory, "FenreNixParamsAuto.cfg");
            this.iniFileParser = iniFileParser;
            Autorun = true;
            _logger = logger;
        }

        /// <summary>
        /// Throws FileNotFoundException when the main file is missing; any exception is logged at
        /// Info level and thrown again to the caller.
        /// </summary>
        public ParamsModel GetConfiguration()
        {
            try
            {
                _logger.Info($"ParamsCfgRepository : GetConfiguration() : START");

                if (!File.Exists(filename))
                {
                    throw new FileNotFoundException($"Invalid file: {filename}");
                }

                ParamsModel parameters = new ParamsModel();
                // Autorun is true here whatever the file says, since no key sets it.
                parameters.Autorun = true;

                var parserData = iniFileParser.ReadFile(filename);

                // PATHS must exist: when it is absent, FirstOrDefault gives null and the next line
                // throws NullReferenceException, which is logged and rethrown; the COMPANY lookup
                // below behaves the same way.
                pathsSection = parserData.Sections.FirstOrDefault(x => string.Equals(x.SectionName, "PATHS", StringComparison.InvariantCultureIgnoreCase));
                parameters.OnPremiseFolderPath = pathsSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "OnPremiseFolderPath", StringComparison.InvariantCultureIgnoreCase))?.Value;
                parameters.OnAzureFolderPath = pathsSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "OnAzureFolderPath", StringComparison.InvariantCultureIgnoreCase))?.Value;
                // OnPremiseFolderPath wins when both paths are set; with neither, Mode keeps the
                // value ParamsModel starts with and only a log line records it.
                if (!string.IsNullOrEmpty(parameters.OnPremiseFolderPath))
                {
                    parameters.Mode = ConnectionMode.OnPremise;
                }
                else if (!string.IsNullOrEmpty(parameters.OnAzureFolderPath))
                {
                    parameters.Mode = ConnectionMode.OnCloud;
                }
                else
                {
                    _logger.Info($"ParamsCfgRepository : GetConfiguration() : Invalid ConnectionMode");
                }

                companySection = parserData.Sections.FirstOrDefault(x => string.Equals(x.SectionName, "COMPANY", StringComparison.InvariantCultureIgnoreCase));
                string companiesCfg = companySection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Companies", StringComparison.InvariantCultureIgnoreCase))?.Value;

                parameters.Companies = new Dictionary<string, int>();
                if (!string.IsNullOrEmpty(companiesCfg))
                {
                    // Example: "1,2,x" yields keys "1" and "2" and skips "x"; "1,1" makes Add
                    // throw on the duplicate key, which aborts the whole read.
                    string[] companiesArr = companiesCfg.Split(',');
                    foreach (string company in companiesArr)
                    {
                        if (int.TryParse(company, out int companyId))
                        {
                            // The raw text, not the number, becomes the key, so " 2" parses as 2
                            // but looks for section "AUTORUN_ 2", which will not match
                            // "AUTORUN_2".
                            parameters.Companies.Add(company, companyId);
                        }
                    }
                }

                parameters.AutorunConfig = new List<AutorunConfig>();

                foreach (var company in parameters.Companies)
                {
                    // This local hides the field of the same name; the lookup ignores case, and a
                    // company without its own section adds no AutorunConfig.
                    var autorunSection = parserData.Sections.FirstOrDefault(x => string.Equals(x.SectionName, $"AUTORUN_{company.Key}", StringComparison.InvariantCultureIgnoreCase));

                    if (autorunSection != null)
                    {
                        string _connection = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Connection", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _username = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Username", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _password = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Password", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _company = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Company", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _branch = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Branch", StringComparison.InvariantCultureIgnoreCase))?.Value;

                        string _eFacturaEnabled = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eFacturaEnabled", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _eFacturaDownloadEnabled = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eFacturaDownloadEnabled", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _eTransportEnabled = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eTransportEnabled", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        string _eFacturaStatus = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eFacturaStatus", StringComparison.InvariantCultureIgnoreCase))?.Value;
                        // An empty time expression skips time parsing, so a missing key yields
                        // today and "logindate - 1" yields yesterday, each still carrying the
                        // current time of day until truncated below.
                        DateTime _eFacturaDateFrom = GetDateFromExpression(autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eFacturaDateFrom", StringComparison.InvariantCultureIgnoreCase))?.Value, "");
                        DateTime _eFacturaDateTo = GetDateFromExpression(autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eFacturaDateTo", StringComparison.InvariantCultureIgnoreCase))?.Value, "");
                        string _eFacturaSeries = autorunSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "eFacturaSeries", StringComparison.InvariantCultureIgnoreCase))?.Value;

                        // FolderPath follows Mode, taking the on-premise path only for OnPremise
                        // and the Azure path otherwise, and both eFactura dates are cut to
                        // midnight.
                        parameters.AutorunConfig.Add(new AutorunConfig()
                        {
                            Mode = parameters.Mode,
                            FolderPath = parameters.Mode == ConnectionMode.OnPremise ? parameters.OnPremiseFolderPath : parameters.OnAzureFolderPath,
                            Connection = _connection,
                            Username = _username,
                            Password = _password,
                            Company = _company,
                            Branch = _branch,
                            eFacturaEnabled = _eFacturaEnabled,
                            eFacturaDownloadEnabled = _eFacturaDownloadEnabled,
                            eTransportEnabled = _eTransportEnabled,
                            eFacturaStatus = _eFacturaStatus,
                            eFacturaDateFrom = new DateTime(_eFacturaDateFrom.Year, _eFacturaDateFrom.Month, _eFacturaDateFrom.Day, 00, 00, 00, 000),
                            eFacturaDateTo = new DateTime(_eFacturaDateTo.Year, _eFacturaDateTo.Month, _eFacturaDateTo.Day, 00, 00, 00, 000),
                            eFacturaSeries = _eFacturaSeries
                        });
                    }
                }

                // SETTINGS - TASK SCHEDULER
                taskSchedulerSection = parserData.Sections.FirstOrDefault(x => string.Equals(x.SectionName, "TASKSCHEDULER", StringComparison.InvariantCultureIgnoreCase));
                // The section is optional; when it is absent every scheduler field keeps the value
                // ParamsModel starts with.
                if (taskSchedulerSection != null)
                {
                    string _createTaskScheduler = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "CreateTaskScheduler", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    if (!string.IsNullOrEmpty(_createTaskScheduler))
                    {
                        // Only "true" or "false", in any case, parse; any other text leaves
                        // CreateTaskScheduler unchanged.
                        if (bool.TryParse(_createTaskScheduler, out bool _createTaskSchedulerBool))
                        {
                            parameters.CreateTaskScheduler = _createTaskSchedulerBool;
                        }
                    }

                    // Name, Program and the two repeat settings are copied as raw strings and
                    // become null when the key is missing.
                    parameters.TaskSchedulerName = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Name", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    parameters.TaskSchedulerProgram = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Program", StringComparison.InvariantCultureIgnoreCase))?.Value;

                    string _taskSchedulerFrequency = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "Frequency", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    if (!string.IsNullOrEmpty(_taskSchedulerFrequency))
                    {
                        parameters.TaskSchedulerFrequency = _taskSchedulerFrequency;
                    }

                    string _taskSchedulerStartDate = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "StartDate", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    string _taskSchedulerStartTime = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "StartTime", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    // Date and time are parsed together, then split: StartDate "logindate + 1"
                    // with StartTime "14:30:00" gives tomorrow at midnight as the date and 14:30
                    // as the time of day.
                    DateTime _taskSchedulerStartDateExpression = GetDateFromExpression(_taskSchedulerStartDate, _taskSchedulerStartTime);
                    parameters.TaskSchedulerStartDate = new DateTime(_taskSchedulerStartDateExpression.Year, _taskSchedulerStartDateExpression.Month, _taskSchedulerStartDateExpression.Day, 00, 00, 00, 000);
                    parameters.TaskSchedulerStartTime = _taskSchedulerStartDateExpression.TimeOfDay;

                    string _recurNumberDays = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "RecurNumberDays", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    if (!string.IsNullOrEmpty(_recurNumberDays))
                    {
                        // A value that is not a whole number leaves TaskSchedulerRecurNumberDays
                        // unchanged.
                        if (int.TryParse(_recurNumberDays, out int _recurNumberDaysInt))
                        {
                            parameters.TaskSchedulerRecurNumberDays = _recurNumberDaysInt;
                        }
                    }

                    string _recurDaysOfWeek = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "RecurDaysOfWeek", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    if (!string.IsNullOrEmpty(_recurDaysOfWeek))
                    {
                        parameters.TaskSchedulerRecurDaysOfWeek = _recurDaysOfWeek;
                    }

                    parameters.TaskSchedulerRepeatTaskEvery = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "RepeatTaskEvery", StringComparison.InvariantCultureIgnoreCase))?.Value;
                    parameters.TaskSchedulerRepeatTaskForDuration = taskSchedulerSection.Keys.FirstOrDefault(x => string.Equals(x.KeyName, "RepeatTaskForDuration", StringComparison.InvariantCultureIgnoreCase))?.Value;
                }

                _logger.Info($"ParamsCfgRepository : GetConfiguration() END");

                return parameters;
            }
            catch (Exception x)
            {
                _logger.Info($"ParamsCfgRepository : GetConfiguration() CATCH ERROR : {x.Message}");

                throw x;
            }
        }

        /// <summary>
        /// Creates each file empty when missing so ReadFile has something to parse, then sets only
        /// the listed keys and writes the whole data back, so any other sections and keys already
        /// in the files remain.
        /// </summary>
        public void Save(ParamsModel paramsModel)
        {
            try
            {
                if (!File.Exists(filename))
                {
                    File.WriteAllText(filename, string.Empty);
                }
                IniData data = iniFileParser.ReadFile(filename);

                data["PATHS"]["OnPremiseFolderPath"] = paramsModel.OnPremiseFolderPath;
                data["PATHS"]["OnAzureFolderPath"] = paramsModel.OnAzureFolderPath;
                // These CONFIG keys are written here, while GetConfiguration reads only PATHS,
                // COMPANY, AUTORUN_ and TASKSCHEDULER.
                data["CONFIG"]["connection"] = paramsModel.Connection;
                data["CONFIG"]["mode"] = paramsModel.Mode.ToString();
                data["CONFIG"]["user"] = paramsModel.User;
                data["CONFIG"]["password"] = paramsModel.Password;

                iniFileParser.WriteFile(filename, data);

                // If either file cannot be written, the exception reaches the caller.
                if (!File.Exists(filenameAuto))
                {
                    File.WriteAllText(filenameAuto, string.Empty);
                }
                IniData dataAuto = iniFileParser.ReadFile(filenameAuto);
                dataAuto["DUK"]["FolderPath"] = paramsModel.FolderPath;
                dataAuto["DUK"]["declarationtype"] = paramsModel.DeclarationType;
                // Booleans are stored as "1" or "0", not as "true" or "false".
                dataAuto["DUK"]["autoxml"] = paramsModel.AutoXml ? "1" : "0";
                dataAuto["DUK"]["validation"] = paramsModel.Validation ? "1" : "0";
                dataAuto["DUK"]["sign"] = paramsModel.Sign ? "1" : "0";
                dataAuto["DUK"]["smartCard"] = paramsModel.SmartCard;

                iniFileParser.WriteFile(filenameAuto, dataAuto);
            }
            catch (Exception x)
            {
                // e.g. inaccessible file due to antivirus software
                throw;
            }
        }

        /// <summary>
        /// Runs only when neither config file exists and looks one level above the executable's
        /// directory. Defaults are written only when Xplorer.exe sits there: a cloud profile when
        /// PARAMS.CFG in that folder has a line containing "SAAS:", otherwise an on-premise
        /// profile. Any exception is swallowed, so a failure leaves no file and no log entry.
        /// </summary>
        private void SaveDefaultFileConfig()
        {
            try
            {
                // avoid check if params config file already exists
                if (File.Exists(filename) || File.Exists(filenameAuto))
                {
                    return;
                }

                // GetDirectoryName of the file path gives the base directory, and GetParent moves
                // one level up from it.
                string workingDirectory = Directory.GetParent(Path.GetDirectoryName(filename)).ToString();

                string paramsAzure = "";
                if (File.Exists(Path.Combine(workingDirectory, "Xplorer.exe")))
                {
                    // check in ParamsFile from process folder in if contains SAAS config
                    if (File.Exists(Path.Combine(workingDirectory, "PARAMS.CFG")))
                    {
                        // The first line containing "SAAS:" is kept, or null when there is none.
                        paramsAzure = File.ReadAllLines(Path.Combine(workingDirectory, "PARAMS.CFG")).FirstOrDefault(x => x.Contains("SAAS:"))?.ToString();

                        if (!string.IsNullOrWhiteSpace(paramsAzure))
                        {
                            ParamsModel parametersInit = new ParamsModel()
                            {
                                OnAzureFolderPath = workingDirectory,
                                Connection = "",
                                Mode = ConnectionMode.OnCloud,
                                User = "Admin",
                                Password = "",
                                FolderPath = "",
                                AutoXml = true,
                                Validation = true,
                                Sign = true,
                                DeclarationType = "D406"
                            };

                            // Save creates both files, so later calls stop at the existence check
                            // above.
                            Save(parametersInit);
                        }
                    }
                    // only check On Premise configuration if not saas configuration
                    if (string.IsNullOrWhiteSpace(paramsAzure))
                    {
                        // check if exists config .XCO file in scope to determinate Connection name
                        Xco firstXCO = Directory.EnumerateFiles(workingDirectory, "*.xco", SearchOption.TopDirectoryOnly).Select(x => new Xco(x)).FirstOrDefault();

                        // generate .cfg file with default On Premise parameters
                        ParamsModel parametersInit = new ParamsModel()
                        {
                            OnPremiseFolderPath = workingDirectory,
                            Connection = firstXCO?.Name,
                            Mode = ConnectionMode.OnPremise,
                            User = "Admin",
                            Password = "",
                            FolderPath = "",
                            AutoXml = true,
                            Validation = true,
                            Sign = true,
                            DeclarationType = "D406"
                        };

                        Save(parametersInit);
                    }
                }
            }
            catch (Exception x)
            {
            }
        }

        /// <summary>
        /// Unlike Save, does nothing when the main file is missing; otherwise sets one key and
        /// rewrites the whole file.
        /// </summary>
        public void SaveSectionItemValue(string section, string item, string value)
        {
            if (File.Exists(filename))
            {
                IniData data = iniFileParser.ReadFile(filename);

                data[section][item] = value;

                iniFileParser.WriteFile(filename, data);
            }
        }

        private DateTime GetDateFromExpression(string expressionDate, string expressionTime)
        {
            // e.g. of expression valid cases (for now):
            //
            // eFacturaSection:
            // eFacturaDateFrom=logindate - 3
            // eFacturaDateFrom=logindate - 2
            // eFacturaDateFrom=logindate - 1
            // eFacturaDateFrom=logindate 
            // eFacturaDateFrom=logindate + 1
            // eFacturaDateFrom=logindate + 2
            // eFacturaDateFrom=logindate + 3
            // eFacturaDateFrom=logindate + X
            // eFacturaDateFrom=01/10/2022
            // eFacturaDateFrom=1/10/2022
            // eFacturaDateFrom=01/1/2022
            // eFacturaDateFrom=dd.MM.yyyy
            //
            // autorunSection:
            // eFacturaSection.eFacturaDateFrom=logindate - 3
            // eFacturaSection.eFacturaDateFrom=logindate - 2
            // eFacturaSection.eFacturaDateFrom=logindate - 1
            // eFacturaSection.eFacturaDateFrom=logindate or logindate + 0
            // eFacturaSection.eFacturaDateFrom=logindate + 1
            // eFacturaSection.eFacturaDateFrom=logindate + 2
            // eFacturaSection.eFacturaDateFrom=logindate + 3
            // eFacturaSection.eFacturaDateFrom=logindate + X
            // eFacturaSection.eFacturaDateFrom=01/10/2022
            // eFacturaSection.eFacturaDateFrom=1/10/2022
            // eFacturaSection.eFacturaDateFrom=01/1/2022
            // eFacturaSection.eFacturaDateFrom=dd.MM.yyyy

            // patern: option1 or option2

            DateTime dt = DateTime.Now;
            int dayCorrection = 0;

            // Null or empty is treated as "logindate", meaning today with no offset.
            if (string.IsNullOrEmpty(expressionDate))
            {
                expressionDate = "logindate";
            }

            if (expressionDate.Contains("logindate"))
            {
                dt = DateTime.Now;
                // The word and every space are stripped and the rest is read as a signed integer:
                // "logindate - 3" becomes "-3", three days back; "logindate" alone leaves "",
                // which fails and gives 0.
                if (int.TryParse(expressionDate.Replace("logindate", "").Replace(" ", ""), out int _dayCorrection))
                {
                    dayCorrection = _dayCorrection;
                }
                else
                {
                    dayCorrection = 0;
                }
            }
            else
            {
                dayCorrection = 0;
                // The formats are tried in order with the invariant culture and read day first:
                // "1/10/2022" fails both dd patterns, then matches d/MM/yyyy as 1 October 2022.
                if (DateTime.TryParseExact(expressionDate, "dd/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime))
                {
                    dt = dateTime;
                }
                else if (DateTime.TryParseExact(expressionDate, "dd/M/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime2))
                {
                    dt = dateTime2;
                }
                else if (DateTime.TryParseExact(expressionDate, "d/MM/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime3))
                {
                    dt = dateTime3;
                }
                else if (DateTime.TryParseExact(expressionDate, "d/M/yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime4))
                {
                    dt = dateTime4;
                }
                else if (DateTime.TryParseExact(expressionDate, "dd.MM.yyyy", CultureInfo.InvariantCulture, DateTimeStyles.None, out DateTime dateTime5))
                {
                    dt = dateTime5;
                }
                else
                {
                    // Text in none of the five formats falls back to the current moment, with no
                    // error raised.
                    dt = DateTime.Now;
                }
            }

            // Time is applied before the day offset, so "logindate + 1" with "14:30:00" ends up
            // tomorrow at 14:30.
            if (!string.IsNullOrEmpty(expressionTime))
            {
                dt = GetTimeFromExpression(expressionTime, dt);
            }

            // For fixed dates dayCorrection is 0, so only logindate expressions shift the result.
            return dt.AddDays(dayCorrection);
        }

        /// <summary>
        /// For a logintime expression, with or without an offset, the result is DateTime.Now, so
        /// the date passed in is replaced by today. Other text is parsed with the current culture,
        /// and its short time string is joined to dateTime's date and parsed again; where the short
        /// pattern omits seconds, "14:30:45" becomes 14:30. Text that is not a time throws
        /// FormatException, which GetConfiguration logs and rethrows.
        /// </summary>
        private DateTime GetTimeFromExpression(string expressionTime, DateTime dateTime)
        {
            // e.g. of expression valid cases (for now):
            //
            // eFacturaSection:
            // eFacturaTimeFrom=logintime - 3
            // eFacturaTimeFrom=logintime - 2
            // eFacturaTimeFrom=logintime - 1
            // eFacturaTimeFrom=logintime 
            // eFacturaTimeFrom=logintime + 1
            // eFacturaTimeFrom=logintime + 2
            // eFacturaTimeFrom=logintime + 3
            // eFacturaTimeFrom=logintime + X
            // eFacturaTimeFrom=10:00:00
            // eFacturaTimeFrom=14:30:00
            // eFacturaTimeFrom=0:40:00
            //
            // autorunSection:
            // eFacturaSection.eFacturaTimeFrom=logintime - 3
            // eFacturaSection.eFacturaTimeFrom=logintime - 2
            // eFacturaSection.eFacturaTimeFrom=logintime - 1
            // eFacturaSection.eFacturaTimeFrom=logintime or logintime + 0
            // eFacturaSection.eFacturaTimeFrom=logintime + 1
            // eFacturaSection.eFacturaTimeFrom=logintime + 2
            // eFacturaSection.eFacturaTimeFrom=logintime + 3
            // eFacturaSection.eFacturaTimeFrom=logintime + X
            // eFacturaSection.eFacturaTimeFrom=10:00:00
            // eFacturaSection.eFacturaTimeFrom=14:30:00
            // eFacturaSection.eFacturaTimeFrom=0:40:00

            // patern: option1 or option2

            DateTime dt = DateTime.Now;

            if (string.IsNullOrEmpty(expressionTime))
            {
                expressionTime = "logintime";
            }

            if (expressionTime.Contains("logintime"))
            {
                if (int.TryParse(expressionTime.Replace("logintime", "").Replace(" ", ""), out int _timeCorrection))
                {
                }
                else
                {
                }
            }
            else
            {
                DateTime timeValue = Convert.ToDateTime(expressionTime);
                dt = DateTime.Parse(dateTime.ToShortDateString() + " " + timeValue.ToShortTimeString());
            }

            return dt;
        }
    }
}
