namespace DalneMex.Control.SettingsSubPanels
{
    partial class lantatec
    {
        private System.Windows.Forms.TextBox lantatecUsername;
        private System.Windows.Forms.TextBox lantatecPassword;
        private System.Windows.Forms.Label lantatecUsernameLabel;
        private System.Windows.Forms.Label lantatecPasswordLabel;
        private System.Windows.Forms.CheckBox lantatecStatus;
        private System.Windows.Forms.GroupBox credentialsGroupBox;
        private System.Windows.Forms.CheckBox lantatecAllStorageIds;
        private System.Windows.Forms.TextBox lantatecStorageId;
        private System.Windows.Forms.Label lantatecStorageIdLabel;
        private System.Windows.Forms.Button lantatecTest;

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
            this.lantatecUsername = new System.Windows.Forms.TextBox();
            this.lantatecPassword = new System.Windows.Forms.TextBox();
            this.lantatecUsernameLabel = new System.Windows.Forms.Label();
            this.lantatecPasswordLabel = new System.Windows.Forms.Label();
            this.lantatecStatus = new System.Windows.Forms.CheckBox();
            this.credentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.lantatecAllStorageIds = new System.Windows.Forms.CheckBox();
            this.lantatecStorageId = new System.Windows.Forms.TextBox();
            this.lantatecStorageIdLabel = new System.Windows.Forms.Label();
            this.lantatecTest = new System.Windows.Forms.Button();
            this.credentialsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // lantatecUsername
            // 
            this.lantatecUsername.Location = new System.Drawing.Point(114, 46);
            this.lantatecUsername.Name = "lantatecUsername";
            this.lantatecUsername.Size = new System.Drawing.Size(200, 20);
            this.lantatecUsername.TabIndex = 2;
            // 
            // lantatecPassword
            // 
            this.lantatecPassword.Location = new System.Drawing.Point(114, 72);
            this.lantatecPassword.Name = "lantatecPassword";
            this.lantatecPassword.PasswordChar = '*';
            this.lantatecPassword.Size = new System.Drawing.Size(200, 20);
            this.lantatecPassword.TabIndex = 3;
            // 
            // lantatecUsernameLabel
            // 
            this.lantatecUsernameLabel.AutoSize = true;
            this.lantatecUsernameLabel.Location = new System.Drawing.Point(6, 49);
            this.lantatecUsernameLabel.Name = "lantatecUsernameLabel";
            this.lantatecUsernameLabel.Size = new System.Drawing.Size(75, 13);
            this.lantatecUsernameLabel.TabIndex = 4;
            this.lantatecUsernameLabel.Text = "Benutzername";
            // 
            // lantatecPasswordLabel
            // 
            this.lantatecPasswordLabel.AutoSize = true;
            this.lantatecPasswordLabel.Location = new System.Drawing.Point(6, 75);
            this.lantatecPasswordLabel.Name = "lantatecPasswordLabel";
            this.lantatecPasswordLabel.Size = new System.Drawing.Size(50, 13);
            this.lantatecPasswordLabel.TabIndex = 5;
            this.lantatecPasswordLabel.Text = "Passwort";
            // 
            // lantatecStatus
            // 
            this.lantatecStatus.AutoSize = true;
            this.lantatecStatus.Location = new System.Drawing.Point(114, 23);
            this.lantatecStatus.Name = "lantatecStatus";
            this.lantatecStatus.Size = new System.Drawing.Size(260, 17);
            this.lantatecStatus.TabIndex = 6;
            this.lantatecStatus.Text = "Reifenbarometer aktivieren und Daten übertragen";
            this.lantatecStatus.UseVisualStyleBackColor = true;
            // 
            // credentialsGroupBox
            // 
            this.credentialsGroupBox.Controls.Add(this.lantatecStatus);
            this.credentialsGroupBox.Controls.Add(this.lantatecUsername);
            this.credentialsGroupBox.Controls.Add(this.lantatecAllStorageIds);
            this.credentialsGroupBox.Controls.Add(this.lantatecPasswordLabel);
            this.credentialsGroupBox.Controls.Add(this.lantatecStorageId);
            this.credentialsGroupBox.Controls.Add(this.lantatecStorageIdLabel);
            this.credentialsGroupBox.Controls.Add(this.lantatecPassword);
            this.credentialsGroupBox.Controls.Add(this.lantatecUsernameLabel);
            this.credentialsGroupBox.Location = new System.Drawing.Point(12, 10);
            this.credentialsGroupBox.Name = "credentialsGroupBox";
            this.credentialsGroupBox.Size = new System.Drawing.Size(402, 133);
            this.credentialsGroupBox.TabIndex = 7;
            this.credentialsGroupBox.TabStop = false;
            this.credentialsGroupBox.Text = "Zugangsdaten";
            // 
            // lantatecAllStorageIds
            // 
            this.lantatecAllStorageIds.AutoSize = true;
            this.lantatecAllStorageIds.Location = new System.Drawing.Point(334, 100);
            this.lantatecAllStorageIds.Name = "lantatecAllStorageIds";
            this.lantatecAllStorageIds.Size = new System.Drawing.Size(42, 17);
            this.lantatecAllStorageIds.TabIndex = 7;
            this.lantatecAllStorageIds.Tag = "ignore";
            this.lantatecAllStorageIds.Text = "alle";
            this.lantatecAllStorageIds.UseVisualStyleBackColor = true;
            // 
            // lantatecStorageId
            // 
            this.lantatecStorageId.Location = new System.Drawing.Point(114, 98);
            this.lantatecStorageId.Name = "lantatecStorageId";
            this.lantatecStorageId.Size = new System.Drawing.Size(200, 20);
            this.lantatecStorageId.TabIndex = 5;
            // 
            // lantatecStorageIdLabel
            // 
            this.lantatecStorageIdLabel.AutoSize = true;
            this.lantatecStorageIdLabel.Location = new System.Drawing.Point(6, 101);
            this.lantatecStorageIdLabel.Name = "lantatecStorageIdLabel";
            this.lantatecStorageIdLabel.Size = new System.Drawing.Size(76, 13);
            this.lantatecStorageIdLabel.TabIndex = 6;
            this.lantatecStorageIdLabel.Text = "Lager-Nummer";
            // 
            // lantatecTest
            // 
            this.lantatecTest.Location = new System.Drawing.Point(339, 149);
            this.lantatecTest.Name = "lantatecTest";
            this.lantatecTest.Size = new System.Drawing.Size(75, 42);
            this.lantatecTest.TabIndex = 29;
            this.lantatecTest.Text = "Testlauf starten";
            this.lantatecTest.UseVisualStyleBackColor = true;
            // 
            // parts
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);           
            this.Controls.Add(this.lantatecTest);
            this.Controls.Add(this.credentialsGroupBox);
            this.Name = "parts";
            this.Text = "lantatec";
            this.credentialsGroupBox.ResumeLayout(false);
            this.credentialsGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }
        #endregion
    }
}
