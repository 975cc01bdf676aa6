/*
 * Hosts a Softone embedded form inside a WinForms UserControl. Create or CreateWebUrl asks
 * XSupport to build the embedded form and stores the returned window handle, as an int, in Tag.
 * Every later interaction goes through that handle with SendMessage: key presses, host size
 * changes and search-filter text. For some object names, Create also attaches IntrastatValidation
 * to the form's module. TrytoClose asks Softone to destroy the embedded form and disposes this
 * control only when Softone agrees.
 */
using System;
using System.Runtime.InteropServices;
using System.Windows.Forms;
using Softone;
using FenreNix.General;

namespace Infrastructure.Softone.Presentation
{
    internal class S1EmbeddedControl : UserControl
    {
        /// <summary>
        /// WM_SIZE, WM_USER and WM_KEYDOWN are standard Win32 message numbers. WM_UPDFILTERS and
        /// WM_HOSTRESIZE are offsets from WM_USER, the start of the range that a window class
        /// defines for its own messages, so only the embedded window gives them meaning.
        /// </summary>
        public static int WM_SIZE = 0x0005;
        public static int WM_USER = 0x0400;
        public static int WM_UPDFILTERS = WM_USER + 51;
        public static int WM_KEYDOWN = 0x100;
        public static int WM_HOSTRESIZE = WM_USER + 6015;

        private System.ComponentModel.IContainer components;

        [DllImport("User32.DLL", EntryPoint = "PostMessage")]
        public static extern bool PostMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        [DllImport("User32.DLL", EntryPoint = "SendMessage")]
        public static extern bool SendMessage(IntPtr hWnd, int Msg, IntPtr wParam, IntPtr lParam);

        public XSupport Support { get; private set; }
        public XModule Module { get; private set; }

        public S1EmbeddedControl()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }

        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Tag must hold the boxed int handle set by Create. A nonzero reply from the embedded
            // window is read as true, meaning it handled the key, so the key is consumed.
            // Otherwise normal WinForms command-key handling runs.
            if (SendMessage((IntPtr)(int)this.Tag, WM_KEYDOWN, msg.WParam, msg.LParam))
                return true;
            else
                return base.ProcessCmdKey(ref msg, keyData);
        }

        private void HostControl_Resize(object sender, EventArgs e)
        {
            // The new width goes in wParam and the new height in lParam, so the embedded form can
            // follow the host's size.
            SendMessage((IntPtr)(int)this.Tag, WM_HOSTRESIZE, (IntPtr)Width, (IntPtr)Height);
        }

        /// <summary>
        /// The filter text is sent as a pointer to unmanaged memory allocated from the string, and
        /// freed once SendMessage has returned.
        /// </summary>
        public void SearchActiveBrowser(string text)
        {
            IntPtr textPointer = Marshal.StringToHGlobalAuto(text);
            SendMessage((IntPtr)(int)this.Tag, WM_UPDFILTERS, IntPtr.Zero, textPointer);
            // SendMessage is synchronous, unlike PostMessage, so the receiver has finished reading
            // the buffer by the time it is freed.
            Marshal.FreeHGlobal(textPointer);
        }

        /// <summary>
        /// Builds the control, docks it to fill its parent and creates the embedded form. It
        /// returns the control with Support, Tag and Module set.
        /// </summary>
        public static S1EmbeddedControl Create(XSupport xsupport, string objname)
        {
            try
            {
                S1EmbeddedControl result = new S1EmbeddedControl();
                result.Dock = DockStyle.Fill;
                // From here on, every size change of the control is forwarded to the embedded
                // window.
                result.Resize += new EventHandler(result.HostControl_Resize);
                result.Support = xsupport;


                XModule module = null;
                // CreateEmbeddedForm returns the handle stored in Tag and fills module through the
                // ref argument. Module is set from that value below.
                result.Tag = xsupport.CreateEmbeddedForm(objname, result, ref module);

                // For example, "SXDOCSES" followed by any suffix matches and gets the validation;
                // a name such as "CUSTOMER" does not.
                if (objname.StartsWith("SXDOCSES") || objname.StartsWith("SXDOCSEX") || objname.StartsWith("ACCGLHEADER"))
                {
                    module.AddXCode(new IntrastatValidation());
                }
                result.Module = module;
                return result;
            }
            catch (global::Softone.Interop.S1Exception ex)
            {
                // Softone's S1Exception becomes NoExcecutionException carrying objname, which
                // SoftonePresentation turns into AccessDeniedException.
                throw new NoExcecutionException(ex.Message, objname, ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Uses the CreateEmbeddedForm overload without a module, so Module stays null and no
        /// IntrastatValidation is attached.
        /// </summary>
        public static S1EmbeddedControl CreateWebUrl(XSupport xsupport, string objname)
        {
            try
            {
                S1EmbeddedControl result = new S1EmbeddedControl();
                result.Dock = DockStyle.Fill;
                result.Resize += new EventHandler(result.HostControl_Resize);
                result.Support = xsupport;
                result.Tag = xsupport.CreateEmbeddedForm(objname, result);
                return result;
            }
            catch (global::Softone.Interop.S1Exception ex)
            {
                throw new NoExcecutionException(ex.Message, objname, ex);
            }
            catch (Exception ex)
            {
                throw ex;
            }
        }

        /// <summary>
        /// Returns true only when Tag is set and DestroyEmbeddedForm returns 1; the control is
        /// disposed in that case. A null Tag, any other return value, or an S1Exception all give
        /// false and leave the control alive. An S1Exception is shown to the user in a message box,
        /// and other exceptions propagate.
        /// </summary>
        public bool TrytoClose()
        {
            try
            {
                if (this.Tag != null && this.Support.DestroyEmbeddedForm((int)this.Tag) == 1)
                {
                    this.Dispose();
                    return true;
                }
            }
            catch (global::Softone.Interop.S1Exception ex)
            {
                CustomMessage.ShowMessage(CustomMessage.GetExceptionMessage(ex) ?? "", "eFactura", messageBoxButtons: MessageBoxButtons.OK, messageBoxIcon: MessageBoxIcon.Hand);
            }
            return false;
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void InitializeComponent()
        {
            this.SuspendLayout();
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(284, 261);
            this.Name = "HostForm";
            this.Text = "HostForm";
            this.ResumeLayout(false);
        }

        private class TxCodeManager : TXCode
        {
            public override void Initialize()
            {
            }
        }
    }
}
