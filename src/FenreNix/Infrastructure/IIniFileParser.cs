/*
 * Reads and writes INI files as IniData from the IniParser library.
 */
using IniParser.Model;

namespace FenreNix.Infrastructure
{
    public interface IIniFileParser
    {
        IniData ReadFile(string path);
        void WriteFile(string path, IniData data);
    }
}
