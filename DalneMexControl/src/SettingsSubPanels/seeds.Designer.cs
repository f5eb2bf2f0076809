namespace DalneMex.Control.SettingsSubPanels
{
    partial class seeds
    {
        private System.Windows.Forms.TextBox seedsUsername;
        private System.Windows.Forms.TextBox seedsPassword;
        private System.Windows.Forms.Label seedsUsernameLabel;
        private System.Windows.Forms.Label seedsPasswordLabel;
        private System.Windows.Forms.CheckBox seedsStatus;
        private System.Windows.Forms.GroupBox credentialsGroupBox;
        private System.Windows.Forms.GroupBox partsParametersGroupBox;
        private System.Windows.Forms.TextBox seedsCompany;
        private System.Windows.Forms.Label seedsCompanyLabel;
        private System.Windows.Forms.TextBox seedsUrl;
        private System.Windows.Forms.Label seedsUrlLabel;
        private System.Windows.Forms.Button seedsTest;
        private System.Windows.Forms.Label seedsAdditionalDataLabel;
        private System.Windows.Forms.CheckBox seedsTransferJobs;
        private System.Windows.Forms.Label seedsSftpEnabledLabel;
        private System.Windows.Forms.CheckBox seedsSftpEnabled;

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
            this.seedsUsername = new System.Windows.Forms.TextBox();
            this.seedsPassword = new System.Windows.Forms.TextBox();
            this.seedsUsernameLabel = new System.Windows.Forms.Label();
            this.seedsPasswordLabel = new System.Windows.Forms.Label();
            this.seedsStatus = new System.Windows.Forms.CheckBox();
            this.credentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.seedsUrl = new System.Windows.Forms.TextBox();
            this.seedsUrlLabel = new System.Windows.Forms.Label();
            this.partsParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.seedsAdditionalDataLabel = new System.Windows.Forms.Label();
            this.seedsTransferJobs = new System.Windows.Forms.CheckBox();
            this.seedsCompany = new System.Windows.Forms.TextBox();
            this.seedsCompanyLabel = new System.Windows.Forms.Label();
            this.seedsTest = new System.Windows.Forms.Button();
            this.seedsSftpEnabled = new System.Windows.Forms.CheckBox();
            this.seedsSftpEnabledLabel = new System.Windows.Forms.Label();
            this.credentialsGroupBox.SuspendLayout();
            this.partsParametersGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // seedsUsername
            // 
            this.seedsUsername.Location = new System.Drawing.Point(114, 72);
            this.seedsUsername.Name = "seedsUsername";
            this.seedsUsername.Size = new System.Drawing.Size(200, 20);
            this.seedsUsername.TabIndex = 2;
            // 
            // seedsPassword
            // 
            this.seedsPassword.Location = new System.Drawing.Point(114, 98);
            this.seedsPassword.Name = "seedsPassword";
            this.seedsPassword.PasswordChar = '*';
            this.seedsPassword.Size = new System.Drawing.Size(200, 20);
            this.seedsPassword.TabIndex = 3;
            // 
            // seedsUsernameLabel
            // 
            this.seedsUsernameLabel.AutoSize = true;
            this.seedsUsernameLabel.Location = new System.Drawing.Point(6, 75);
            this.seedsUsernameLabel.Name = "seedsUsernameLabel";
            this.seedsUsernameLabel.Size = new System.Drawing.Size(75, 13);
            this.seedsUsernameLabel.TabIndex = 4;
            this.seedsUsernameLabel.Text = "Benutzername";
            // 
            // seedsPasswordLabel
            // 
            this.seedsPasswordLabel.AutoSize = true;
            this.seedsPasswordLabel.Location = new System.Drawing.Point(6, 101);
            this.seedsPasswordLabel.Name = "seedsPasswordLabel";
            this.seedsPasswordLabel.Size = new System.Drawing.Size(50, 13);
            this.seedsPasswordLabel.TabIndex = 5;
            this.seedsPasswordLabel.Text = "Passwort";
            // 
            // seedsStatus
            // 
            this.seedsStatus.AutoSize = true;
            this.seedsStatus.Location = new System.Drawing.Point(114, 23);
            this.seedsStatus.Name = "seedsStatus";
            this.seedsStatus.Size = new System.Drawing.Size(251, 17);
            this.seedsStatus.TabIndex = 6;
            this.seedsStatus.Text = "SEEDS aktivieren und Daten übertragen";
            this.seedsStatus.UseVisualStyleBackColor = true;
            // 
            // credentialsGroupBox
            // 
            this.credentialsGroupBox.Controls.Add(this.seedsUrl);
            this.credentialsGroupBox.Controls.Add(this.seedsUrlLabel);
            this.credentialsGroupBox.Controls.Add(this.seedsStatus);
            this.credentialsGroupBox.Controls.Add(this.seedsUsername);
            this.credentialsGroupBox.Controls.Add(this.seedsPasswordLabel);
            this.credentialsGroupBox.Controls.Add(this.seedsPassword);
            this.credentialsGroupBox.Controls.Add(this.seedsUsernameLabel);
            this.credentialsGroupBox.Location = new System.Drawing.Point(12, 10);
            this.credentialsGroupBox.Name = "credentialsGroupBox";
            this.credentialsGroupBox.Size = new System.Drawing.Size(402, 131);
            this.credentialsGroupBox.TabIndex = 7;
            this.credentialsGroupBox.TabStop = false;
            this.credentialsGroupBox.Text = "Zugangsdaten";
            // 
            // seedsUrl
            // 
            this.seedsUrl.Location = new System.Drawing.Point(114, 46);
            this.seedsUrl.Name = "seedsUrl";
            this.seedsUrl.Size = new System.Drawing.Size(200, 20);
            this.seedsUrl.TabIndex = 9;
            // 
            // seedsUrlLabel
            // 
            this.seedsUrlLabel.AutoSize = true;
            this.seedsUrlLabel.Location = new System.Drawing.Point(6, 49);
            this.seedsUrlLabel.Name = "seedsUrlLabel";
            this.seedsUrlLabel.Size = new System.Drawing.Size(29, 13);
            this.seedsUrlLabel.TabIndex = 10;
            this.seedsUrlLabel.Text = "URL";
            // 
            // partsParametersGroupBox
            // 
            this.partsParametersGroupBox.Controls.Add(this.seedsSftpEnabledLabel);
            this.partsParametersGroupBox.Controls.Add(this.seedsSftpEnabled);
            this.partsParametersGroupBox.Controls.Add(this.seedsAdditionalDataLabel);
            this.partsParametersGroupBox.Controls.Add(this.seedsTransferJobs);
            this.partsParametersGroupBox.Controls.Add(this.seedsCompany);
            this.partsParametersGroupBox.Controls.Add(this.seedsCompanyLabel);
            this.partsParametersGroupBox.Location = new System.Drawing.Point(12, 147);
            this.partsParametersGroupBox.Name = "partsParametersGroupBox";
            this.partsParametersGroupBox.Size = new System.Drawing.Size(402, 99);
            this.partsParametersGroupBox.TabIndex = 8;
            this.partsParametersGroupBox.TabStop = false;
            this.partsParametersGroupBox.Text = "Parameter";
            // 
            // seedsAdditionalDataLabel
            // 
            this.seedsAdditionalDataLabel.AutoSize = true;
            this.seedsAdditionalDataLabel.Location = new System.Drawing.Point(6, 46);
            this.seedsAdditionalDataLabel.Name = "seedsAdditionalDataLabel";
            this.seedsAdditionalDataLabel.Size = new System.Drawing.Size(68, 13);
            this.seedsAdditionalDataLabel.TabIndex = 8;
            this.seedsAdditionalDataLabel.Text = "Zusatzexport";
            // 
            // seedsTransferJobs
            // 
            this.seedsTransferJobs.AutoSize = true;
            this.seedsTransferJobs.Location = new System.Drawing.Point(114, 45);
            this.seedsTransferJobs.Name = "seedsTransferJobs";
            this.seedsTransferJobs.Size = new System.Drawing.Size(142, 17);
            this.seedsTransferJobs.TabIndex = 7;
            this.seedsTransferJobs.Text = "Umsatzdaten übertragen";
            this.seedsTransferJobs.UseVisualStyleBackColor = true;
            // 
            // seedsCompany
            // 
            this.seedsCompany.Location = new System.Drawing.Point(114, 19);
            this.seedsCompany.Name = "seedsCompany";
            this.seedsCompany.Size = new System.Drawing.Size(200, 20);
            this.seedsCompany.TabIndex = 5;
            // 
            // seedsCompanyLabel
            // 
            this.seedsCompanyLabel.AutoSize = true;
            this.seedsCompanyLabel.Location = new System.Drawing.Point(6, 22);
            this.seedsCompanyLabel.Name = "seedsCompanyLabel";
            this.seedsCompanyLabel.Size = new System.Drawing.Size(75, 13);
            this.seedsCompanyLabel.TabIndex = 6;
            this.seedsCompanyLabel.Text = "Firmennummer";
            // 
            // seedsTest
            // 
            this.seedsTest.Location = new System.Drawing.Point(289, 252);
            this.seedsTest.Name = "seedsTest";
            this.seedsTest.Size = new System.Drawing.Size(125, 25);
            this.seedsTest.TabIndex = 29;
            this.seedsTest.Text = "Testlauf starten";
            this.seedsTest.UseVisualStyleBackColor = true;
            // 
            // seedsSftpEnabled
            // 
            this.seedsSftpEnabled.AutoSize = true;
            this.seedsSftpEnabled.Location = new System.Drawing.Point(114, 68);
            this.seedsSftpEnabled.Name = "seedsSftpEnabled";
            this.seedsSftpEnabled.Size = new System.Drawing.Size(188, 17);
            this.seedsSftpEnabled.TabIndex = 9;
            this.seedsSftpEnabled.Text = "Per SFTP statt HTTPS übertragen";
            this.seedsSftpEnabled.UseVisualStyleBackColor = true;
            // 
            // seedsSftpEnabledLabel
            // 
            this.seedsSftpEnabledLabel.AutoSize = true;
            this.seedsSftpEnabledLabel.Location = new System.Drawing.Point(6, 69);
            this.seedsSftpEnabledLabel.Name = "seedsSftpEnabledLabel";
            this.seedsSftpEnabledLabel.Size = new System.Drawing.Size(91, 13);
            this.seedsSftpEnabledLabel.TabIndex = 10;
            this.seedsSftpEnabledLabel.Text = "Übertragungsweg";
            // 
            // seeds
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);           
            this.Controls.Add(this.seedsTest);
            this.Controls.Add(this.partsParametersGroupBox);
            this.Controls.Add(this.credentialsGroupBox);
            this.Name = "seeds";
            this.Text = "seeds";
            this.credentialsGroupBox.ResumeLayout(false);
            this.credentialsGroupBox.PerformLayout();
            this.partsParametersGroupBox.ResumeLayout(false);
            this.partsParametersGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
