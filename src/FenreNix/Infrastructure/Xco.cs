using System.IO;

namespace FenreNix.Infrastructure
{
    /// <summary>
    /// An ERP connection file; Name is the file name without its extension.
    /// </summary>
    public class Xco
    {
        public Xco(string filePath)
        {
            FilePath = filePath;
        }

        public string FilePath { get; }
        public string Name => Path.GetFileNameWithoutExtension(FilePath);
    }
}
