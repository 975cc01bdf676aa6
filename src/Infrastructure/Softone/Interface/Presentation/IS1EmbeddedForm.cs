/*
 * Lets an embedded form report whether it may close.
 */
namespace Infrastructure.Softone.Interface.Presentation
{
    public interface IS1EmbeddedForm
    {
        bool CanClose();
    }
}
