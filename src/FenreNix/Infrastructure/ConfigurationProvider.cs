/*
 * Reads the settings once, in the constructor, and then serves them through properties that read
 * the stored ParamsModel on each access, so later changes to that object show through. Connection
 * files are not kept: each GetAllXcos overload asks the xco repository again, for all modes, one
 * mode or one folder.
 */
using System.Collections.Generic;

namespace FenreNix.Infrastructure
{
    /// <summary>
    /// Serves the settings that the repository reads; the connection files come from the xco
    /// repository.
    /// </summary>
    public class ConfigurationProvider : IConfigurationProvider
    {
        private readonly IXcoRepository xcoRepository;

        public ConfigurationProvider(IParamsCfgRepository paramsCfgRepository, IXcoRepository xcoRepository)
        {
            this.xcoRepository = xcoRepository;
            // The model is fetched only here, so the provider reflects the settings as they stood
            // when it was built; callers such as the tests change DeclarationType and PathResults
            // on this same object.
            ParamsModel = paramsCfgRepository.GetConfiguration();
        }

        public ParamsModel ParamsModel { get; }
        public string OnPremiseFolderPath => ParamsModel.OnPremiseFolderPath;
        public string OnAzureFolderPath => ParamsModel.OnAzureFolderPath;
        public string Username => ParamsModel.User;
        public string Password => ParamsModel.Password;
        /// <summary>
        /// Any mode other than OnPremise counts as not on premise.
        /// </summary>
        public bool IsOnPremise => ParamsModel.Mode == ConnectionMode.OnPremise;
        public string Xco => ParamsModel.Connection;

        public IEnumerable<Xco> GetAllXcos()
        {
            return xcoRepository.GetAll();
        }

        public IEnumerable<Xco> GetAllXcos(ConnectionMode mode)
        {
            return xcoRepository.GetAll(mode);
        }

        public IEnumerable<Xco> GetAllXcos(string folderPath)
        {
            return xcoRepository.GetAll(folderPath);
        }
    }
}
