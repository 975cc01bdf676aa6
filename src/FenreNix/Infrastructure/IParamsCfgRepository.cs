/*
 * Loads, saves and updates parameters configuration held in a ParamsModel.
 */
namespace FenreNix.Infrastructure
{ 
    public interface IParamsCfgRepository
    {
        ParamsModel GetConfiguration();
        void Save(ParamsModel config);
        /// <summary>
        /// Updates one item inside one section by string names.
        /// </summary>
        void SaveSectionItemValue(string section, string item, string value);
    }
}
