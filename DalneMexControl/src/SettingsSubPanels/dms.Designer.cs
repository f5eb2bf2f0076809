namespace DalneMex.Control.SettingsSubPanels
{
    partial class dms
    {
        private System.Windows.Forms.GroupBox dmsGroupBox;
        private System.Windows.Forms.Label dmsTypeLabelLabel;
        private System.Windows.Forms.ComboBox dmsTypeLabel;
        private System.Windows.Forms.Label odbcDataSourceLabel;
        private System.Windows.Forms.ComboBox odbcDataSource;
        private System.Windows.Forms.Label odbcUsernameLabel;
        private System.Windows.Forms.TextBox odbcUsername;
        private System.Windows.Forms.Label odbcPasswordLabel;
        private System.Windows.Forms.TextBox odbcPassword;
        private System.Windows.Forms.Button odbcConnectionTest;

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
            this.dmsGroupBox = new System.Windows.Forms.GroupBox();
            this.dmsTypeLabelLabel = new System.Windows.Forms.Label();
            this.dmsTypeLabel = new System.Windows.Forms.ComboBox();
            this.odbcDataSourceLabel = new System.Windows.Forms.Label();
            this.odbcDataSource = new System.Windows.Forms.ComboBox();
            this.odbcUsernameLabel = new System.Windows.Forms.Label();
            this.odbcUsername = new System.Windows.Forms.TextBox();
            this.odbcPasswordLabel = new System.Windows.Forms.Label();
            this.odbcPassword = new System.Windows.Forms.TextBox();
            this.odbcConnectionTest = new System.Windows.Forms.Button();
            this.dmsGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // dmsGroupBox
            // 
            this.dmsGroupBox.Location = new System.Drawing.Point(12, 10);
            this.dmsGroupBox.Name = "dmsGroupBox";
            this.dmsGroupBox.Size = new System.Drawing.Size(402, 165);
            this.dmsGroupBox.TabIndex = 1;
            this.dmsGroupBox.Text = "Dealer Management System";
            // 
            // dmsTypeLabelLabel
            // 
            this.dmsTypeLabelLabel.AutoSize = true;
            this.dmsTypeLabelLabel.Location = new System.Drawing.Point(6, 22);
            this.dmsTypeLabelLabel.Name = "dmsTypeLabelLabel";
            this.dmsTypeLabelLabel.Size = new System.Drawing.Size(100, 13);
            this.dmsTypeLabelLabel.TabIndex = 1;
            this.dmsTypeLabelLabel.Text = "System";
            // 
            // dmsTypeLabel
            // 
            this.dmsTypeLabel.Location = new System.Drawing.Point(114, 19);
            this.dmsTypeLabel.Name = "dmsTypeLabel";
            this.dmsTypeLabel.Size = new System.Drawing.Size(200, 21);
            this.dmsTypeLabel.TabIndex = 2;
            this.dmsTypeLabel.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // odbcDataSourceLabel
            // 
            this.odbcDataSourceLabel.AutoSize = true;
            this.odbcDataSourceLabel.Location = new System.Drawing.Point(6, 49);
            this.odbcDataSourceLabel.Name = "odbcDataSourceLabel";
            this.odbcDataSourceLabel.Size = new System.Drawing.Size(100, 13);
            this.odbcDataSourceLabel.TabIndex = 3;
            this.odbcDataSourceLabel.Text = "ODBC-Datenquelle";
            // 
            // odbcDataSource
            // 
            this.odbcDataSource.Location = new System.Drawing.Point(114, 46);
            this.odbcDataSource.Name = "odbcDataSource";
            this.odbcDataSource.Size = new System.Drawing.Size(200, 21);
            this.odbcDataSource.TabIndex = 4;
            this.odbcDataSource.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            // 
            // odbcUsernameLabel
            // 
            this.odbcUsernameLabel.AutoSize = true;
            this.odbcUsernameLabel.Location = new System.Drawing.Point(6, 76);
            this.odbcUsernameLabel.Name = "odbcUsernameLabel";
            this.odbcUsernameLabel.Size = new System.Drawing.Size(100, 13);
            this.odbcUsernameLabel.TabIndex = 5;
            this.odbcUsernameLabel.Text = "Benutzername";
            // 
            // odbcUsername
            // 
            this.odbcUsername.Location = new System.Drawing.Point(114, 73);
            this.odbcUsername.Name = "odbcUsername";
            this.odbcUsername.Size = new System.Drawing.Size(200, 20);
            this.odbcUsername.TabIndex = 6;
            // 
            // odbcPasswordLabel
            // 
            this.odbcPasswordLabel.AutoSize = true;
            this.odbcPasswordLabel.Location = new System.Drawing.Point(6, 102);
            this.odbcPasswordLabel.Name = "odbcPasswordLabel";
            this.odbcPasswordLabel.Size = new System.Drawing.Size(100, 13);
            this.odbcPasswordLabel.TabIndex = 7;
            this.odbcPasswordLabel.Text = "Passwort";
            // 
            // odbcPassword
            // 
            this.odbcPassword.Location = new System.Drawing.Point(114, 99);
            this.odbcPassword.Name = "odbcPassword";
            this.odbcPassword.Size = new System.Drawing.Size(200, 20);
            this.odbcPassword.TabIndex = 8;
            this.odbcPassword.UseSystemPasswordChar = true;
            // 
            // odbcConnectionTest
            // 
            this.odbcConnectionTest.Location = new System.Drawing.Point(114, 129);
            this.odbcConnectionTest.Name = "odbcConnectionTest";
            this.odbcConnectionTest.Size = new System.Drawing.Size(130, 23);
            this.odbcConnectionTest.TabIndex = 9;
            this.odbcConnectionTest.Text = "Verbindung testen";
            this.odbcConnectionTest.UseVisualStyleBackColor = true;
            // 
            // dmsGroupBox children
            // 
            this.dmsGroupBox.Controls.Add(this.dmsTypeLabelLabel);
            this.dmsGroupBox.Controls.Add(this.dmsTypeLabel);
            this.dmsGroupBox.Controls.Add(this.odbcDataSourceLabel);
            this.dmsGroupBox.Controls.Add(this.odbcDataSource);
            this.dmsGroupBox.Controls.Add(this.odbcUsernameLabel);
            this.dmsGroupBox.Controls.Add(this.odbcUsername);
            this.dmsGroupBox.Controls.Add(this.odbcPasswordLabel);
            this.dmsGroupBox.Controls.Add(this.odbcPassword);
            this.dmsGroupBox.Controls.Add(this.odbcConnectionTest);
            // 
            // dms
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);
            this.Controls.Add(this.dmsGroupBox);
            this.Name = "dms";
            this.Text = "dms";
            this.dmsGroupBox.ResumeLayout(false);
            this.dmsGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
