/*
 * Shows a message through whichever host started the app. EXE, and any start type other than EXE
 * or DLL, get a WinForms message box. DLL goes to the host's warning call, which receives only the
 * text, so the title, buttons and icon are dropped there.
 */
using System.Windows.Forms;

namespace FenreNix.General
{
    public static class CustomMessage
    {
        public static bool ShowMessage(string message, string title, MessageBoxButtons messageBoxButtons, MessageBoxIcon messageBoxIcon)
        {
            switch (Globals.AppStartType)
            {
                case AppStartType.EXE:
                    MessageBox.Show(message ?? "", title ?? "", messageBoxButtons, messageBoxIcon);
                    break;
                case AppStartType.DLL:
                    GlobalsDLL.xSupport.Warning(message ?? "");
                    break;
                default:
                    MessageBox.Show(message ?? "", title ?? "", messageBoxButtons, messageBoxIcon);
                    break;
            }

            // Returns true on every path, whatever button the user pressed.
            return true;
        }

        public static string GetExceptionMessage(System.Exception ex)
        {
            // Task failures arrive wrapped with this generic text, so the inner exception's
            // message is reported instead because it names the real cause.
            if (ex.Message.Contains("One or more errors occurred"))
                return ex.InnerException.Message;
            else
                return ex.Message;


        }

    }
}
