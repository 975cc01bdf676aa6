/*
 * Runs the unattended e-invoicing workflow behind a maximized WinForms window. Autorun loads the
 * configuration through InitializeObjects, then does one of two things: it registers a Windows
 * scheduled task via CreateTaskScheduler and clears the config flag with SaveConfigurationMode, or
 * it loads the s1EDocs plugin assembly and processes each configured company. For each company,
 * GetConnectionCompany logs in to Softone and stores the session's XSupport on the company config,
 * and AutorunCompany then invokes one plugin method on it by reflection. The loaded assembly is
 * kept in _DLL between these steps, so AutorunCompany depends on Autorun having loaded it first.
 * Results travel as tuples of success flag and message and are written to the logger.
 */
using System;
using System.ComponentModel;
using System.IO;
using System.IO.Pipes;
using System.Linq;
using System.Reflection;
using System.Threading.Tasks;
using System.Windows.Forms;
using Infrastructure;
using global::Infrastructure.Softone;
using global::Infrastructure.Softone.Interface;
using FenreNix.Infrastructure;
using FenreNix.Infrastructure.Logging;
using FenreNix.General;
using Microsoft.Win32.TaskScheduler;
using Softone;
using System.Drawing;
using System.Windows.Forms.VisualStyles;
using FenreNix.Forms;

namespace FenreNix.Forms
{
    /// <summary>
    /// Form whose visible content is the company-name and build labels laid out in
    /// InitializeComponent; the processing runs through the public Autorun entry point.
    /// </summary>
    public class MainForm : Form
    {
        #region Attributes

        /// <summary>
        /// Receives every progress and error message of this form; errors are written at the Info
        /// level too.
        /// </summary>
        private readonly Infrastructure.Logging.ILogger<MainForm> _logger;

        /// <summary>
        /// Both the provider and the repository are replaced by InitializeObjects at the start of
        /// Autorun, so values passed to the first constructor do not survive into a run.
        /// </summary>
        private IConfigurationProvider _configurationProvider;
        private IParamsCfgRepository _configurationRepository;

        /// <summary>
        /// Plugin assembly loaded from s1EDocs.dll in Autorun and read by AutorunCompany; it is
        /// null until that load succeeds.
        /// </summary>
        private System.Reflection.Assembly _DLL;
        #endregion

        #region Constructor

        /// <summary>
        /// Takes its logger and configuration objects from the caller; the parameterless
        /// constructor builds its own logger instead.
        /// </summary>
        public MainForm(Infrastructure.Logging.ILogger<MainForm> logger,
            IConfigurationProvider configurationProvider,
            IParamsCfgRepository configurationRepository)
        {
            this._logger = logger;
            this._configurationProvider = configurationProvider;
            this._configurationRepository = configurationRepository;

            InitializeComponent();
        }


        /// <summary>
        /// Used when no dependencies are supplied: configures NLog and creates the logger, leaving
        /// the configuration fields for InitializeObjects to fill.
        /// </summary>
        public MainForm()
        {
            // Sets the process-wide NLog configuration, which applies to every NLog logger and not
            // only to this form's.
            NLog.LogManager.Configuration = LoggerManager.GetConfig(true);
            this._logger = new NLogLogger<MainForm>();
            InitializeComponent();
        }
        #endregion

        #region Initialize Methods
        /// <summary>
        /// Builds the configuration repository over an IniFileParser and ConfigurationArguments,
        /// loads the parameters into the shared Globals.ParamsModel, and wraps the repository in a
        /// provider. It returns true whenever it completes; an exception while loading propagates
        /// to Autorun.
        /// </summary>
        private bool InitializeObjects()
        {
            _logger.Info("Main : InitializeObjects() : START");
            _configurationRepository = new ParamsCfgRepository(new IniFileParser(), new ConfigurationArguments(), _logger);
            // Autorun reads the connection mode and plugin folder from this global, so it must be
            // set before the plugin is loaded.
            General.Globals.ParamsModel = _configurationRepository.GetConfiguration();
            // The provider's ParamsModel is what CreateTaskScheduler reads its settings from and
            // what GetConnectionCompany writes the company name into.
            _configurationProvider = new ConfigurationProvider(_configurationRepository, null);
            _logger.Info("Main : InitializeObjects() : END");
            return true;
        }

