/*
 * One value to write into a named field of a named table of a form's module.
 */
namespace Infrastructure.Softone.Interface.Presentation
{
    public class S1Field
    {
        public string Table { get; set; }
        public string Name { get; set; }
        public object Value { get; set; }
    }
}
