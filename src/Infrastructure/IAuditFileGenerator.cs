/*
 * Produces a file and reports the directory and file name it uses.
 */
namespace Infrastructure
{
    public interface IAuditFileGenerator
    {
        void GenerateFile();
        string FilesDirectory { get; }
        string FileName { get; }
    }
}
