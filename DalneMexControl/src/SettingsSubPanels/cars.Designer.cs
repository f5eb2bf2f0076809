namespace DalneMex.Control.SettingsSubPanels
{
    partial class cars
    {
        private System.Windows.Forms.TextBox carsClientId;
        private System.Windows.Forms.Label carsClientIdLabel;
        private System.Windows.Forms.CheckBox carsStatus;
        private System.Windows.Forms.GroupBox credentialsGroupBox;
        private System.Windows.Forms.GroupBox carsParametersGroupBox;
        private System.Windows.Forms.TextBox carsCompany;
        private System.Windows.Forms.Label carsCompanyLabel;
        private System.Windows.Forms.TextBox carsUrl;
        private System.Windows.Forms.Label carsUrlLabel;
        private System.Windows.Forms.Button carsTest;
        private System.Windows.Forms.TextBox carsLocationId;
        private System.Windows.Forms.Label carsLocationIdLabel;
        private System.Windows.Forms.Label carsDeltaExportLabel;
        private System.Windows.Forms.ComboBox carsDeltaExport;
        private System.Windows.Forms.GroupBox carsDeltaExportGroupBox;
        private System.Windows.Forms.Label carsDeltaExportFromTimeLabel;
        private System.Windows.Forms.DateTimePicker carsDeltaExportToTime;
        private System.Windows.Forms.DateTimePicker carsDeltaExportFromTime;
        private System.Windows.Forms.Label carsDeltaExportToTimeLabel;
        private System.Windows.Forms.CheckBox carsTransferCaroffers;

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
            this.carsClientId = new System.Windows.Forms.TextBox();
            this.carsClientIdLabel = new System.Windows.Forms.Label();
            this.carsStatus = new System.Windows.Forms.CheckBox();
            this.credentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.carsLocationId = new System.Windows.Forms.TextBox();
            this.carsLocationIdLabel = new System.Windows.Forms.Label();
            this.carsUrl = new System.Windows.Forms.TextBox();
            this.carsUrlLabel = new System.Windows.Forms.Label();
            this.carsParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.carsCompany = new System.Windows.Forms.TextBox();
            this.carsCompanyLabel = new System.Windows.Forms.Label();
            this.carsDeltaExport = new System.Windows.Forms.ComboBox();
            this.carsDeltaExportLabel = new System.Windows.Forms.Label();
            this.carsTest = new System.Windows.Forms.Button();
            this.carsDeltaExportGroupBox = new System.Windows.Forms.GroupBox();
            this.carsDeltaExportToTimeLabel = new System.Windows.Forms.Label();
            this.carsDeltaExportFromTimeLabel = new System.Windows.Forms.Label();
            this.carsDeltaExportToTime = new System.Windows.Forms.DateTimePicker();
            this.carsDeltaExportFromTime = new System.Windows.Forms.DateTimePicker();
            this.carsTransferCaroffers = new System.Windows.Forms.CheckBox();
            this.credentialsGroupBox.SuspendLayout();
            this.carsParametersGroupBox.SuspendLayout();
            this.carsDeltaExportGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // carsClientId
            // 
            this.carsClientId.Location = new System.Drawing.Point(114, 72);
            this.carsClientId.Name = "carsClientId";
            this.carsClientId.Size = new System.Drawing.Size(200, 20);
            this.carsClientId.TabIndex = 2;
            // 
            // carsClientIdLabel
            // 
            this.carsClientIdLabel.AutoSize = true;
            this.carsClientIdLabel.Location = new System.Drawing.Point(6, 75);
            this.carsClientIdLabel.Name = "carsClientIdLabel";
            this.carsClientIdLabel.Size = new System.Drawing.Size(98, 13);
            this.carsClientIdLabel.TabIndex = 4;
            this.carsClientIdLabel.Text = "Mandantennummer";
            // 
            // carsStatus
            // 
            this.carsStatus.AutoSize = true;
            this.carsStatus.Location = new System.Drawing.Point(114, 23);
            this.carsStatus.Name = "carsStatus";
            this.carsStatus.Size = new System.Drawing.Size(243, 17);
            this.carsStatus.TabIndex = 6;
            this.carsStatus.Text = "LANTATEC cars aktivieren und Daten übertragen";
            this.carsStatus.UseVisualStyleBackColor = true;
            // 
            // credentialsGroupBox
            // 
            this.credentialsGroupBox.Controls.Add(this.carsLocationId);
            this.credentialsGroupBox.Controls.Add(this.carsLocationIdLabel);
            this.credentialsGroupBox.Controls.Add(this.carsUrl);
            this.credentialsGroupBox.Controls.Add(this.carsUrlLabel);
            this.credentialsGroupBox.Controls.Add(this.carsStatus);
            this.credentialsGroupBox.Controls.Add(this.carsClientId);
            this.credentialsGroupBox.Controls.Add(this.carsClientIdLabel);
            this.credentialsGroupBox.Location = new System.Drawing.Point(12, 10);
            this.credentialsGroupBox.Name = "credentialsGroupBox";
            this.credentialsGroupBox.Size = new System.Drawing.Size(402, 130);
            this.credentialsGroupBox.TabIndex = 7;
            this.credentialsGroupBox.TabStop = false;
            this.credentialsGroupBox.Text = "Zugangsdaten";
            // 
            // carsLocationId
            // 
            this.carsLocationId.Location = new System.Drawing.Point(114, 98);
            this.carsLocationId.Name = "carsLocationId";
            this.carsLocationId.Size = new System.Drawing.Size(200, 20);
            this.carsLocationId.TabIndex = 11;
            // 
            // carsLocationIdLabel
            // 
            this.carsLocationIdLabel.AutoSize = true;
            this.carsLocationIdLabel.Location = new System.Drawing.Point(6, 101);
            this.carsLocationIdLabel.Name = "carsLocationIdLabel";
            this.carsLocationIdLabel.Size = new System.Drawing.Size(84, 13);
            this.carsLocationIdLabel.TabIndex = 12;
            this.carsLocationIdLabel.Text = "Standortnummer";
            // 
            // carsUrl
            // 
            this.carsUrl.Location = new System.Drawing.Point(114, 46);
            this.carsUrl.Name = "carsUrl";
            this.carsUrl.Size = new System.Drawing.Size(200, 20);
            this.carsUrl.TabIndex = 9;
            // 
            // carsUrlLabel
            // 
            this.carsUrlLabel.AutoSize = true;
            this.carsUrlLabel.Location = new System.Drawing.Point(6, 49);
            this.carsUrlLabel.Name = "carsUrlLabel";
            this.carsUrlLabel.Size = new System.Drawing.Size(29, 13);
            this.carsUrlLabel.TabIndex = 10;
            this.carsUrlLabel.Text = "URL";
            // 
            // carsParametersGroupBox
            // 
            this.carsParametersGroupBox.Controls.Add(this.carsTransferCaroffers);
            this.carsParametersGroupBox.Controls.Add(this.carsCompany);
            this.carsParametersGroupBox.Controls.Add(this.carsCompanyLabel);
            this.carsParametersGroupBox.Location = new System.Drawing.Point(12, 146);
            this.carsParametersGroupBox.Name = "carsParametersGroupBox";
            this.carsParametersGroupBox.Size = new System.Drawing.Size(402, 76);
            this.carsParametersGroupBox.TabIndex = 8;
            this.carsParametersGroupBox.TabStop = false;
            this.carsParametersGroupBox.Text = "Parameter";
            // 
            // carsCompany
            // 
            this.carsCompany.Location = new System.Drawing.Point(114, 19);
            this.carsCompany.Name = "carsCompany";
            this.carsCompany.Size = new System.Drawing.Size(200, 20);
            this.carsCompany.TabIndex = 5;
            // 
            // carsCompanyLabel
            // 
            this.carsCompanyLabel.AutoSize = true;
            this.carsCompanyLabel.Location = new System.Drawing.Point(6, 22);
            this.carsCompanyLabel.Name = "carsCompanyLabel";
            this.carsCompanyLabel.Size = new System.Drawing.Size(75, 13);
            this.carsCompanyLabel.TabIndex = 6;
            this.carsCompanyLabel.Text = "Firmennummer";
            // 
            // carsDeltaExport
            // 
            this.carsDeltaExport.DropDownStyle = System.Windows.Forms.ComboBoxStyle.DropDownList;
            this.carsDeltaExport.FormattingEnabled = true;
            this.carsDeltaExport.Location = new System.Drawing.Point(114, 19);
            this.carsDeltaExport.Name = "carsDeltaExport";
            this.carsDeltaExport.Size = new System.Drawing.Size(200, 21);
            this.carsDeltaExport.TabIndex = 9;
            // 
            // carsDeltaExportLabel
            // 
            this.carsDeltaExportLabel.AutoSize = true;
            this.carsDeltaExportLabel.Location = new System.Drawing.Point(6, 22);
            this.carsDeltaExportLabel.Name = "carsDeltaExportLabel";
            this.carsDeltaExportLabel.Size = new System.Drawing.Size(44, 13);
            this.carsDeltaExportLabel.TabIndex = 8;
            this.carsDeltaExportLabel.Text = "Intervall";
            // 
            // carsTest
            // 
            this.carsTest.Location = new System.Drawing.Point(289, 315);
            this.carsTest.Name = "carsTest";
            this.carsTest.Size = new System.Drawing.Size(125, 25);
            this.carsTest.TabIndex = 29;
            this.carsTest.Text = "Testlauf starten";
            this.carsTest.UseVisualStyleBackColor = true;
            // 
            // carsDeltaExportGroupBox
            // 
            this.carsDeltaExportGroupBox.Controls.Add(this.carsDeltaExportToTimeLabel);
            this.carsDeltaExportGroupBox.Controls.Add(this.carsDeltaExportFromTimeLabel);
            this.carsDeltaExportGroupBox.Controls.Add(this.carsDeltaExportToTime);
            this.carsDeltaExportGroupBox.Controls.Add(this.carsDeltaExport);
            this.carsDeltaExportGroupBox.Controls.Add(this.carsDeltaExportLabel);
            this.carsDeltaExportGroupBox.Controls.Add(this.carsDeltaExportFromTime);
            this.carsDeltaExportGroupBox.Location = new System.Drawing.Point(12, 228);
            this.carsDeltaExportGroupBox.Name = "carsDeltaExportGroupBox";
            this.carsDeltaExportGroupBox.Size = new System.Drawing.Size(402, 81);
            this.carsDeltaExportGroupBox.TabIndex = 30;
            this.carsDeltaExportGroupBox.TabStop = false;
            this.carsDeltaExportGroupBox.Text = "Delta-Exporte";
            // 
            // carsDeltaExportToTimeLabel
            // 
            this.carsDeltaExportToTimeLabel.AutoSize = true;
            this.carsDeltaExportToTimeLabel.Location = new System.Drawing.Point(204, 49);
            this.carsDeltaExportToTimeLabel.Name = "carsDeltaExportToTimeLabel";
            this.carsDeltaExportToTimeLabel.Size = new System.Drawing.Size(20, 13);
            this.carsDeltaExportToTimeLabel.TabIndex = 13;
            this.carsDeltaExportToTimeLabel.Text = "bis";
            // 
            // carsDeltaExportFromTimeLabel
            // 
            this.carsDeltaExportFromTimeLabel.AutoSize = true;
            this.carsDeltaExportFromTimeLabel.Location = new System.Drawing.Point(6, 49);
            this.carsDeltaExportFromTimeLabel.Name = "carsDeltaExportFromTimeLabel";
            this.carsDeltaExportFromTimeLabel.Size = new System.Drawing.Size(76, 13);
            this.carsDeltaExportFromTimeLabel.TabIndex = 12;
            this.carsDeltaExportFromTimeLabel.Text = "In der Zeit von";
            // 
            // carsDeltaExportToTime
            // 
            this.carsDeltaExportToTime.CustomFormat = "HH:mm";
            this.carsDeltaExportToTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.carsDeltaExportToTime.Location = new System.Drawing.Point(234, 46);
            this.carsDeltaExportToTime.Name = "carsDeltaExportToTime";
            this.carsDeltaExportToTime.ShowUpDown = true;
            this.carsDeltaExportToTime.Size = new System.Drawing.Size(80, 20);
            this.carsDeltaExportToTime.TabIndex = 11;
            // 
            // carsDeltaExportFromTime
            // 
            this.carsDeltaExportFromTime.CustomFormat = "HH:mm";
            this.carsDeltaExportFromTime.Format = System.Windows.Forms.DateTimePickerFormat.Custom;
            this.carsDeltaExportFromTime.Location = new System.Drawing.Point(114, 46);
            this.carsDeltaExportFromTime.Name = "carsDeltaExportFromTime";
            this.carsDeltaExportFromTime.ShowUpDown = true;
            this.carsDeltaExportFromTime.Size = new System.Drawing.Size(80, 20);
            this.carsDeltaExportFromTime.TabIndex = 10;
            // 
            // carsTransferCaroffers
            // 
            this.carsTransferCaroffers.AutoSize = true;
            this.carsTransferCaroffers.Location = new System.Drawing.Point(114, 45);
            this.carsTransferCaroffers.Name = "carsTransferCaroffers";
            this.carsTransferCaroffers.Size = new System.Drawing.Size(242, 17);
            this.carsTransferCaroffers.TabIndex = 7;
            this.carsTransferCaroffers.Text = "Bestandsfahrzeuge übermitteln (nur für CARE)";
            this.carsTransferCaroffers.UseVisualStyleBackColor = true;
            // 
            // cars
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);           
            this.Controls.Add(this.carsDeltaExportGroupBox);
            this.Controls.Add(this.carsTest);
            this.Controls.Add(this.carsParametersGroupBox);
            this.Controls.Add(this.credentialsGroupBox);
            this.Name = "cars";
            this.Text = "cars";
            this.credentialsGroupBox.ResumeLayout(false);
            this.credentialsGroupBox.PerformLayout();
            this.carsParametersGroupBox.ResumeLayout(false);
            this.carsParametersGroupBox.PerformLayout();
            this.carsDeltaExportGroupBox.ResumeLayout(false);
            this.carsDeltaExportGroupBox.PerformLayout();
            this.ResumeLayout(false);
        }

        #endregion
    }
}
