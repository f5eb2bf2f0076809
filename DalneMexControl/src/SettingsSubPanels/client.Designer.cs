namespace DalneMex.Control.SettingsSubPanels
{
    partial class client
    {
        private System.Windows.Forms.GroupBox clientGroupBox;
        private System.Windows.Forms.Label clientNameLabel;
        private System.Windows.Forms.TextBox clientName;

        /// <summary>
        /// Required designer variable.
        /// </summary>
        private System.ComponentModel.IContainer components = null;

        /// <summary>
        /// Clean up any resources being used.
        /// </summary>
        /// <param name="disposing">true if managed resources should be disposed; otherwise, false.</param>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        #region Windows Form Designer generated code

        /// <summary>
        /// Required method for Designer support - do not modify
        /// the contents of this method with the code editor.
        /// </summary>
        private void InitializeComponent()
        {
            this.clientGroupBox = new System.Windows.Forms.GroupBox();
            this.clientNameLabel = new System.Windows.Forms.Label();
            this.clientName = new System.Windows.Forms.TextBox();
            this.clientGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientGroupBox
            // 
            this.clientGroupBox.Location = new System.Drawing.Point(12, 10);
            this.clientGroupBox.Name = "clientGroupBox";
            this.clientGroupBox.Size = new System.Drawing.Size(402, 55);
            this.clientGroupBox.TabIndex = 1;
            this.clientGroupBox.Text = "Mandant";
            // 
            // clientNameLabel
            // 
            this.clientNameLabel.AutoSize = true;
            this.clientNameLabel.Location = new System.Drawing.Point(6, 22);
            this.clientNameLabel.Name = "clientNameLabel";
            this.clientNameLabel.Size = new System.Drawing.Size(100, 13);
            this.clientNameLabel.TabIndex = 1;
            this.clientNameLabel.Text = "Bezeichnung";
            // 
            // clientName
            // 
            this.clientName.Location = new System.Drawing.Point(114, 19);
            this.clientName.Name = "clientName";
            this.clientName.Size = new System.Drawing.Size(200, 20);
            this.clientName.TabIndex = 2;
            // 
            // clientGroupBox children
            // 
            this.clientGroupBox.Controls.Add(this.clientNameLabel);
            this.clientGroupBox.Controls.Add(this.clientName);
            // 
            // client
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);
            this.Controls.Add(this.clientGroupBox);
            this.Name = "client";
            this.Text = "client";
            this.clientGroupBox.ResumeLayout(false);
            this.clientGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
