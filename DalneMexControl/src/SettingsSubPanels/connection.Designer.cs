namespace DalneMex.Control.SettingsSubPanels
{
    partial class connection
    {
        private System.Windows.Forms.GroupBox proxyGroupBox;
        private System.Windows.Forms.CheckBox proxyStatus;
        private System.Windows.Forms.Label proxyServerLabel;
        private System.Windows.Forms.TextBox proxyServer;
        private System.Windows.Forms.Label proxyPortLabel;
        private System.Windows.Forms.TextBox proxyPort;
        private System.Windows.Forms.Label proxyUsernameLabel;
        private System.Windows.Forms.TextBox proxyUsername;
        private System.Windows.Forms.Label proxyPasswordLabel;
        private System.Windows.Forms.TextBox proxyPassword;
        private System.Windows.Forms.GroupBox timeoutGroupBox;
        private System.Windows.Forms.Label soapTimeoutLabel;
        private System.Windows.Forms.TextBox soapTimeout;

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
            this.proxyGroupBox = new System.Windows.Forms.GroupBox();
            this.proxyStatus = new System.Windows.Forms.CheckBox();
            this.proxyServerLabel = new System.Windows.Forms.Label();
            this.proxyServer = new System.Windows.Forms.TextBox();
            this.proxyPortLabel = new System.Windows.Forms.Label();
            this.proxyPort = new System.Windows.Forms.TextBox();
            this.proxyUsernameLabel = new System.Windows.Forms.Label();
            this.proxyUsername = new System.Windows.Forms.TextBox();
            this.proxyPasswordLabel = new System.Windows.Forms.Label();
            this.proxyPassword = new System.Windows.Forms.TextBox();
            this.timeoutGroupBox = new System.Windows.Forms.GroupBox();
            this.soapTimeoutLabel = new System.Windows.Forms.Label();
            this.soapTimeout = new System.Windows.Forms.TextBox();
            this.proxyGroupBox.SuspendLayout();
            this.timeoutGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // proxyGroupBox
            // 
            this.proxyGroupBox.Location = new System.Drawing.Point(12, 10);
            this.proxyGroupBox.Name = "proxyGroupBox";
            this.proxyGroupBox.Size = new System.Drawing.Size(402, 155);
            this.proxyGroupBox.TabIndex = 1;
            this.proxyGroupBox.Text = "Proxyserver";
            // 
            // proxyStatus
            // 
            this.proxyStatus.AutoSize = true;
            this.proxyStatus.Location = new System.Drawing.Point(9, 19);
            this.proxyStatus.Name = "proxyStatus";
            this.proxyStatus.Size = new System.Drawing.Size(140, 17);
            this.proxyStatus.TabIndex = 1;
            this.proxyStatus.Text = "Proxyserver verwenden";
            this.proxyStatus.UseVisualStyleBackColor = true;
            // 
            // proxyServerLabel
            // 
            this.proxyServerLabel.AutoSize = true;
            this.proxyServerLabel.Location = new System.Drawing.Point(6, 45);
            this.proxyServerLabel.Name = "proxyServerLabel";
            this.proxyServerLabel.Size = new System.Drawing.Size(100, 13);
            this.proxyServerLabel.TabIndex = 2;
            this.proxyServerLabel.Text = "Server";
            // 
            // proxyServer
            // 
            this.proxyServer.Location = new System.Drawing.Point(114, 42);
            this.proxyServer.Name = "proxyServer";
            this.proxyServer.Size = new System.Drawing.Size(200, 20);
            this.proxyServer.TabIndex = 3;
            // 
            // proxyPortLabel
            // 
            this.proxyPortLabel.AutoSize = true;
            this.proxyPortLabel.Location = new System.Drawing.Point(6, 71);
            this.proxyPortLabel.Name = "proxyPortLabel";
            this.proxyPortLabel.Size = new System.Drawing.Size(100, 13);
            this.proxyPortLabel.TabIndex = 4;
            this.proxyPortLabel.Text = "Port";
            // 
            // proxyPort
            // 
            this.proxyPort.Location = new System.Drawing.Point(114, 68);
            this.proxyPort.Name = "proxyPort";
            this.proxyPort.Size = new System.Drawing.Size(60, 20);
            this.proxyPort.TabIndex = 5;
            // 
            // proxyUsernameLabel
            // 
            this.proxyUsernameLabel.AutoSize = true;
            this.proxyUsernameLabel.Location = new System.Drawing.Point(6, 97);
            this.proxyUsernameLabel.Name = "proxyUsernameLabel";
            this.proxyUsernameLabel.Size = new System.Drawing.Size(100, 13);
            this.proxyUsernameLabel.TabIndex = 6;
            this.proxyUsernameLabel.Text = "Benutzername";
            // 
            // proxyUsername
            // 
            this.proxyUsername.Location = new System.Drawing.Point(114, 94);
            this.proxyUsername.Name = "proxyUsername";
            this.proxyUsername.Size = new System.Drawing.Size(200, 20);
            this.proxyUsername.TabIndex = 7;
            // 
            // proxyPasswordLabel
            // 
            this.proxyPasswordLabel.AutoSize = true;
            this.proxyPasswordLabel.Location = new System.Drawing.Point(6, 123);
            this.proxyPasswordLabel.Name = "proxyPasswordLabel";
            this.proxyPasswordLabel.Size = new System.Drawing.Size(100, 13);
            this.proxyPasswordLabel.TabIndex = 8;
            this.proxyPasswordLabel.Text = "Passwort";
            // 
            // proxyPassword
            // 
            this.proxyPassword.Location = new System.Drawing.Point(114, 120);
            this.proxyPassword.Name = "proxyPassword";
            this.proxyPassword.Size = new System.Drawing.Size(200, 20);
            this.proxyPassword.TabIndex = 9;
            this.proxyPassword.UseSystemPasswordChar = true;
            // 
            // timeoutGroupBox
            // 
            this.timeoutGroupBox.Location = new System.Drawing.Point(12, 171);
            this.timeoutGroupBox.Name = "timeoutGroupBox";
            this.timeoutGroupBox.Size = new System.Drawing.Size(402, 55);
            this.timeoutGroupBox.TabIndex = 2;
            this.timeoutGroupBox.Text = "Zeitüberschreitung";
            // 
            // soapTimeoutLabel
            // 
            this.soapTimeoutLabel.AutoSize = true;
            this.soapTimeoutLabel.Location = new System.Drawing.Point(6, 22);
            this.soapTimeoutLabel.Name = "soapTimeoutLabel";
            this.soapTimeoutLabel.Size = new System.Drawing.Size(100, 13);
            this.soapTimeoutLabel.TabIndex = 1;
            this.soapTimeoutLabel.Text = "SOAP-Timeout (Minuten)";
            // 
            // soapTimeout
            // 
            this.soapTimeout.Location = new System.Drawing.Point(114, 19);
            this.soapTimeout.Name = "soapTimeout";
            this.soapTimeout.Size = new System.Drawing.Size(60, 20);
            this.soapTimeout.TabIndex = 2;
            // 
            // proxyGroupBox children
            // 
            this.proxyGroupBox.Controls.Add(this.proxyStatus);
            this.proxyGroupBox.Controls.Add(this.proxyServerLabel);
            this.proxyGroupBox.Controls.Add(this.proxyServer);
            this.proxyGroupBox.Controls.Add(this.proxyPortLabel);
            this.proxyGroupBox.Controls.Add(this.proxyPort);
            this.proxyGroupBox.Controls.Add(this.proxyUsernameLabel);
            this.proxyGroupBox.Controls.Add(this.proxyUsername);
            this.proxyGroupBox.Controls.Add(this.proxyPasswordLabel);
            this.proxyGroupBox.Controls.Add(this.proxyPassword);
            // 
            // timeoutGroupBox children
            // 
            this.timeoutGroupBox.Controls.Add(this.soapTimeoutLabel);
            this.timeoutGroupBox.Controls.Add(this.soapTimeout);
            // 
            // connection
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);
            this.Controls.Add(this.proxyGroupBox);
            this.Controls.Add(this.timeoutGroupBox);
            this.Name = "connection";
            this.Text = "connection";
            this.proxyGroupBox.ResumeLayout(false);
            this.proxyGroupBox.PerformLayout();
            this.timeoutGroupBox.ResumeLayout(false);
            this.timeoutGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
