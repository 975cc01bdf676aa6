/*
 * Wraps one FileIniDataParser, created in the constructor, behind IIniFileParser, so callers read
 * and write INI files through the interface while both methods pass straight through to that
 * instance.
 */
using IniParser;
using IniParser.Model;

namespace FenreNix.Infrastructure
{
    public class IniFileParser : IIniFileParser
    {
        #region Constructors
        private readonly FileIniDataParser parser;

        public IniFileParser()
        {
            parser = new FileIniDataParser();
        }

        #endregion Constructors

        #region Implementation of IIniFileParser

        public IniData ReadFile(string path)
        {
            return parser.ReadFile(path);
        }

        public void WriteFile(string path, IniData data)
        {
            // The null third argument leaves the encoding choice to the library.
            parser.WriteFile(path, data, null);
        }

        #endregion Implementation of IIniFileParser
    }
}
