/*
 * Creates Windows Forms windows for named objects and runs commands.
 */
using System.Windows.Forms;

namespace Infrastructure.Softone.Interface.Presentation
{
    public interface ISoftonePresentation
    {
        Form CreateForm(string objectS1);
        Form CreateWebForm(string objectS1);
        int ExecuteCommand(string cmd);
        /// <summary>
        /// CreateFormWith passes any number of S1Field values along with the object name.
        /// </summary>
        Form CreateFormWith(string objectS1, params S1Field[] fields);
    }
}
