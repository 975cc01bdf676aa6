/*
 * Initializes from an ISoftoneConfiguration and reports whether that has happened.
 */
namespace Infrastructure.Softone.Interface
{
    public interface ISoftoneInitializer
    {
        void Initialize(ISoftoneConfiguration configuration);
        bool Initialized { get; }
    }
}
