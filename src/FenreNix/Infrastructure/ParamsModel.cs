/*
 * Mutable holder of the settings read from the params file together with values filled in during
 * the run. The software name, ID and version, for example, are set by the data reader from the
 * query file's SoftwareCompanyName, SoftwareID and SoftwareVersion sections. The task scheduler
 * group describes the scheduled task to register, with start date and time kept as separate
 * values.
 */
using System;
using System.Collections.Generic;

namespace FenreNix.Infrastructure
{
    /// <summary>
    /// The settings read from FenreNixParams.cfg, with the values the run adds to them.
    /// </summary>
    public class ParamsModel
    {
        public bool Autorun { get; set; }
        public string OnPremiseFolderPath { get; set; }
        public string OnAzureFolderPath { get; set; }
        public ConnectionMode Mode { get; set; }
        public string Connection { get; set; }
        public string User { get; set; }
        public string Password { get; set; }
        public string FolderPath { get; set; }
        public string DeclarationType { get; set; }
        public bool AutoXml { get; set; }
        public bool Validation { get; set; }
        public bool Sign { get; set; }
        public string SmartCard { get; set; }
        public string PathResults { get; set; }
        public string CompanyName { get; set; }
        public string SoftwareCompanyName { get; set; }
        public string SoftwareID { get; set; }
        public string SoftwareVersion { get; set; }
        public Dictionary<string, int> Companies { get; set; }
        /// <summary>
        /// One entry per company that the unattended run processes, each with its own login and
        /// switches.
        /// </summary>
        public List<AutorunConfig> AutorunConfig { get; set; }
        public bool CreateTaskScheduler { get; set; }
        public string TaskSchedulerName { get; set; }
        public string TaskSchedulerProgram { get; set; }
        public string TaskSchedulerFrequency { get; set; }
        public DateTime TaskSchedulerStartDate { get; set; }
        public TimeSpan TaskSchedulerStartTime { get; set; }
        /// <summary>
        /// Nullable, so an unset day interval can be told apart from zero.
        /// </summary>
        public int? TaskSchedulerRecurNumberDays { get; set; }
        public string TaskSchedulerRecurDaysOfWeek { get; set; }
        public string TaskSchedulerRepeatTaskEvery { get; set; }
        public string TaskSchedulerRepeatTaskForDuration { get; set; }
    }
}
