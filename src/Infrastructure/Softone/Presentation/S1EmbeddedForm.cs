/*
 * A WinForms form that holds one S1EmbeddedControl. CreateForm builds the control, adds a hidden
 * S1SearchGrid docked at the top and hooks FormClosing. CreateWebForm builds only the web variant
 * of the control, with no search grid and no closing hook. Ctrl+F toggles the search grid, and
 * each change of its text is sent as a filter to the embedded browser. On closing, the form
 * refuses to close when the close comes from the MDI parent. Otherwise it closes only if the
 * embedded control agrees to be destroyed.
 */
using Infrastructure.Softone.Interface.Presentation;
using System;
using System.Windows.Forms;

namespace Infrastructure.Softone.Presentation
{
    internal class S1EmbeddedForm : Form, IS1EmbeddedForm
    {
        private S1SearchGrid s1searchGrid;
        private readonly SoftoneLib SoftoneLib;
        private readonly string objectS1;
        private System.ComponentModel.IContainer components;
        public static S1EmbeddedForm CreateForm(SoftoneLib SoftoneLib, string objectS1)
        {
            S1EmbeddedForm form = new S1EmbeddedForm(SoftoneLib, objectS1);
            form.InitializeAsForm();
            // This call must follow InitializeAsForm, because the text handler uses
            // S1EmbeddedControl. The grid is added last, so it is docked first: it takes the top
            // strip and the filled control gets the rest.
            form.AttachSearch();
            form.FormClosing += new FormClosingEventHandler(form.S1EmbeddedForm_FormClosing);
            return form;
        }
        /// <summary>
        /// With no search grid, Ctrl+F falls through. With no FormClosing handler, TrytoClose is
        /// not called when this form closes.
        /// </summary>
        public static S1EmbeddedForm CreateWebForm(SoftoneLib SoftoneLib, string objectS1)
        {
            S1EmbeddedForm form = new S1EmbeddedForm(SoftoneLib, objectS1);
            form.InitializeAsWebForm();
            return form;
        }
        private void InitializeAsForm()
        {
            this.S1EmbeddedControl = Infrastructure.Softone.Presentation.S1EmbeddedControl.Create(SoftoneLib.XSupport, objectS1);
            this.Controls.Add(this.S1EmbeddedControl);
        }
        private void InitializeAsWebForm()
        {
            this.S1EmbeddedControl = Infrastructure.Softone.Presentation.S1EmbeddedControl.CreateWebUrl(SoftoneLib.XSupport, objectS1);
            this.Controls.Add(this.S1EmbeddedControl);
        }
        internal S1EmbeddedControl S1EmbeddedControl { get; private set; }
        private S1EmbeddedForm(SoftoneLib SoftoneLib, string objectS1)
        {
            InitializeComponent();
            this.SoftoneLib = SoftoneLib;
            this.objectS1 = objectS1;
            // KeyPreview lets the form see key events before the focused child control.
            Tag = "Soft1";
            KeyPreview = true;
        }
        private void S1EmbeddedForm_FormClosing(object sender, FormClosingEventArgs e)
        {
            // A close that comes from the MDI parent closing is always cancelled for this form.
            if (e.CloseReason == CloseReason.MdiFormClosing)
            {
                e.Cancel = true;
                return;
            }
            // For any other close reason, Softone decides: if the embedded form cannot be
            // destroyed, the close is cancelled and the form stays open.
            if (this.S1EmbeddedControl != null && !this.S1EmbeddedControl.TrytoClose()) e.Cancel = true;
        }
        protected override bool ProcessCmdKey(ref Message msg, Keys keyData)
        {
            // Only the exact Ctrl+F combination matches, so Ctrl+Shift+F is not caught here. The
            // returned bool decides whether the key is consumed.
            if (keyData == (Keys.F | Keys.Control)) return ShowSearchControl();
            return base.ProcessCmdKey(ref msg, keyData);
        }
        private bool ShowSearchControl()
        {
            if (s1searchGrid == null) return false;
            // The grid is shown only when it is hidden and the module is closed. Every other case
            // hides it, including a hidden grid while the module is open, which leaves it hidden.
            // The key is still consumed in every case.
            if (!s1searchGrid.Visible && this.S1EmbeddedControl.Module.State == global::Softone.ModuleState.msClosed)
            {
                s1searchGrid.Show();
            }
            else
            {
                s1searchGrid.Hide();
            }
            return true;
        }
        private void AttachSearch()
        {
            s1searchGrid = new S1SearchGrid();
            s1searchGrid.Dock = DockStyle.Top;
            s1searchGrid.Hide();
            s1searchGrid.SearchTextChanged += new EventHandler<SearchTextChangedEventArgs>(S1searchGrid_SearchTextChanged);
            this.Controls.Add(s1searchGrid);
        }
        private void S1searchGrid_SearchTextChanged(object sender, SearchTextChangedEventArgs e)
        {
            // Fires on every text change, so each keystroke sends the full current text as the
            // filter.
            this.S1EmbeddedControl.SearchActiveBrowser(e.SearchText);
        }
        public bool CanClose()
        {
            // A form without a module, such as the web variant, can always close.
            if (this.S1EmbeddedControl.Module == null) return true;
            return this.S1EmbeddedControl.Module.State == global::Softone.ModuleState.msClosed;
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
            this.ClientSize = new System.Drawing.Size(800, 450);
            this.DoubleBuffered = true;
            this.Name = "S1EmbeddedForm";
            this.Text = "S1EmbeddedForm";
            this.ResumeLayout(false);
        }
    }
}
