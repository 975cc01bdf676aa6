/*
 * Holds one ISoftoneService that is stored with Set and read back through SoftoneService.
 */
using Infrastructure.Softone.Interface;

namespace Infrastructure
{
    public interface ISoftoneServiceProvider
    {
        ISoftoneService SoftoneService { get; }
        void Set(ISoftoneService softoneService);
    }
}