        /// <summary>
        /// Runs one plugin operation for a company whose login has already produced an XSupport.
        /// The flags are tested in the order upload, download, transport, and only the first true
        /// one runs; when none is true the result is success with a nothing-to-execute message. The
        /// returned flag is the plugin's own success flag, but the returned text is a parameter
        /// summary plus a pointer to the company's plugin log, not the plugin's message. Any
        /// exception, including a missing method or a failure inside the plugin, becomes a false
        /// result carrying that exception's message.
        /// </summary>
        public async Task<Tuple<bool, string>> AutorunCompany(AutorunConfig autorunConfig)
        {
            try
            {
                
                // A null or unparsable value leaves the flag false, so a malformed setting simply
                // disables that operation.
                bool.TryParse(autorunConfig.eFacturaEnabled, out var eFacturaEnabled);
                bool.TryParse(autorunConfig.eFacturaDownloadEnabled, out var eFacturaDownloadEnabled);
                bool.TryParse(autorunConfig.eTransportEnabled, out var eTransportEnabled);
                var S1DocsMessageError = string.Empty;

                // Set by Autorun from the login result; when it is null, the stored login error
                // message is returned as the failure text.
                var xSupport = autorunConfig.xSupport;
                if (xSupport == null)
                {
                    return Tuple.Create(false, autorunConfig.xSupportMessage);
                }

                // The plugin type is found by name in the assembly loaded in Autorun, so _DLL must
                // be set before this is called. A missing type is reported before any instance is
                // made.
                var classS1EDocs = _DLL.GetType("s1EDocs.Autorun");

                if (classS1EDocs == null)
                {
                    S1DocsMessageError += Environment.NewLine + "s1Docs is null";
                    return Tuple.Create(false, S1DocsMessageError);
                }
                // The plugin type must have a constructor taking the XSupport instance; otherwise
                // CreateInstance throws and the catch below returns the exception's message.
                var objectS1EDocs = Activator.CreateInstance(classS1EDocs, xSupport);
                var autorunResult = Tuple.Create(false, "Undefined");

                if (classS1EDocs != null)
                {
                    var S1DocsMessage = string.Empty;

                    if (eFacturaEnabled)
                    {
                        S1DocsMessage = $"Parameters: Status={autorunConfig.eFacturaStatus}, DateFrom={autorunConfig.eFacturaDateFrom}, DateTo={autorunConfig.eFacturaDateTo}, Series={autorunConfig.eFacturaSeries}";
                        // Upload receives status, start date, end date and series in that order.
                        // The plugin task is waited on synchronously through Result rather than
                        // awaited.
                        autorunResult = ((Task<Tuple<bool, string>>)classS1EDocs.GetMethod("ProcessingEFacturaUpload").Invoke(objectS1EDocs, new object[] { autorunConfig.eFacturaStatus, autorunConfig.eFacturaDateFrom, autorunConfig.eFacturaDateTo, autorunConfig.eFacturaSeries })).Result;
                    }
                    else if (eFacturaDownloadEnabled)
                    {
                        S1DocsMessage = $"Parameters: No parameters";
                        // Download takes no arguments and is awaited.
                        autorunResult = await (Task<Tuple<bool, string>>)classS1EDocs.GetMethod("ProcessingEFacturaDownload").Invoke(objectS1EDocs, null);
                    }
                    else if (eTransportEnabled)
                    {
                        S1DocsMessage = $"Parameters: Status={autorunConfig.eFacturaStatus}, DateFrom={autorunConfig.eFacturaDateFrom}, DateTo={autorunConfig.eFacturaDateTo}, Series={autorunConfig.eFacturaSeries}";
                        // Transport takes the eFactura status, date and series settings as its
                        // arguments, so it is configured through the same fields as upload.
                        autorunResult = ((Task<Tuple<bool, string>>)classS1EDocs.GetMethod("ProcessingETransport").Invoke(objectS1EDocs, new object[] { autorunConfig.eFacturaStatus, autorunConfig.eFacturaDateFrom, autorunConfig.eFacturaDateTo, autorunConfig.eFacturaSeries })).Result;
                    }
                    else
                    {
                        return Tuple.Create(true, "There is nothing to execute");
                    }

                    // The Romanian text asks the reader to check the plugin log named after the
                    // company; for Company 1000 that file is s1EDocs_1000_log.txt.
                    string s1DocsLogFileName = $"Pentru informatii suplimentare verificati fisierul de log s1EDocs_{autorunConfig.Company}_log.txt";

                    S1DocsMessage += $" " + Environment.NewLine + $"Message: " + s1DocsLogFileName;

                    S1DocsMessageError = S1DocsMessage ?? "";
                    return Tuple.Create(autorunResult.Item1, S1DocsMessageError);
                }
                return Tuple.Create(false, "Undefined");
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, ex.Message);
            }
        }

