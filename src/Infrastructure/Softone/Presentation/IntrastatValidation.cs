/*
 * Module code that validates rows of the INTRASTATAC table. It registers a handler for the
 * ON_INTRASTATAC_SHORTCUT event. When the event fires, the handler deletes the current row if its
 * X_CODE has fewer than ten characters and shows a warning naming that code.
 */
using Softone;

namespace Infrastructure.Softone.Presentation
{
    public class IntrastatValidation : TXCode
    {

        XTable table;
        public override void Initialize()
        {
            base.Initialize();

            // The table is fetched once here, so Initialize must run before the event can fire, or
            // the handler would find table still null.
            table = XModule.GetTable("INTRASTATAC");

            XModule.SetEvent("ON_INTRASTATAC_SHORTCUT", new XEventDlg(ON_INTRASTATAC_SHORTCUT));
        }

        public void ON_INTRASTATAC_SHORTCUT(object sender, XEventArgs e)
        {
            string c = table.Current["X_CODE"].ToString();
            // For example, "12345" has length 5, so the row is deleted; a code of ten or more
            // characters is kept.
            if (c.Length < 10)
            {
                table.Current.Delete();
                XSupport.Warning("Το εμπόρευμα " + c + " δεν μπορεί να επιλεχθεί.");
            }
        }
    }
}
