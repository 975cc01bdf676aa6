/*
 * Holds the folder and XCO file paths and tracks whether setup has run.
 */
using FenreNix.Infrastructure;

namespace Infrastructure.Softone.Interface
{
    public interface ISoftoneConfiguration
    {
        string SoftoneFolderPath { get; }
        string XCOFilePath { get; }
        /// <summary>
        /// InitFolder sets the folder, and Initialized reports the resulting state.
        /// </summary>
        void InitFolder(string softoneFolderPath);
        void SetXco(Xco xco);
        bool Initialized { get; }
    }
}