        /// <summary>
        /// Entry point for an unattended run. With CreateTaskScheduler set in the configuration, it
        /// only registers the scheduled task; otherwise it loads the plugin and processes every
        /// entry of AutorunConfig in order. It returns true when task registration or saving the
        /// cleared flag fails. It returns false after a normal run or when a company breaks the
        /// one-flag rule. Configuration and plugin-load errors are logged and rethrown.
        /// </summary>
        public async Task<bool> Autorun()
        {
            var error = false;

            try
            {
                _logger.Info("Main : Autorun() : START");

                // Called on every run, so the configuration is reread rather than reused from a
                // previous call; its return value is not checked.
                InitializeObjects();

                // Falls back to a second read only when the global is still null after
                // InitializeObjects; a null result stops the run with an exception.
                ParamsModel paramsModel = General.Globals.ParamsModel == null ? this._configurationRepository.GetConfiguration() : General.Globals.ParamsModel;

                if (paramsModel == null)
                {
                    throw new Exception("Invalid configuation !");
                }

                // The two branches are exclusive: a start that registers the task processes no
                // companies.
                if (paramsModel.CreateTaskScheduler)
                {
                    // A registration failure is already logged inside CreateTaskScheduler; the
                    // flag stays set, so the next start tries to register again.
                    var createTaskSchedulerStatus = await this.CreateTaskScheduler();

                    if (!createTaskSchedulerStatus)
                    {
                        return true;
                    }
                    // The flag is cleared both in memory and in the TASKSCHEDULER section of the
                    // file, so the next start, for example the scheduled task itself, processes
                    // the companies. If the save fails, true is returned and the next start
                    // registers the task again.
                    this._configurationProvider.ParamsModel.CreateTaskScheduler = false;
                    var saveConfigurationMode = await this.SaveConfigurationMode(ParamsSection.TaskScheduler.ToString().ToUpper(), "CreateTaskScheduler", "false");

                    if (!saveConfigurationMode)
                    {
                        return true;
                    }
                }
                else
                {
                    // Declared outside the try so the catch can report the path that was tried.
                    var s1EDocsFilePath = string.Empty;

                    try
                    {
                        var xSupportDLLPath = string.Empty;
                        var xSupportDLLPathInfo = string.Empty;

                        // The plugin folder depends on the connection mode read from the global
                        // model. Any other mode leaves it empty, so the fallback path becomes
                        // plain s1EDocs.dll, which is resolved against the current directory.
                        switch (General.Globals.ParamsModel.Mode)
                        {
                            case ConnectionMode.OnPremise:
                                xSupportDLLPath = General.Globals.ParamsModel.OnPremiseFolderPath;
                                break;
                            case ConnectionMode.OnCloud:
                                xSupportDLLPath = General.Globals.ParamsModel.OnAzureFolderPath;
                                break;
                        }

                        // A copy next to the executable takes precedence over the one in the
                        // mode's folder; the second location is tried only when the first file
                        // does not exist.
                        s1EDocsFilePath = Path.Combine(AppDomain.CurrentDomain.BaseDirectory, "s1EDocs.dll");

                        if (!File.Exists(s1EDocsFilePath))
                        {
                            s1EDocsFilePath = Path.Combine(xSupportDLLPath, "s1EDocs.dll");
                        }

                        if (!File.Exists(s1EDocsFilePath))
                        {
                            throw new Exception("Invalid file " + s1EDocsFilePath);
                        }

                        // LoadFile loads this exact file into the process, where it stays for the
                        // process lifetime and is used by every AutorunCompany call in the loop
                        // below.
                        _DLL = Assembly.LoadFile(s1EDocsFilePath);
                        this._logger.Info("Main : Load s1EDocs.dll SUCCESS: " + s1EDocsFilePath + " " + Environment.NewLine);
                    }
                    catch (Exception ex)
                    {
                        this._logger.Info("Main : Load s1EDocs.dll CATCH ERROR " + s1EDocsFilePath + Environment.NewLine + "Message=" + ex.Message + " ");

                        // Any load failure, including a missing file, is logged and rethrown with
                        // the path; the outer catch then logs it again before rethrowing.
                        throw new Exception($"Main : Load s1EDocs.dll CATCH ERROR {s1EDocsFilePath}{System.Environment.NewLine}Message={ex.Message} ");
                    }
                    var autorunconfig = paramsModel.AutorunConfig.ToList();

                    // An empty company list is treated as a configuration error and stops the run
                    // before any login.
                    if (autorunconfig != null && autorunconfig.Count() == 0)
                    {
                        throw new Exception("Invalid configuation! There is nothing to run!");
                    }
                    _logger.Info($"Main : Autorun() : RUN FOR {autorunconfig.Count()} COMPANIES");
                    // Companies are processed one at a time. A failed login or plugin call moves
                    // on to the next company, while a failed flag check ends the whole run.
                    foreach (var config in autorunconfig)
                    {
                        _logger.Info("------------------------------------------------------------------");
                        var runTaskConfigurationInfo = "Username=" + config.Username + ", Company=" + config.Company + ", Branch=" + config.Branch;

                        _logger.Info("Main : Autorun() : RUN FOR " + runTaskConfigurationInfo);

                        try
                        {
                            // The flags parse as in AutorunCompany, with missing or unparsable
                            // values counting as false. For example, true/false/false passes the
                            // check below, while true/true/false or all-false ends the run.
                            bool.TryParse(config.eFacturaEnabled, out var eFacturaEnabled);
                            bool.TryParse(config.eFacturaDownloadEnabled, out var eFacturaDownloadEnabled);
                            bool.TryParse(config.eTransportEnabled, out var eTransportEnabled);

                            // Exactly one of the three flags must be true for this company.
                            // Failing it returns false from the whole run, so the companies after
                            // this one are not processed either.
                            if (new[] { eFacturaEnabled, eFacturaDownloadEnabled, eTransportEnabled }.Count(enabled => enabled) != 1)
                            {
                                _logger.Info("Main : InitializeObjects() : WARNING - un singur parametru eFacturaEnabled/eFacturaDownloadEnabled/eTransportEnabled poate fi activ la un moment dat");
                                return false;
                            }

                            // Login returns success, a message and the XSupport object; the three
                            // checks below turn these into the xSupport and xSupportMessage fields
                            // that AutorunCompany reads.
                            var resultLogin = GetConnectionCompany(config);

                            // On failure only the message is replaced; xSupport keeps whatever
                            // value the config object already held.
                            if (!resultLogin.Item1)
                            {
                                config.xSupportMessage = resultLogin.Item2 ?? "";
                            }

                            if (resultLogin.Item1 && resultLogin.Item3 == null)
                            {
                                config.xSupportMessage = "xSupport is null";
                            }

                            if (resultLogin.Item1 && resultLogin.Item3 != null)
                            {
                                config.xSupport = resultLogin.Item3;
                                config.xSupportMessage = resultLogin.Item2 ?? "";
                            }

                            // A company without an XSupport object is logged as failed and
                            // skipped.
                            if (config.xSupport != null)
                            {
                                _logger.Info("Main : GetConnectionCompany() SUCCESS " + Environment.NewLine + config.xSupportMessage);
                            }
                            else
                            {
                                _logger.Info("Main : GetConnectionCompany()  ERROR " + Environment.NewLine + "Message=" + config.xSupportMessage);
                                continue;
                            }
                        }
                        catch (Exception ex)
                        {
                            // An exception here is logged with the stored message rather than the
                            // exception text. The loop still goes on to AutorunCompany, which
                            // returns false at once when xSupport is null.
                            _logger.Info("Main : GetConnectionCompany() CATCH ERROR " + Environment.NewLine + "Message=" + config.xSupportMessage);
                        }

                        try
                        {
                            // A false result is only logged; it does not change the run's return
                            // value.
                            var autorunCompanyResult = await AutorunCompany(config);

                            if (autorunCompanyResult.Item1)
                            {
                                _logger.Info($"Main : AutorunCompany() SUCCESS " + Environment.NewLine + autorunCompanyResult.Item2);
                            }
                            else
                            {
                                _logger.Info($"Main : AutorunCompany() ERROR " + Environment.NewLine + autorunCompanyResult.Item2);
                            }
                        }
                        catch (Exception ex)
                        {
                            _logger.Info("Main : AutorunCompany() CATCH ERROR " + Environment.NewLine + ex.Message);
                            continue;
                        }
                    }
                }
                return error;
            }
            catch (Exception ex)
            {
                // Logged and rethrown, so callers see configuration and plugin-load errors; the
                // finally block still writes the closing log lines.
                _logger.Info("Main : Autorun() CATCH ERROR : " + ex.Message);
                throw ex;
            }
            finally
            {
                _logger.Info("------------------------------------------------------------------");
                this._logger.Info("Main : Autorun() FINALLY");
            }
        }

