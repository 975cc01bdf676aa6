/*
 * Exposes only a string naming the communicator's type.
 */
namespace FenreNix.Interfaces
{
    public interface IDataCommunicator
    {
        string DataCommunicatorType { get; }
    }
}
