/*
 * Shows a fixed About dialog. The constructor builds four labels through InitializeComponent, and
 * OnLoad then replaces the version label's placeholder text with progVersion.
 */
using System;
using System.Drawing;
using System.Windows.Forms;

namespace ProductList
{
    /// <summary>
    /// Dialog to show the creator and version information.
    /// </summary>
    public class FrmAbout : Form
    {
        #region Attributes
        /// <summary>
        /// Shown when the dialog loads, so the caller sets it before ShowDialog; 1.00m is shown
        /// as "1.00".
        /// </summary>
        public decimal progVersion = 1.00m;
        #endregion

        #region Components
        private System.ComponentModel.IContainer components = null;
        private Label labelWebSite;
        private Label labelCopyright;
        private Label labelVersion;
        private Label labelApps;
        #endregion

        #region Constructor
        public FrmAbout()
        {
            this.InitializeComponent();
        }

        protected override void OnLoad(EventArgs e)
        {
            // "{0:f2}" always shows two decimals.
            this.labelVersion.Text = "Version: " +
                String.Format("{0:f2}", progVersion);
            // Runs after the label is set, so Load handlers see the final version text.
            base.OnLoad(e);
        }
        #endregion

        #region Terminator
        protected override void Dispose(bool disposing)
        {
            // InitializeComponent never assigns components, so it stays null and this branch is
            // skipped.
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// SuspendLayout and ResumeLayout(false) keep layout from being redone after each setting.
        /// </summary>
        private void InitializeComponent()
        {
            this.labelApps = new Label();
            this.labelVersion = new Label();
            this.labelCopyright = new Label();
            this.labelWebSite = new Label();
            this.SuspendLayout();
            // 
            // labelApps
            // 
            this.labelApps.Location = new Point(14, 27);
            this.labelApps.Name = "labelApps";
            this.labelApps.Size = new Size(225, 23);
            this.labelApps.Text = "Ixvizo Product List Viewer";
            // 
            // labelVersion
            // 
            this.labelVersion.Location = new Point(15, 53);
            this.labelVersion.Name = "labelVersion";
            this.labelVersion.Size = new Size(100, 23);
            this.labelVersion.Text = "Version:";
            // 
            // labelCopyright
            //
            this.labelCopyright.Location = new Point(15, 96);
            this.labelCopyright.Name = "labelCopyright";
            this.labelCopyright.Size = new Size(205, 23);
            this.labelCopyright.Text = "Copyright 2009 Norteza Software";
            // 
            // labelWebSite
            // 
            this.labelWebSite.Location = new Point(15, 119);
            this.labelWebSite.Name = "labelWebSite";
            this.labelWebSite.Size = new Size(119, 23);
            this.labelWebSite.Text = "www.beltaza.com";
            // 
            // FrmAbout
            // 
            this.ClientSize = new Size(251, 266);
            this.Controls.Add(this.labelWebSite);
            this.Controls.Add(this.labelCopyright);
            this.Controls.Add(this.labelVersion);
            this.Controls.Add(this.labelApps);
            this.Name = "FrmAbout";
            this.Text = "About";
            this.ResumeLayout(false);
        }
        #endregion
    }
}
