/*
 * Shows the local and latest version numbers in disabled text boxes above a download link label;
 * nothing in this form fills the boxes or handles clicks on the link.
 */
using System;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    public class updates : Form
    {
        private Label localVersionLabel;
        private TextBox localVersion;
        private GroupBox updateGroupBox;
        private Label currentVersionLabel;
        private TextBox currentVersion;
        private LinkLabel downloadLink;
        private System.ComponentModel.IContainer components = null;

        public updates()
        {
            InitializeComponent();
        }

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        /// <summary>
        /// Both version boxes are disabled so the user cannot edit them, so their values have to be
        /// set from elsewhere before the form is shown.
        /// </summary>
        private void InitializeComponent()
        {
            this.localVersionLabel = new System.Windows.Forms.Label();
            this.localVersion = new System.Windows.Forms.TextBox();
            this.updateGroupBox = new System.Windows.Forms.GroupBox();
            this.currentVersionLabel = new System.Windows.Forms.Label();
            this.currentVersion = new System.Windows.Forms.TextBox();
            this.downloadLink = new System.Windows.Forms.LinkLabel();
            this.updateGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // localVersionLabel
            // 
            this.localVersionLabel.AutoSize = true;
            this.localVersionLabel.Location = new System.Drawing.Point(6, 22);
            this.localVersionLabel.Name = "localVersionLabel";
            this.localVersionLabel.Size = new System.Drawing.Size(77, 13);
            this.localVersionLabel.TabIndex = 1;
            this.localVersionLabel.Text = "Lokale Version";
            // 
            // localVersion
            // 
            this.localVersion.Enabled = false;
            this.localVersion.Location = new System.Drawing.Point(114, 19);
            this.localVersion.Name = "localVersion";
            this.localVersion.Size = new System.Drawing.Size(200, 20);
            this.localVersion.TabIndex = 2;
            // 
            // updateGroupBox
            // 
            this.updateGroupBox.Controls.Add(this.currentVersionLabel);
            this.updateGroupBox.Controls.Add(this.currentVersion);
            this.updateGroupBox.Controls.Add(this.localVersionLabel);
            this.updateGroupBox.Controls.Add(this.localVersion);
            this.updateGroupBox.Location = new System.Drawing.Point(12, 10);
            this.updateGroupBox.Name = "updateGroupBox";
            this.updateGroupBox.Size = new System.Drawing.Size(402, 95);
            this.updateGroupBox.TabIndex = 7;
            this.updateGroupBox.TabStop = false;
            this.updateGroupBox.Text = "Updateprüfung";
            // 
            // currentVersionLabel
            // 
            this.currentVersionLabel.AutoSize = true;
            this.currentVersionLabel.Location = new System.Drawing.Point(6, 48);
            this.currentVersionLabel.Name = "currentVersionLabel";
            this.currentVersionLabel.Size = new System.Drawing.Size(83, 13);
            this.currentVersionLabel.TabIndex = 4;
            this.currentVersionLabel.Text = "Aktuelle Version";
            // 
            // currentVersion
            // 
            this.currentVersion.Enabled = false;
            this.currentVersion.Location = new System.Drawing.Point(114, 45);
            this.currentVersion.Name = "currentVersion";
            this.currentVersion.Size = new System.Drawing.Size(200, 20);
            this.currentVersion.TabIndex = 3;
            // 
            // downloadLink
            // 
            this.downloadLink.AutoSize = true;
            this.downloadLink.Location = new System.Drawing.Point(21, 142);
            this.downloadLink.Name = "downloadLink";
            this.downloadLink.Size = new System.Drawing.Size(361, 13);
            this.downloadLink.TabIndex = 8;
            this.downloadLink.TabStop = true;
            this.downloadLink.Text = "Download der aktuellsten Version: www.vendor.example/interface/download.htm";
            // 
            // updates
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 340);
            this.Controls.Add(this.downloadLink);
            this.Controls.Add(this.updateGroupBox);
            this.Name = "updates";
            this.Text = "updates";
            this.updateGroupBox.ResumeLayout(false);
            this.updateGroupBox.PerformLayout();
            this.ResumeLayout(false);
            this.PerformLayout();

        }
    }
}