        /// <summary>
        /// Logs in to Softone with one company's credentials and returns success, a message and the
        /// session's XSupport. OnCloud uses no connection file, while OnPremise, like any other
        /// mode, needs Connection to name an existing .XCO file in FolderPath. On success it also
        /// queries the company name and stores it in the provider's ParamsModel. Failures, whether
        /// detected or thrown, come back as a false tuple with a message rather than as exceptions.
        /// </summary>
        private Tuple<bool, string, XSupport> GetConnectionCompany(AutorunConfig autorunConfig)
        {
            XSupport xSupport = null;
            try
            {
                // The factory chain is built anew on each call. The lib factory is given the
                // configuration and initializer that are set up below, so both must be configured
                // before Create is called.
                ISoftoneInitializer softoneInitializer = new SoftoneInitializer();
                ISoftoneConfiguration softoneConfiguration = new SoftoneConfiguration();
                var softoneLibFactory = new SoftoneLibFactory(softoneConfiguration, softoneInitializer);
                ISoftoneServiceFactory softoneServiceFactory = new SoftoneServiceFactory(softoneLibFactory);
                ISoftoneServiceProvider softoneServiceProvider = new SoftoneServiceProvider();

                if (autorunConfig == null)
                {
                    return Tuple.Create(false, "AutorunConfig is null.", xSupport);
                }

                var mode = false;
                // Modes other than OnCloud and OnPremise keep the default false and go down the
                // on-premise path.
                switch (autorunConfig.Mode)
                {
                    case ConnectionMode.OnCloud: mode = true; break;
                    case ConnectionMode.OnPremise: mode = false; break;
                }

                // Holds an Xco with an empty path until the on-premise path replaces it with the
                // real file; the cloud path passes null to SetXco instead.
                var xco = new Xco(String.Empty);

                if (!mode)
                {
                    var xcoName = autorunConfig.Connection;

                    if (string.IsNullOrEmpty(xcoName))
                    {
                        return Tuple.Create(false, "Logare Soft1 eFactura : Conexiunea .xco este obligatorie!", xSupport);
                    }

                    // The extension is appended in upper case: Connection main with FolderPath
                    // C:\Soft1 gives C:\Soft1\main.XCO. The file must exist before login is
                    // attempted.
                    var xcoFilePath = Path.Combine(autorunConfig.FolderPath, xcoName + ".XCO");

                    if (!File.Exists(xcoFilePath))
                    {
                        return Tuple.Create(false, "Logare Soft1 eFactura : File does not exist " + xcoFilePath, xSupport);
                    }
                    xco = new Xco(xcoFilePath);
                }

                if (!softoneInitializer.Initialized)
                {
                    softoneConfiguration.InitFolder(autorunConfig.FolderPath);
                }

                // The cloud path clears any connection file on the configuration, and the
                // on-premise path installs the one just checked.
                if (mode)
                {
                    softoneConfiguration.SetXco(null);
                }
                else
                {
                    softoneConfiguration.SetXco(xco);
                }

                int companyId = 0;
                int branchId = 0;

                // Non-numeric Company or Branch values fall back to 0 instead of failing; for
                // example, an empty Branch logs in with branch 0.
                if (Int32.TryParse(autorunConfig.Company, out int companyIdReslut))
                {
                    companyId = companyIdReslut;
                }

                if (Int32.TryParse(autorunConfig.Branch, out int branchIdResult))
                {
                    branchId = branchIdResult;
                }

                ISoftoneService softoneService = null;

                try
                {
                    // The session is created for the current time. A login error thrown here is
                    // returned as a message instead of propagating.
                    softoneService = softoneServiceFactory.Create(autorunConfig.Username, autorunConfig.Password, companyId,
                    branchId, DateTime.Now);
                }
                catch (Exception ex)
                {
                    return Tuple.Create(false, "Logare Soft1 eFactura : " + ex.Message, xSupport);
                }

                // A created session without connection info counts as a failed login; the message
                // names the user, company, branch and time used.
                if (softoneService.CommonOperations.GetConnectionInfo() == null)
                {
                    string softoneLoginErrorMessage = $"Nu se poate face autentificarea la Softone pentru Username:{autorunConfig.Username}, Company:{companyId}, Branch:{branchId}, DateTime:{DateTime.Now}" + Environment.NewLine + $"conInfo is null";
                    return Tuple.Create(false, "Logare Soft1 eFactura : " + softoneLoginErrorMessage, xSupport);
                }

                if (!CheckModule(softoneService))
                {
                    return Tuple.Create(false, "Logare Soft1 eFactura : Modulul eFactura nu este activat!", xSupport);
                }

                // The session is registered with the provider, and XSupport is read back through
                // it.
                softoneServiceProvider.Set(softoneService);

                xSupport = softoneServiceProvider.SoftoneService.CommonOperations.GetXSupport();

                string successLoginMessage = string.Empty;

                if(xSupport == null)
                {
                    return Tuple.Create(false, "xSupport is null", xSupport);
                }

                // Blocks on the query task. The name is written into the shared provider model,
                // overwriting the value left by any previous company, and also goes into the
                // success message.
                string company = GetCompanyName(xSupport).Result;

                this._configurationProvider.ParamsModel.CompanyName = company;

                successLoginMessage = $"ComputerName=" + xSupport.ConnectionInfo.ComputerName + ", CompanyName=" + company;

                return Tuple.Create(true, successLoginMessage, xSupport);
            }
            catch (Exception ex)
            {
                return Tuple.Create(false, ex.Message, xSupport);
            }
        }
        #endregion

        /// <summary>
        /// Writes one item of one configuration section through the repository; for example,
        /// Autorun passes section TASKSCHEDULER, item CreateTaskScheduler, value false. It contains
        /// no await and so completes synchronously; an exception is logged and reported as false
        /// instead of thrown.
        /// </summary>
        public async Task<bool> SaveConfigurationMode(string section, string item, string value)
        {
            try
            {
                _logger.Info("Main : SaveConfigurationMode() : START");

                this._configurationRepository.SaveSectionItemValue(section, item, value);

                _logger.Info("Main : SaveConfigurationMode() : END");
            }
            catch (Exception ex)
            {
                this._logger.Info("Main : SaveConfigurationMode() : ERROR : " + ex.Message);
                return false;
            }

            return true;
        }

