/*
 * A search bar with a text box, a clear button and a hide button. Every change of the text raises
 * SearchTextChanged with the full current text. The clear button empties the text, which in turn
 * raises the event. Showing the bar focuses the text box and selects its contents. Dispose removes
 * every subscriber from the event before the components are released.
 */
using System;
using System.Windows.Forms;

namespace Infrastructure.Softone.Presentation
{
    internal class S1SearchGrid : UserControl
    {
        private System.ComponentModel.IContainer components;
        private Button btnHide;
        private Panel panel1;
        private Button btnClear;
        private TextBox txtSearch;
        public event EventHandler<SearchTextChangedEventArgs> SearchTextChanged;
        public S1SearchGrid()
        {
            InitializeComponent();
            DoubleBuffered = true;
        }
        private void btnClear_Click(object sender, EventArgs e)
        {
            // The clear button acts only while the bar is visible. Emptying the text goes through
            // txtSearch_TextChanged, so subscribers receive an empty filter.
            if (Visible)
            {
                txtSearch.Text = string.Empty;
                txtSearch.Focus();
            }
        }

        private void btnHide_Click(object sender, EventArgs e)
        {
            Hide();
        }
        private void txtSearch_TextChanged(object sender, EventArgs e)
        {
            OnSearchTextChanged(txtSearch.Text);
        }
        private void OnSearchTextChanged(string searchText)
        {
            SearchTextChanged?.Invoke(this, new SearchTextChangedEventArgs(searchText));
        }
        protected override void Dispose(bool disposing)
        {
            // Each delegate in the invocation list is removed one by one, so the event holds no
            // subscribers after disposal.
            if (SearchTextChanged != null)
                foreach (Delegate d in SearchTextChanged.GetInvocationList()) SearchTextChanged -= d as EventHandler<SearchTextChangedEventArgs>;
            if (disposing && components != null)
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        private void S1SearchGrid_VisibleChanged(object sender, EventArgs e)
        {
            if (Visible)
            {
                txtSearch.Focus();
                // Selecting the existing text lets the next keystroke replace the previous filter
                // instead of appending to it.
                txtSearch.SelectAll();
            }
        }

        private void InitializeComponent()
        {
            this.btnHide = new Button();
            this.txtSearch = new TextBox();
            this.panel1 = new Panel();
            this.btnClear = new Button();
            this.panel1.SuspendLayout();
            this.SuspendLayout();
            // 
            // btnHide
            // 
            this.btnHide.BackColor = System.Drawing.SystemColors.ControlLight;
            this.btnHide.FlatAppearance.BorderColor = System.Drawing.SystemColors.ControlDark;
            this.btnHide.FlatStyle = FlatStyle.Flat;
            this.btnHide.Font = new System.Drawing.Font("Tahoma", 9.25F, System.Drawing.FontStyle.Bold);
            this.btnHide.ForeColor = System.Drawing.Color.Black;
            this.btnHide.Location = new System.Drawing.Point(3, 8);
            this.btnHide.Name = "btnHide";
            this.btnHide.Size = new System.Drawing.Size(24, 24);
            this.btnHide.TabIndex = 0;
            this.btnHide.Text = "X";
            this.btnHide.TextImageRelation = TextImageRelation.ImageAboveText;
            this.btnHide.UseVisualStyleBackColor = false;
            this.btnHide.Click += new EventHandler(this.btnHide_Click);
            // 
            // txtSearch
            // 
            this.txtSearch.BorderStyle = BorderStyle.FixedSingle;
            this.txtSearch.Font = new System.Drawing.Font("Tahoma", 10F);
            this.txtSearch.Location = new System.Drawing.Point(35, 8);
            this.txtSearch.Name = "txtSearch";
            this.txtSearch.Size = new System.Drawing.Size(468, 24);
            this.txtSearch.TabIndex = 1;
            this.txtSearch.WordWrap = false;
            this.txtSearch.TextChanged += new EventHandler(this.txtSearch_TextChanged);
            // 
            // panel1
            // 
            this.panel1.Controls.Add(this.btnClear);
            this.panel1.Controls.Add(this.btnHide);
            this.panel1.Controls.Add(this.txtSearch);
            this.panel1.Dock = DockStyle.Fill;
            this.panel1.Location = new System.Drawing.Point(0, 0);
            this.panel1.Name = "panel1";
            this.panel1.Size = new System.Drawing.Size(600, 40);
            this.panel1.TabIndex = 2;
            // 
            // btnClear
            // 
            this.btnClear.BackColor = System.Drawing.Color.FromArgb(124, 204, 46);
            this.btnClear.FlatAppearance.BorderSize = 0;
            this.btnClear.FlatStyle = FlatStyle.Flat;
            this.btnClear.Font = new System.Drawing.Font("Tahoma", 8F, System.Drawing.FontStyle.Bold);
            this.btnClear.ForeColor = System.Drawing.Color.White;
            this.btnClear.Location = new System.Drawing.Point(509, 8);
            this.btnClear.Name = "btnClear";
            this.btnClear.Size = new System.Drawing.Size(88, 24);
            this.btnClear.TabIndex = 2;
            this.btnClear.Text = "Καθαρισμός";
            this.btnClear.UseVisualStyleBackColor = false;
            this.btnClear.Click += new EventHandler(this.btnClear_Click);
            // 
            // S1SearchGrid
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.BackColor = System.Drawing.Color.White;
            this.Controls.Add(this.panel1);
            this.Name = "S1SearchGrid";
            this.Size = new System.Drawing.Size(600, 40);
            this.VisibleChanged += new EventHandler(this.S1SearchGrid_VisibleChanged);
            this.panel1.ResumeLayout(false);
            this.panel1.PerformLayout();
            this.ResumeLayout(false);
        }
    }
}
