/*
 * Supplies configuration values and the Xco entries available to the application.
 */
using FenreNix.Infrastructure;
using System.Collections.Generic;

namespace FenreNix.Infrastructure
{
    public interface IConfigurationProvider
    {
        /// <summary>
        /// Two separate folder paths are exposed, one for on-premise use and one for Azure;
        /// IsOnPremise reports which mode applies.
        /// </summary>
        string OnPremiseFolderPath { get; }
        string OnAzureFolderPath { get; }
        string Username { get; }
        string Password { get; }
        bool IsOnPremise { get; }
        string Xco { get; }
        ParamsModel ParamsModel { get; }

        /// <summary>
        /// The three overloads take the same parameter lists as IXcoRepository.GetAll.
        /// </summary>
        IEnumerable<Xco> GetAllXcos();
        IEnumerable<Xco> GetAllXcos(ConnectionMode mode);
        IEnumerable<Xco> GetAllXcos(string folderPath);
    }
}
