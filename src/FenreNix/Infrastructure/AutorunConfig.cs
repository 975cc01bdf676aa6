/*
 * Holds one company's unattended-run settings: how and where to log in, which plug-in operations
 * are on, and the upload filter of status, date range and series. After the login it also holds
 * the ERP session, with a message kept beside it.
 */
using System;
using Softone;

namespace FenreNix.Infrastructure
{
    /// <summary>
    /// One company's AUTORUN_ section, with the ERP session its login gives.
    /// </summary>
    public class AutorunConfig
    {
        public ConnectionMode Mode { get; set; }
        public string FolderPath { get; set; }
        public string Connection { get; set; }
        public string Username { get; set; }
        public string Password { get; set; }
        public string Company { get; set; }
        public string Branch { get; set; }
        /// <summary>
        /// The three switches are kept as text, as read from the settings; the run expects exactly
        /// one of them to be on for a company.
        /// </summary>
        public string eFacturaEnabled { get; set; }
        public string eFacturaDownloadEnabled { get; set; }
        public string eTransportEnabled { get; set; }
        public string eFacturaStatus { get; set; }
        public DateTime eFacturaDateFrom { get; set; }
        public DateTime eFacturaDateTo { get; set; }
        public string eFacturaSeries { get; set; }
        public XSupport xSupport { get; set; }
        public string xSupportMessage { get; set; }
    }
}