        /// <summary>
        /// Builds a Windows scheduled task from the TaskScheduler settings in the provider's
        /// ParamsModel and registers it, deleting any task of the same name first. It does nothing
        /// and returns true when the CreateTaskScheduler flag is off. Frequency, repeat interval,
        /// repeat duration and weekdays are validated as they are parsed. Any invalid value or Task
        /// Scheduler error is logged and returned as false, with the new task unregistered, though
        /// an existing task of that name may already have been deleted by then.
        /// </summary>
        private async Task<bool> CreateTaskScheduler()
        {
            _logger.Info("Main : CreateTaskScheduler() : START");

            try
            {
                if (_configurationProvider.ParamsModel.CreateTaskScheduler)
                {
                    // An empty name falls back to a fixed default; this one name is used for the
                    // existence check, deletion, description and registration.
                    var tasName = string.IsNullOrEmpty(this._configurationProvider.ParamsModel.TaskSchedulerName) ? "Soft1 eFactura Server" : this._configurationProvider.ParamsModel.TaskSchedulerName;

                    // A task with this name is deleted before the new definition is built; the
                    // deletion uses the trimmed name.
                    if (ExistsTaskScheduler(tasName))
                    {
                        using (TaskService ts = new TaskService())
                        {
                            ts.RootFolder.DeleteTask(tasName.Trim(), true);
                        }
                    }

                    TaskDefinition td = TaskService.Instance.NewTask();
                    td.RegistrationInfo.Description = tasName;

                    // InteractiveToken runs the task in the logged-on user's session, so it runs
                    // only while that user is logged on.
                    td.Principal.LogonType = TaskLogonType.InteractiveToken;

                    //OneTime
                    //Daily
                    //Weekly
                    var TaskSchedulerFrequency = string.IsNullOrEmpty(this._configurationProvider.ParamsModel.TaskSchedulerFrequency) ? "Daily" : this._configurationProvider.ParamsModel.TaskSchedulerFrequency;

                    // The match is case sensitive: daily is rejected, while an empty setting
                    // becomes Daily.
                    if (!new string[] { "OneTime", "Daily", "Weekly" }.Contains(TaskSchedulerFrequency))
                    {
                        throw new Exception("Frequency must contain only one value from the following list : OneTime, Daily, Weekly.");
                    }

                    var RepeatTaskForDuration = "Indefinitely";

                    var repeatTaskEveryTimeSpan = TimeSpan.Zero;
                    var repeatTaskForDurationTimeSpan = TimeSpan.Zero;

                    // Repetition is configured only when this setting is non-empty; otherwise both
                    // TimeSpans stay zero and no trigger gets a repetition.
                    var RepeatTaskEvery = this._configurationProvider.ParamsModel.TaskSchedulerRepeatTaskEvery;

                    if (!string.IsNullOrEmpty(RepeatTaskEvery))
                    {
                        // If the value is empty, set it to "1 hour"
                        var taskSchedulerRepeatTaskEvery_strValue = string.IsNullOrEmpty(RepeatTaskEvery) ? "1 hour"
                            : RepeatTaskEvery;

                        // Split the value by space
                        var valuePartsHours = taskSchedulerRepeatTaskEvery_strValue.Split(' ');

                        // Get the first part of the value
                        var firstPartHours = string.Empty;

                        // Split returns at least one element, so this first token exists even for
                        // a value without spaces.
                        if (valuePartsHours.Count() > 0)
                        {
                            firstPartHours = valuePartsHours[0];
                        }

                        // Parse the first part as an integer, or set it to 1 if it fails
                        if (!int.TryParse(firstPartHours, out var taskSchedulerRepeatTaskEvery))
                        {
                            taskSchedulerRepeatTaskEvery = 1;
                        }

                        // Create a TimeSpan object from the value in hours
                        repeatTaskEveryTimeSpan = TimeSpan.FromHours(taskSchedulerRepeatTaskEvery);
                        // The hours value computed above is replaced here once the unit is
                        // checked; for example, 30 minutes first yields 30 hours above and ends as
                        // 30 minutes, while 2 hours stays 2 hours. The unit must be one of the
                        // listed lower-case words, with exactly one space before it.
                        if (!string.IsNullOrEmpty(taskSchedulerRepeatTaskEvery_strValue))
                        {
                            // Split the value by space
                            var valueParts = taskSchedulerRepeatTaskEvery_strValue.Split(' ');

                            // Check if the value has two parts
                            if (valueParts.Count() != 2)
                            {
                                // Throw an exception if not
                                throw new Exception("RepeatTaskEvery is not in the correct format. " + taskSchedulerRepeatTaskEvery_strValue);
                            }

                            // Get the first part of the value
                            var taskSchedulerRepeatTaskEveryV1 = valueParts[0];
                            // Parse the first part as an integer
                            var success = int.TryParse(taskSchedulerRepeatTaskEveryV1.ToString(), out var repeatTaskEveryValue);

                            // Check if the parsing was successful
                            if (!success)
                            {
                                // Throw an exception if not
                                throw new Exception("RepeatTaskEvery is not in the correct format. " + taskSchedulerRepeatTaskEvery_strValue);
                            }

                            // Get the second part of the value
                            var taskSchedulerRepeatTaskEveryV2 = valueParts[1];
                            // Check if the second part is one of the following values: hour, hours, minute, minutes
                            if (!new string[] { "hour", "hours", "minute", "minutes" }.Contains(taskSchedulerRepeatTaskEveryV2.ToString()))
                            {
                                // Throw an exception if not
                                throw new Exception("RepeatTaskEvery is not in the correct format. " + taskSchedulerRepeatTaskEvery_strValue);
                            }

                            // Check if the second part contains the word MINUTE, meaning the value is in minutes
                            if (valueParts[1].ToString().ToUpper().Contains("MINUTE"))
                            {
                                // Create a TimeSpan object from the value in minutes
                                repeatTaskEveryTimeSpan = TimeSpan.FromMinutes(int.Parse(valueParts[0].ToString()));
                            }

                            // Check if the second part contains the word HOUR, meaning the value is in hours
                            if (valueParts[1].ToString().ToUpper().Contains("HOUR"))
                            {
                                // Create a TimeSpan object from the value in hours
                                repeatTaskEveryTimeSpan = TimeSpan.FromHours(int.Parse(valueParts[0].ToString()));
                            }
                        }

                        // The duration setting is read only inside this block, so it is ignored
                        // when no repeat interval is set, and an empty value means Indefinitely.
                        // For example, 2 days becomes two days and 90 minutes becomes ninety
                        // minutes, while a single word such as forever throws because it does not
                        // have two parts.
                        RepeatTaskForDuration = string.IsNullOrEmpty(this._configurationProvider.ParamsModel.TaskSchedulerRepeatTaskForDuration) ? "Indefinitely" : this._configurationProvider.ParamsModel.TaskSchedulerRepeatTaskForDuration;

                        // Create a TimeSpan object from the value in hours
                        repeatTaskForDurationTimeSpan = TimeSpan.FromHours(1);

                        // Check if the value is not empty and is not equal to Indefinitely
                        if (!string.IsNullOrEmpty(RepeatTaskForDuration) && RepeatTaskForDuration != "Indefinitely")
                        {
                            // Split the value by space
                            var valueParts = RepeatTaskForDuration.Split(' ');

                            // Check if the value has two parts
                            if (valueParts.Count() != 2)
                            {
                                // Throw an exception if not
                                throw new Exception("RepeatTaskForDuration is not in the correct format. " + RepeatTaskForDuration);
                            }
                            // Get the first part of the value
                            var taskSchedulerRepeatTaskForDuration1 = valueParts[0];
                            // Parse the first part as an integer
                            var isValueValid = int.TryParse(taskSchedulerRepeatTaskForDuration1.ToString(), out var repeatTaskForDurationValue);
                            // Check if the parsing was successful

                            if (!isValueValid)
                            {
                                // Throw an exception if not
                                throw new Exception("RepeatTaskForDuration is not in the correct format. " + RepeatTaskForDuration);
                            }

                            // Get the second part of the value
                            var taskSchedulerRepeatTaskForDuration2 = valueParts[1];

                            // Check if the second part is one of the following values: hour, hours, minute, minutes, day, days
                            if (!new string[] { "hour", "hours", "minute", "minutes", "day", "days" }.Contains(taskSchedulerRepeatTaskForDuration2.ToString()))
                            {
                                // Throw an exception if not
                                throw new Exception("RepeatTaskForDuration is not in the correct format. " + RepeatTaskForDuration);
                            }

                            // Check if the second part contains the word MINUTE, meaning the value is in minutes
                            if (valueParts[1].ToString().ToUpper().Contains("MINUTE"))
                            {
                                // Create a TimeSpan object from the value in minutes
                                repeatTaskForDurationTimeSpan = TimeSpan.FromMinutes(int.Parse(valueParts[0].ToString()));
                            }

                            // Check if the second part contains the word HOUR, meaning the value is in hours
                            if (valueParts[1].ToString().ToUpper().Contains("HOUR"))
                            {
                                // Create a TimeSpan object from the value in hours
                                repeatTaskForDurationTimeSpan = TimeSpan.FromHours(int.Parse(valueParts[0].ToString()));
                            }

                            // Check if the second part contains the word DAY, meaning the value is in days
                            if (valueParts[1].ToString().ToUpper().Contains("DAY"))
                            {
                                // Create a TimeSpan object from the value in days
                                repeatTaskForDurationTimeSpan = TimeSpan.FromDays(int.Parse(valueParts[0].ToString()));
                            }
                        }
                    }

                    // Each branch adds one trigger that starts at the configured start date plus
                    // start time, applies the repetition parsed above when an interval was set,
                    // and limits each run to one hour. The duration is assigned only when it is
                    // not Indefinitely and is otherwise left unset.
                    switch (TaskSchedulerFrequency)
                    {
                        case "OneTime":
                            {
                                // OneTime fires once at the start boundary and repeats only when a
                                // repetition interval is set.
                                TimeTrigger trigger = td.Triggers.Add(new TimeTrigger());
                                // Set the start boundary of the trigger
                                trigger.StartBoundary = this._configurationProvider.ParamsModel.TaskSchedulerStartDate +
                                    this._configurationProvider.ParamsModel.TaskSchedulerStartTime;
                                // Check if the repeat task value is not empty
                                if (!string.IsNullOrEmpty(RepeatTaskEvery))
                                {
                                    // Set the interval of the repetition
                                    trigger.Repetition.Interval = repeatTaskEveryTimeSpan;
                                    // Check if the repeat task value is not equal to Indefinitely
                                    if (RepeatTaskForDuration != "Indefinitely")
                                    {
                                        trigger.Repetition.Duration = repeatTaskForDurationTimeSpan;
                                    }
                                }
                                // Set the execution time limit of the trigger
                                trigger.ExecutionTimeLimit = TimeSpan.FromHours(1);
                                break;
                            }

                        case "Daily":
                            {
                                // The day interval comes from TaskSchedulerRecurNumberDays via its
                                // string form; a value that is not a whole number within Int16
                                // range throws, and the task is not registered. For example, 2
                                // runs every other day.
                                DailyTrigger trigger = td.Triggers.Add(new DailyTrigger(Int16.Parse(this._configurationProvider.ParamsModel.TaskSchedulerRecurNumberDays.ToString())));
                                // Set the start boundary of the trigger
                                trigger.StartBoundary = this._configurationProvider.ParamsModel.TaskSchedulerStartDate + this._configurationProvider.ParamsModel.TaskSchedulerStartTime;
                                // Check if the repeat task value is not empty
                                if (!string.IsNullOrEmpty(RepeatTaskEvery))
                                {
                                    // Set the interval of the repetition
                                    trigger.Repetition.Interval = repeatTaskEveryTimeSpan;
                                    // Check if the repeat task value is not equal to Indefinitely
                                    if (RepeatTaskForDuration != "Indefinitely")
                                    {
                                        trigger.Repetition.Duration = repeatTaskForDurationTimeSpan;
                                    }
                                }
                                // Set the execution time limit of the trigger
                                trigger.ExecutionTimeLimit = TimeSpan.FromHours(1);
                                break;
                            }
                        case "Weekly":
                            {
                                // Starts with no days and ORs in one flag for each recognised
                                // token.
                                DaysOfTheWeek dayOfWeekFlags = 0;
                                if (!string.IsNullOrEmpty(this._configurationProvider.ParamsModel.TaskSchedulerRecurDaysOfWeek))
                                {
                                    // Tokens are compared exactly and case sensitively, so Mon,Fri
                                    // works but Mon, Fri throws because the second token starts
                                    // with a space. Empty tokens, such as the one after a trailing
                                    // comma, are skipped, and Wednesday is spelled Wen.
                                    var arr = this._configurationProvider.ParamsModel.TaskSchedulerRecurDaysOfWeek.Split(',');

                                    for (int i = 0; i < arr.Length; i++)
                                    {
                                        // Check if the value is one of the following values: Mon, Tue, Wen, Thu, Fri, Sat, Sun
                                        var dayOfWeek = arr[i];
                                        if (!string.IsNullOrEmpty(dayOfWeek.ToString()) && !new string[] { "Mon", "Tue", "Wen", "Thu", "Fri", "Sat", "Sun" }.Contains(dayOfWeek))
                                        {
                                            // Throw an exception if not
                                            throw new Exception("RecurDaysOfWeek must contain only values from the following list : Mon, Tue, Wen, Thu , Fri , Sat, Sun.");
                                        }

                                        if (dayOfWeek.ToString() == "Mon")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Monday;
                                        }
                                        if (dayOfWeek.ToString() == "Tue")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Tuesday;
                                        }
                                        if (dayOfWeek.ToString() == "Wen")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Wednesday;
                                        }
                                        if (dayOfWeek.ToString() == "Thu")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Thursday;
                                        }
                                        if (dayOfWeek.ToString() == "Fri")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Friday;
                                        }
                                        if (dayOfWeek.ToString() == "Sat")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Saturday;
                                        }
                                        if (dayOfWeek.ToString() == "Sun")
                                        {
                                            dayOfWeekFlags = dayOfWeekFlags | DaysOfTheWeek.Sunday;
                                        }
                                    }
                                }

                                // When no day was selected, for example because the setting is
                                // empty, all seven days are used.
                                if (dayOfWeekFlags == 0)
                                {
                                    dayOfWeekFlags = DaysOfTheWeek.Monday | DaysOfTheWeek.Tuesday | DaysOfTheWeek.Wednesday | DaysOfTheWeek.Thursday | DaysOfTheWeek.Friday | DaysOfTheWeek.Saturday | DaysOfTheWeek.Sunday;
                                }

                                // Recurs every week (interval 1) on the selected days.
                                WeeklyTrigger trigger = td.Triggers.Add(new WeeklyTrigger(dayOfWeekFlags, 1));
                                // Set the start boundary of the trigger
                                trigger.StartBoundary = this._configurationProvider.ParamsModel.TaskSchedulerStartDate + this._configurationProvider.ParamsModel.TaskSchedulerStartTime;
                                // Check if the repeat task value is not empty
                                if (!string.IsNullOrEmpty(RepeatTaskEvery))
                                {
                                    // Set the interval of the repetition
                                    trigger.Repetition.Interval = repeatTaskEveryTimeSpan;
                                    // Check if the repeat task value is not equal to Indefinitely
                                    if (RepeatTaskForDuration != "Indefinitely")
                                    {
                                        trigger.Repetition.Duration = repeatTaskForDurationTimeSpan;
                                    }
                                }
                                // Set the execution time limit of the trigger
                                trigger.ExecutionTimeLimit = TimeSpan.FromHours(1);
                                break;
                            }
                    }
                    // The configured program runs with no arguments and no working directory.
                    td.Actions.Add(new ExecAction(this._configurationProvider.ParamsModel.TaskSchedulerProgram, null, null));
                    //Registering the task
                    TaskService.Instance.RootFolder.RegisterTaskDefinition(tasName, td);
                }
            }
            catch (Exception ex)
            {
                // Autorun treats false as a reason to leave the CreateTaskScheduler flag set and
                // stop.
                this._logger.Info("Main : CreateTaskScheduler() : ERROR : " + ex.Message);
                return false;
            }

            this._logger.Info("Main : CreateTaskScheduler() : END");

            return true;
        }

        #region CheckModulesMethod
        /// <summary>
        /// TaskService.Instance.GetTask returns null when no task exists at that name, which is
        /// read as absent.
        /// </summary>
        private bool ExistsTaskScheduler(string taskName)
        {
            var tasks = TaskService.Instance.GetTask(taskName);

            if (tasks == null)
            {
                return false;
            }

            return true;
        }

        private bool CheckModule(ISoftoneService softoneService)
        {
            return true;
        }

        #endregion


        #region GetCompanyName

        /// <summary>
        /// Reads the trimmed NAME of the COMPANY row whose key matches the session's company id,
        /// passed as the :0 parameter in string form. It has no await, so the returned task is
        /// already complete. Errors are rethrown, and GetConnectionCompany turns them into a failed
        /// login.
        /// </summary>
        public async Task<string> GetCompanyName(XSupport xSupport)
        {
            try
            {
                return xSupport.SQL("SELECT TOP 1 LTRIM(RTRIM(NAME)) FROM COMPANY WHERE COMPANY = :0 ",new object[] {xSupport.ConnectionInfo.CompanyId.ToString()}).ToString();
            }
            catch(Exception ex)
            {
                throw ex;
            }
        }


        #endregion



        #region Dispose
        /// <summary>
        /// Disposes the designer component container when it is present, then lets the base form
        /// release its controls and window handle.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out a two-row table. The top row, about 97 percent of the height, holds the large
        /// company-name label. The bottom row holds the build label and a small picture box
        /// anchored to the top right. The form opens maximized and centered, and its icon and the
        /// picture box image come from the form's resources.
        /// </summary>
        private void InitializeComponent()
        {
            ComponentResourceManager resources = new ComponentResourceManager(typeof(MainForm));
            tableLayoutPanel1 = new TableLayoutPanel();
            panel1 = new Panel();
            panel2 = new Panel();
            PB_Changelog = new PictureBox();
            lblBuildTimestamp = new Label();
            this.panel6 = new Panel();
            this.lblCompanyName = new System.Windows.Forms.Label();
            this.tableLayoutPanel1.SuspendLayout();
            this.panel1.SuspendLayout();
            this.panel2.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_Changelog)).BeginInit();
            this.SuspendLayout();
            // 
            // tableLayoutPanel1
            // 
            this.tableLayoutPanel1.ColumnCount = 1;
            this.tableLayoutPanel1.ColumnStyles.Add(new System.Windows.Forms.ColumnStyle(System.Windows.Forms.SizeType.Percent, 50F));
            this.tableLayoutPanel1.Controls.Add(this.panel1, 0, 0);
            this.tableLayoutPanel1.Controls.Add(this.panel2, 0, 1);
            this.tableLayoutPanel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tableLayoutPanel1.Location = new System.Drawing.Point(0, 0);
            this.tableLayoutPanel1.Name = "tableLayoutPanel1";
            this.tableLayoutPanel1.RowCount = 2;
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 97.19299F));
            this.tableLayoutPanel1.RowStyles.Add(new System.Windows.Forms.RowStyle(System.Windows.Forms.SizeType.Percent, 2.807018F));
            this.tableLayoutPanel1.Size = new System.Drawing.Size(828, 599);
            this.tableLayoutPanel1.TabIndex = 0;
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.lblCompanyName);
            this.panel1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(3, 3);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(822, 576);
            this.panel1.TabIndex = 0;
            // 
            // panel2
            // 
            this.panel2.Controls.Add(this.PB_Changelog);
            this.panel2.Controls.Add(this.lblBuildTimestamp);
            this.panel2.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel2.Location = new System.Drawing.Point(3, 585);
            this.panel2.Name = "panel2";
            this.panel2.Size = new System.Drawing.Size(822, 11);
            this.panel2.TabIndex = 1;
            // 
            // PB_Changelog
            // 
            this.PB_Changelog.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.PB_Changelog.BackColor = System.Drawing.Color.FromArgb(((int)(((byte)(240)))), ((int)(((byte)(240)))), ((int)(((byte)(240)))));
            this.PB_Changelog.InitialImage = ((System.Drawing.Image)(resources.GetObject("PB_Changelog.InitialImage")));
            this.PB_Changelog.Location = new System.Drawing.Point(798, 3);
            this.PB_Changelog.Name = "PB_Changelog";
            this.PB_Changelog.Size = new System.Drawing.Size(15, 15);
            this.PB_Changelog.SizeMode = System.Windows.Forms.PictureBoxSizeMode.Zoom;
            this.PB_Changelog.TabIndex = 20;
            this.PB_Changelog.TabStop = false;
            // 
            // lblBuildTimestamp
            // 
            this.lblBuildTimestamp.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.lblBuildTimestamp.AutoSize = true;
            this.lblBuildTimestamp.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Regular, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblBuildTimestamp.ForeColor = System.Drawing.SystemColors.AppWorkspace;
            this.lblBuildTimestamp.Location = new System.Drawing.Point(631, 3);
            this.lblBuildTimestamp.Name = "lblBuildTimestamp";
            this.lblBuildTimestamp.Size = new System.Drawing.Size(123, 13);
            this.lblBuildTimestamp.TabIndex = 19;
            this.lblBuildTimestamp.Text = "Build: 1.622.11517.1000";
            this.lblBuildTimestamp.TextAlign = System.Drawing.ContentAlignment.MiddleRight;
            // 
            // panel6
            // 
            this.panel6.Dock = System.Windows.Forms.DockStyle.Fill;
            this.panel6.Location = new System.Drawing.Point(0, 0);
            this.panel6.Name = "panel6";
            this.panel6.Size = new System.Drawing.Size(1743, 795);
            this.panel6.TabIndex = 0;
            // 
            // lblCompanyName
            // 
            this.lblCompanyName.AutoSize = true;
            this.lblCompanyName.Font = new System.Drawing.Font("Microsoft Sans Serif", 21.75F, System.Drawing.FontStyle.Bold, System.Drawing.GraphicsUnit.Point, ((byte)(0)));
            this.lblCompanyName.Location = new System.Drawing.Point(18, 23);
            this.lblCompanyName.Name = "lblCompanyName";
            this.lblCompanyName.Size = new System.Drawing.Size(474, 33);
            this.lblCompanyName.TabIndex = 0;
            this.lblCompanyName.Text = "ComputerName : CompanyName";
            // 
            // MainForm
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(828, 599);
            this.Controls.Add(this.tableLayoutPanel1);
            this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
            this.Name = "MainForm";
            this.StartPosition = System.Windows.Forms.FormStartPosition.CenterScreen;
            this.Text = "Soft1 eFactura";
            this.WindowState = System.Windows.Forms.FormWindowState.Maximized;
            this.tableLayoutPanel1.ResumeLayout(false);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.panel2.ResumeLayout(false);
            this.panel2.PerformLayout();
            ((System.ComponentModel.ISupportInitialize)(this.PB_Changelog)).EndInit();
            this.ResumeLayout(false);

        }
        #endregion

        #region Attributes
        private IContainer components;
        /// <summary>
        /// Designer-created controls; their sizes, positions and texts are set in
        /// InitializeComponent.
        /// </summary>
        private TableLayoutPanel tableLayoutPanel1;
        private Panel panel6;
        private Panel panel1;
        private Panel panel2;
        private PictureBox PB_Changelog;
        private Label lblBuildTimestamp;
        private Label lblCompanyName;
        #endregion
    }
}
