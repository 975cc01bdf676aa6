/*
 * Creates Softone forms and runs Softone commands for callers of ISoftonePresentation, all over
 * one SoftoneLib. Every method translates failures the same way. A NoExcecutionException, meaning
 * Softone refused the object or command, becomes AccessDeniedException with the same message and
 * name. Any other exception is wrapped in PresentationException, whose message names the object or
 * command. Only CreateFormWith disposes a form that was already created when a later step fails.
 */
using Infrastructure.Softone.Interface;
using Infrastructure.Softone.Interface.Exceptions;
using Infrastructure.Softone.Presentation;
using System;
using System.Windows.Forms;
using Infrastructure.Softone.Interface.Presentation;

namespace Infrastructure.Softone.Presentation
{
    public class SoftonePresentation : ISoftonePresentation
    {
        private readonly SoftoneLib SoftoneLib;
        public SoftonePresentation(SoftoneLib SoftoneLib)
        {
            this.SoftoneLib = SoftoneLib;
        }

        public Form CreateForm(string objectS1)
        {
            try
            {
                return S1EmbeddedForm.CreateForm(SoftoneLib, objectS1);
            }
            catch (NoExcecutionException ex)
            {
                throw new AccessDeniedException(ex.Message, ex.S1ObjectName, ex);
            }
            catch (Exception ex)
            {
                throw new PresentationException("Δεν μπορεί να δημιουργηθεί η φόρμα objectS1:" + objectS1, ex);
            }
        }

        /// <summary>
        /// Fields are set one at a time in array order. A table or field name that does not exist
        /// ends in PresentationException, and the form that was already created is disposed.
        /// </summary>
        public Form CreateFormWith(string objectS1, params S1Field[] fields)
        {
            Form form = null;
            try
            {
                form = S1EmbeddedForm.CreateForm(SoftoneLib, objectS1);
                // The cast holds because S1EmbeddedForm.CreateForm returns an S1EmbeddedForm.
                S1EmbeddedControl s1ec = ((S1EmbeddedForm)form).S1EmbeddedControl; 
                foreach (S1Field field in fields)
                {
                    // Each field looks up its table again, so fields may target different tables
                    // of the same module.
                    global::Softone.XTable ds = s1ec.Module.GetTable(field.Table);
                    // Each assignment is wrapped in its own Edit and Post on the table's current
                    // row. For example, two fields of one table give two separate edit-post
                    // rounds, not one.
                    ds.Current.Edit(0);
                    ds.Current[field.Name] = field.Value;
                    ds.Current.Post();                   
                }

                return form;
            }
            catch (NoExcecutionException ex)
            {
                throw new AccessDeniedException(ex.Message, ex.S1ObjectName, ex);
            }
            catch (Exception ex)
            {
                form?.Dispose();
                throw new PresentationException("Δεν μπορεί να δημιουργηθεί η φόρμα objectS1:" + objectS1, ex);
            }
        }

        public Form CreateWebForm(string objectS1)
        {
            try
            {
                return S1EmbeddedForm.CreateWebForm(SoftoneLib, objectS1);
            }
            catch (NoExcecutionException ex)
            {
                throw new AccessDeniedException(ex.Message, ex.S1ObjectName, ex);
            }
            catch (Exception ex)
            {
                throw new PresentationException("Δεν μπορεί να δημιουργηθεί η φόρμα objectS1:" + objectS1, ex);
            }
        }

        /// <summary>
        /// Checks access first and runs the command only when the NoExecution flag is clear. It
        /// returns ExecS1Command's result.
        /// </summary>
        public int ExecuteCommand(string cmd)
        {
            try
            {
                S1Permissions permission = (S1Permissions)SoftoneLib.XSupport.AccessDlg(cmd);
                // This throw is caught by the handler just below and comes out as
                // AccessDeniedException naming cmd.
                if (permission.HasFlag(S1Permissions.NoExecution)) throw new NoExcecutionException("H εργασία <<" + cmd + ">> είναι μη διαθέσιμη", cmd);
                return SoftoneLib.XSupport.ExecS1Command(cmd);
            }
            catch (NoExcecutionException ex)
            {
                throw new AccessDeniedException(ex.Message, ex.S1ObjectName, ex);
            }
            catch (Exception ex)
            {
                throw new PresentationException("Δεν μπορεί να εκτελεστεί η εντολή cmd:" + cmd, ex);
            }
        }
    }
}
