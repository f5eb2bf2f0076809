namespace DalneMex.Control.SettingsSubPanels
{
    partial class partscare
    {
        private System.Windows.Forms.GroupBox credentialsGroupBox;
        private System.Windows.Forms.CheckBox partsStatus;
        private System.Windows.Forms.Label partsUrlLabel;
        private System.Windows.Forms.TextBox partsUrl;
        private System.Windows.Forms.Label partsUsernameLabel;
        private System.Windows.Forms.TextBox partsUsername;
        private System.Windows.Forms.Label partsPasswordLabel;
        private System.Windows.Forms.TextBox partsPassword;
        private System.Windows.Forms.Label partsUploadCodeLabel;
        private System.Windows.Forms.TextBox partsUploadCode;
        private System.Windows.Forms.Label partsFeedbackEmailLabel;
        private System.Windows.Forms.TextBox partsFeedbackEmail;
        private System.Windows.Forms.GroupBox partsParametersGroupBox;
        private System.Windows.Forms.Label partsStorageIdLabel;
        private System.Windows.Forms.TextBox partsStorageId;
        private System.Windows.Forms.CheckBox partsAllStorageIds;
        private System.Windows.Forms.Label partsCompanyLabel;
        private System.Windows.Forms.TextBox partsCompany;
        private System.Windows.Forms.CheckBox partsAllCompanies;
        private System.Windows.Forms.Label partsSubsidiaryLabel;
        private System.Windows.Forms.TextBox partsSubsidiary;
        private System.Windows.Forms.CheckBox partsAllSubsidiaries;
        private System.Windows.Forms.Label partsSelectionMaskLabel;
        private System.Windows.Forms.TextBox partsSelectionMask;
        private System.Windows.Forms.Label partsBrandsLabel;
        private System.Windows.Forms.TextBox partsBrands;
        private System.Windows.Forms.Button discoverBrands;
        private System.Windows.Forms.GroupBox partsDatesGroupBox;
        private System.Windows.Forms.RadioButton partsLastIssuedDate;
        private System.Windows.Forms.RadioButton partsLastReceivedDate;
        private System.Windows.Forms.Label partsAktFromDateLabel;
        private System.Windows.Forms.DateTimePicker partsAktFromDate;
        private System.Windows.Forms.Label partsAktToDateLabel;
        private System.Windows.Forms.DateTimePicker partsAktToDate;
        private System.Windows.Forms.Label partsUebFromDateLabel;
        private System.Windows.Forms.DateTimePicker partsUebFromDate;
        private System.Windows.Forms.Label partsUebToDateLabel;
        private System.Windows.Forms.DateTimePicker partsUebToDate;
        private System.Windows.Forms.Label partsSchrottFromDateLabel;
        private System.Windows.Forms.DateTimePicker partsSchrottFromDate;
        private System.Windows.Forms.Button partsTest;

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
            this.credentialsGroupBox = new System.Windows.Forms.GroupBox();
            this.partsStatus = new System.Windows.Forms.CheckBox();
            this.partsUrlLabel = new System.Windows.Forms.Label();
            this.partsUrl = new System.Windows.Forms.TextBox();
            this.partsUsernameLabel = new System.Windows.Forms.Label();
            this.partsUsername = new System.Windows.Forms.TextBox();
            this.partsPasswordLabel = new System.Windows.Forms.Label();
            this.partsPassword = new System.Windows.Forms.TextBox();
            this.partsUploadCodeLabel = new System.Windows.Forms.Label();
            this.partsUploadCode = new System.Windows.Forms.TextBox();
            this.partsFeedbackEmailLabel = new System.Windows.Forms.Label();
            this.partsFeedbackEmail = new System.Windows.Forms.TextBox();
            this.partsParametersGroupBox = new System.Windows.Forms.GroupBox();
            this.partsStorageIdLabel = new System.Windows.Forms.Label();
            this.partsStorageId = new System.Windows.Forms.TextBox();
            this.partsAllStorageIds = new System.Windows.Forms.CheckBox();
            this.partsCompanyLabel = new System.Windows.Forms.Label();
            this.partsCompany = new System.Windows.Forms.TextBox();
            this.partsAllCompanies = new System.Windows.Forms.CheckBox();
            this.partsSubsidiaryLabel = new System.Windows.Forms.Label();
            this.partsSubsidiary = new System.Windows.Forms.TextBox();
            this.partsAllSubsidiaries = new System.Windows.Forms.CheckBox();
            this.partsSelectionMaskLabel = new System.Windows.Forms.Label();
            this.partsSelectionMask = new System.Windows.Forms.TextBox();
            this.partsBrandsLabel = new System.Windows.Forms.Label();
            this.partsBrands = new System.Windows.Forms.TextBox();
            this.discoverBrands = new System.Windows.Forms.Button();
            this.partsDatesGroupBox = new System.Windows.Forms.GroupBox();
            this.partsLastIssuedDate = new System.Windows.Forms.RadioButton();
            this.partsLastReceivedDate = new System.Windows.Forms.RadioButton();
            this.partsAktFromDateLabel = new System.Windows.Forms.Label();
            this.partsAktFromDate = new System.Windows.Forms.DateTimePicker();
            this.partsAktToDateLabel = new System.Windows.Forms.Label();
            this.partsAktToDate = new System.Windows.Forms.DateTimePicker();
            this.partsUebFromDateLabel = new System.Windows.Forms.Label();
            this.partsUebFromDate = new System.Windows.Forms.DateTimePicker();
            this.partsUebToDateLabel = new System.Windows.Forms.Label();
            this.partsUebToDate = new System.Windows.Forms.DateTimePicker();
            this.partsSchrottFromDateLabel = new System.Windows.Forms.Label();
            this.partsSchrottFromDate = new System.Windows.Forms.DateTimePicker();
            this.partsTest = new System.Windows.Forms.Button();
            this.credentialsGroupBox.SuspendLayout();
            this.partsParametersGroupBox.SuspendLayout();
            this.partsDatesGroupBox.SuspendLayout();
            this.SuspendLayout();
            // 
            // credentialsGroupBox
            // 
            this.credentialsGroupBox.Location = new System.Drawing.Point(12, 10);
            this.credentialsGroupBox.Name = "credentialsGroupBox";
            this.credentialsGroupBox.Size = new System.Drawing.Size(402, 160);
            this.credentialsGroupBox.TabIndex = 1;
            this.credentialsGroupBox.Text = "Zugangsdaten";
            // 
            // partsStatus
            // 
            this.partsStatus.AutoSize = true;
            this.partsStatus.Location = new System.Drawing.Point(9, 19);
            this.partsStatus.Name = "partsStatus";
            this.partsStatus.Size = new System.Drawing.Size(270, 17);
            this.partsStatus.TabIndex = 1;
            this.partsStatus.Text = "LANTATEC parts aktivieren und Daten übertragen";
            this.partsStatus.UseVisualStyleBackColor = true;
            // 
            // partsUrlLabel
            // 
            this.partsUrlLabel.AutoSize = true;
            this.partsUrlLabel.Location = new System.Drawing.Point(6, 43);
            this.partsUrlLabel.Name = "partsUrlLabel";
            this.partsUrlLabel.Size = new System.Drawing.Size(100, 13);
            this.partsUrlLabel.TabIndex = 2;
            this.partsUrlLabel.Text = "URL";
            // 
            // partsUrl
            // 
            this.partsUrl.Location = new System.Drawing.Point(114, 40);
            this.partsUrl.Name = "partsUrl";
            this.partsUrl.Size = new System.Drawing.Size(280, 20);
            this.partsUrl.TabIndex = 3;
            // 
            // partsUsernameLabel
            // 
            this.partsUsernameLabel.AutoSize = true;
            this.partsUsernameLabel.Location = new System.Drawing.Point(6, 67);
            this.partsUsernameLabel.Name = "partsUsernameLabel";
            this.partsUsernameLabel.Size = new System.Drawing.Size(100, 13);
            this.partsUsernameLabel.TabIndex = 4;
            this.partsUsernameLabel.Text = "Benutzername";
            // 
            // partsUsername
            // 
            this.partsUsername.Location = new System.Drawing.Point(114, 64);
            this.partsUsername.Name = "partsUsername";
            this.partsUsername.Size = new System.Drawing.Size(200, 20);
            this.partsUsername.TabIndex = 5;
            // 
            // partsPasswordLabel
            // 
            this.partsPasswordLabel.AutoSize = true;
            this.partsPasswordLabel.Location = new System.Drawing.Point(6, 91);
            this.partsPasswordLabel.Name = "partsPasswordLabel";
            this.partsPasswordLabel.Size = new System.Drawing.Size(100, 13);
            this.partsPasswordLabel.TabIndex = 6;
            this.partsPasswordLabel.Text = "Passwort";
            // 
            // partsPassword
            // 
            this.partsPassword.Location = new System.Drawing.Point(114, 88);
            this.partsPassword.Name = "partsPassword";
            this.partsPassword.Size = new System.Drawing.Size(200, 20);
            this.partsPassword.TabIndex = 7;
            this.partsPassword.UseSystemPasswordChar = true;
            // 
            // partsUploadCodeLabel
            // 
            this.partsUploadCodeLabel.AutoSize = true;
            this.partsUploadCodeLabel.Location = new System.Drawing.Point(6, 115);
            this.partsUploadCodeLabel.Name = "partsUploadCodeLabel";
            this.partsUploadCodeLabel.Size = new System.Drawing.Size(100, 13);
            this.partsUploadCodeLabel.TabIndex = 8;
            this.partsUploadCodeLabel.Text = "Upload-Code";
            // 
            // partsUploadCode
            // 
            this.partsUploadCode.Location = new System.Drawing.Point(114, 112);
            this.partsUploadCode.Name = "partsUploadCode";
            this.partsUploadCode.Size = new System.Drawing.Size(200, 20);
            this.partsUploadCode.TabIndex = 9;
            // 
            // partsFeedbackEmailLabel
            // 
            this.partsFeedbackEmailLabel.AutoSize = true;
            this.partsFeedbackEmailLabel.Location = new System.Drawing.Point(6, 139);
            this.partsFeedbackEmailLabel.Name = "partsFeedbackEmailLabel";
            this.partsFeedbackEmailLabel.Size = new System.Drawing.Size(100, 13);
            this.partsFeedbackEmailLabel.TabIndex = 10;
            this.partsFeedbackEmailLabel.Text = "Rückmeldung an";
            // 
            // partsFeedbackEmail
            // 
            this.partsFeedbackEmail.Location = new System.Drawing.Point(114, 136);
            this.partsFeedbackEmail.Name = "partsFeedbackEmail";
            this.partsFeedbackEmail.Size = new System.Drawing.Size(200, 20);
            this.partsFeedbackEmail.TabIndex = 11;
            // 
            // partsParametersGroupBox
            // 
            this.partsParametersGroupBox.Location = new System.Drawing.Point(12, 176);
            this.partsParametersGroupBox.Name = "partsParametersGroupBox";
            this.partsParametersGroupBox.Size = new System.Drawing.Size(402, 145);
            this.partsParametersGroupBox.TabIndex = 2;
            this.partsParametersGroupBox.Text = "Parameter";
            // 
            // partsStorageIdLabel
            // 
            this.partsStorageIdLabel.AutoSize = true;
            this.partsStorageIdLabel.Location = new System.Drawing.Point(6, 22);
            this.partsStorageIdLabel.Name = "partsStorageIdLabel";
            this.partsStorageIdLabel.Size = new System.Drawing.Size(100, 13);
            this.partsStorageIdLabel.TabIndex = 1;
            this.partsStorageIdLabel.Text = "Lagernummer";
            // 
            // partsStorageId
            // 
            this.partsStorageId.Location = new System.Drawing.Point(114, 19);
            this.partsStorageId.Name = "partsStorageId";
            this.partsStorageId.Size = new System.Drawing.Size(120, 20);
            this.partsStorageId.TabIndex = 2;
            // 
            // partsAllStorageIds
            // 
            this.partsAllStorageIds.AutoSize = true;
            this.partsAllStorageIds.Location = new System.Drawing.Point(240, 21);
            this.partsAllStorageIds.Name = "partsAllStorageIds";
            this.partsAllStorageIds.Size = new System.Drawing.Size(50, 17);
            this.partsAllStorageIds.TabIndex = 3;
            this.partsAllStorageIds.Text = "alle";
            this.partsAllStorageIds.UseVisualStyleBackColor = true;
            // 
            // partsCompanyLabel
            // 
            this.partsCompanyLabel.AutoSize = true;
            this.partsCompanyLabel.Location = new System.Drawing.Point(6, 46);
            this.partsCompanyLabel.Name = "partsCompanyLabel";
            this.partsCompanyLabel.Size = new System.Drawing.Size(100, 13);
            this.partsCompanyLabel.TabIndex = 4;
            this.partsCompanyLabel.Text = "Firmennummer";
            // 
            // partsCompany
            // 
            this.partsCompany.Location = new System.Drawing.Point(114, 43);
            this.partsCompany.Name = "partsCompany";
            this.partsCompany.Size = new System.Drawing.Size(120, 20);
            this.partsCompany.TabIndex = 5;
            // 
            // partsAllCompanies
            // 
            this.partsAllCompanies.AutoSize = true;
            this.partsAllCompanies.Location = new System.Drawing.Point(240, 45);
            this.partsAllCompanies.Name = "partsAllCompanies";
            this.partsAllCompanies.Size = new System.Drawing.Size(50, 17);
            this.partsAllCompanies.TabIndex = 6;
            this.partsAllCompanies.Text = "alle";
            this.partsAllCompanies.UseVisualStyleBackColor = true;
            // 
            // partsSubsidiaryLabel
            // 
            this.partsSubsidiaryLabel.AutoSize = true;
            this.partsSubsidiaryLabel.Location = new System.Drawing.Point(6, 70);
            this.partsSubsidiaryLabel.Name = "partsSubsidiaryLabel";
            this.partsSubsidiaryLabel.Size = new System.Drawing.Size(100, 13);
            this.partsSubsidiaryLabel.TabIndex = 7;
            this.partsSubsidiaryLabel.Text = "Filialnummer";
            // 
            // partsSubsidiary
            // 
            this.partsSubsidiary.Location = new System.Drawing.Point(114, 67);
            this.partsSubsidiary.Name = "partsSubsidiary";
            this.partsSubsidiary.Size = new System.Drawing.Size(120, 20);
            this.partsSubsidiary.TabIndex = 8;
            // 
            // partsAllSubsidiaries
            // 
            this.partsAllSubsidiaries.AutoSize = true;
            this.partsAllSubsidiaries.Location = new System.Drawing.Point(240, 69);
            this.partsAllSubsidiaries.Name = "partsAllSubsidiaries";
            this.partsAllSubsidiaries.Size = new System.Drawing.Size(50, 17);
            this.partsAllSubsidiaries.TabIndex = 9;
            this.partsAllSubsidiaries.Text = "alle";
            this.partsAllSubsidiaries.UseVisualStyleBackColor = true;
            // 
            // partsSelectionMaskLabel
            // 
            this.partsSelectionMaskLabel.AutoSize = true;
            this.partsSelectionMaskLabel.Location = new System.Drawing.Point(6, 94);
            this.partsSelectionMaskLabel.Name = "partsSelectionMaskLabel";
            this.partsSelectionMaskLabel.Size = new System.Drawing.Size(100, 13);
            this.partsSelectionMaskLabel.TabIndex = 10;
            this.partsSelectionMaskLabel.Text = "Teilenummern";
            // 
            // partsSelectionMask
            // 
            this.partsSelectionMask.Location = new System.Drawing.Point(114, 91);
            this.partsSelectionMask.Name = "partsSelectionMask";
            this.partsSelectionMask.Size = new System.Drawing.Size(120, 20);
            this.partsSelectionMask.TabIndex = 11;
            // 
            // partsBrandsLabel
            // 
            this.partsBrandsLabel.AutoSize = true;
            this.partsBrandsLabel.Location = new System.Drawing.Point(6, 118);
            this.partsBrandsLabel.Name = "partsBrandsLabel";
            this.partsBrandsLabel.Size = new System.Drawing.Size(100, 13);
            this.partsBrandsLabel.TabIndex = 12;
            this.partsBrandsLabel.Text = "Fabrikate";
            // 
            // partsBrands
            // 
            this.partsBrands.Location = new System.Drawing.Point(114, 115);
            this.partsBrands.Name = "partsBrands";
            this.partsBrands.Size = new System.Drawing.Size(120, 20);
            this.partsBrands.TabIndex = 13;
            // 
            // discoverBrands
            // 
            this.discoverBrands.Location = new System.Drawing.Point(240, 113);
            this.discoverBrands.Name = "discoverBrands";
            this.discoverBrands.Size = new System.Drawing.Size(120, 23);
            this.discoverBrands.TabIndex = 14;
            this.discoverBrands.Text = "Fabrikate ermitteln";
            this.discoverBrands.UseVisualStyleBackColor = true;
            // 
            // partsDatesGroupBox
            // 
            this.partsDatesGroupBox.Location = new System.Drawing.Point(12, 327);
            this.partsDatesGroupBox.Name = "partsDatesGroupBox";
            this.partsDatesGroupBox.Size = new System.Drawing.Size(402, 130);
            this.partsDatesGroupBox.TabIndex = 3;
            this.partsDatesGroupBox.Text = "Zeiträume";
            // 
            // partsLastIssuedDate
            // 
            this.partsLastIssuedDate.AutoSize = true;
            this.partsLastIssuedDate.Location = new System.Drawing.Point(9, 19);
            this.partsLastIssuedDate.Name = "partsLastIssuedDate";
            this.partsLastIssuedDate.Size = new System.Drawing.Size(130, 17);
            this.partsLastIssuedDate.TabIndex = 1;
            this.partsLastIssuedDate.Text = "nach letztem Abgang";
            this.partsLastIssuedDate.UseVisualStyleBackColor = true;
            // 
            // partsLastReceivedDate
            // 
            this.partsLastReceivedDate.AutoSize = true;
            this.partsLastReceivedDate.Location = new System.Drawing.Point(180, 19);
            this.partsLastReceivedDate.Name = "partsLastReceivedDate";
            this.partsLastReceivedDate.Size = new System.Drawing.Size(130, 17);
            this.partsLastReceivedDate.TabIndex = 2;
            this.partsLastReceivedDate.Text = "nach letztem Zugang";
            this.partsLastReceivedDate.UseVisualStyleBackColor = true;
            // 
            // partsAktFromDateLabel
            // 
            this.partsAktFromDateLabel.AutoSize = true;
            this.partsAktFromDateLabel.Location = new System.Drawing.Point(6, 47);
            this.partsAktFromDateLabel.Name = "partsAktFromDateLabel";
            this.partsAktFromDateLabel.Size = new System.Drawing.Size(100, 13);
            this.partsAktFromDateLabel.TabIndex = 3;
            this.partsAktFromDateLabel.Text = "aktuell: bis";
            // 
            // partsAktFromDate
            // 
            this.partsAktFromDate.Location = new System.Drawing.Point(114, 44);
            this.partsAktFromDate.Name = "partsAktFromDate";
            this.partsAktFromDate.Size = new System.Drawing.Size(100, 20);
            this.partsAktFromDate.TabIndex = 4;
            this.partsAktFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.partsAktFromDate.Enabled = false;
            // 
            // partsAktToDateLabel
            // 
            this.partsAktToDateLabel.AutoSize = true;
            this.partsAktToDateLabel.Location = new System.Drawing.Point(222, 47);
            this.partsAktToDateLabel.Name = "partsAktToDateLabel";
            this.partsAktToDateLabel.Size = new System.Drawing.Size(25, 13);
            this.partsAktToDateLabel.TabIndex = 5;
            this.partsAktToDateLabel.Text = "von";
            // 
            // partsAktToDate
            // 
            this.partsAktToDate.Location = new System.Drawing.Point(250, 44);
            this.partsAktToDate.Name = "partsAktToDate";
            this.partsAktToDate.Size = new System.Drawing.Size(100, 20);
            this.partsAktToDate.TabIndex = 6;
            this.partsAktToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.partsAktToDate.Enabled = false;
            // 
            // partsUebFromDateLabel
            // 
            this.partsUebFromDateLabel.AutoSize = true;
            this.partsUebFromDateLabel.Location = new System.Drawing.Point(6, 73);
            this.partsUebFromDateLabel.Name = "partsUebFromDateLabel";
            this.partsUebFromDateLabel.Size = new System.Drawing.Size(100, 13);
            this.partsUebFromDateLabel.TabIndex = 7;
            this.partsUebFromDateLabel.Text = "Überhang: bis";
            // 
            // partsUebFromDate
            // 
            this.partsUebFromDate.Location = new System.Drawing.Point(114, 70);
            this.partsUebFromDate.Name = "partsUebFromDate";
            this.partsUebFromDate.Size = new System.Drawing.Size(100, 20);
            this.partsUebFromDate.TabIndex = 8;
            this.partsUebFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // partsUebToDateLabel
            // 
            this.partsUebToDateLabel.AutoSize = true;
            this.partsUebToDateLabel.Location = new System.Drawing.Point(222, 73);
            this.partsUebToDateLabel.Name = "partsUebToDateLabel";
            this.partsUebToDateLabel.Size = new System.Drawing.Size(25, 13);
            this.partsUebToDateLabel.TabIndex = 9;
            this.partsUebToDateLabel.Text = "von";
            // 
            // partsUebToDate
            // 
            this.partsUebToDate.Location = new System.Drawing.Point(250, 70);
            this.partsUebToDate.Name = "partsUebToDate";
            this.partsUebToDate.Size = new System.Drawing.Size(100, 20);
            this.partsUebToDate.TabIndex = 10;
            this.partsUebToDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            // 
            // partsSchrottFromDateLabel
            // 
            this.partsSchrottFromDateLabel.AutoSize = true;
            this.partsSchrottFromDateLabel.Location = new System.Drawing.Point(6, 99);
            this.partsSchrottFromDateLabel.Name = "partsSchrottFromDateLabel";
            this.partsSchrottFromDateLabel.Size = new System.Drawing.Size(100, 13);
            this.partsSchrottFromDateLabel.TabIndex = 11;
            this.partsSchrottFromDateLabel.Text = "Schrott: vor";
            // 
            // partsSchrottFromDate
            // 
            this.partsSchrottFromDate.Location = new System.Drawing.Point(114, 96);
            this.partsSchrottFromDate.Name = "partsSchrottFromDate";
            this.partsSchrottFromDate.Size = new System.Drawing.Size(100, 20);
            this.partsSchrottFromDate.TabIndex = 12;
            this.partsSchrottFromDate.Format = System.Windows.Forms.DateTimePickerFormat.Short;
            this.partsSchrottFromDate.Enabled = false;
            // 
            // partsTest
            // 
            this.partsTest.Location = new System.Drawing.Point(12, 463);
            this.partsTest.Name = "partsTest";
            this.partsTest.Size = new System.Drawing.Size(130, 23);
            this.partsTest.TabIndex = 4;
            this.partsTest.Text = "Testlauf starten";
            this.partsTest.UseVisualStyleBackColor = true;
            // 
            // credentialsGroupBox children
            // 
            this.credentialsGroupBox.Controls.Add(this.partsStatus);
            this.credentialsGroupBox.Controls.Add(this.partsUrlLabel);
            this.credentialsGroupBox.Controls.Add(this.partsUrl);
            this.credentialsGroupBox.Controls.Add(this.partsUsernameLabel);
            this.credentialsGroupBox.Controls.Add(this.partsUsername);
            this.credentialsGroupBox.Controls.Add(this.partsPasswordLabel);
            this.credentialsGroupBox.Controls.Add(this.partsPassword);
            this.credentialsGroupBox.Controls.Add(this.partsUploadCodeLabel);
            this.credentialsGroupBox.Controls.Add(this.partsUploadCode);
            this.credentialsGroupBox.Controls.Add(this.partsFeedbackEmailLabel);
            this.credentialsGroupBox.Controls.Add(this.partsFeedbackEmail);
            // 
            // partsParametersGroupBox children
            // 
            this.partsParametersGroupBox.Controls.Add(this.partsStorageIdLabel);
            this.partsParametersGroupBox.Controls.Add(this.partsStorageId);
            this.partsParametersGroupBox.Controls.Add(this.partsAllStorageIds);
            this.partsParametersGroupBox.Controls.Add(this.partsCompanyLabel);
            this.partsParametersGroupBox.Controls.Add(this.partsCompany);
            this.partsParametersGroupBox.Controls.Add(this.partsAllCompanies);
            this.partsParametersGroupBox.Controls.Add(this.partsSubsidiaryLabel);
            this.partsParametersGroupBox.Controls.Add(this.partsSubsidiary);
            this.partsParametersGroupBox.Controls.Add(this.partsAllSubsidiaries);
            this.partsParametersGroupBox.Controls.Add(this.partsSelectionMaskLabel);
            this.partsParametersGroupBox.Controls.Add(this.partsSelectionMask);
            this.partsParametersGroupBox.Controls.Add(this.partsBrandsLabel);
            this.partsParametersGroupBox.Controls.Add(this.partsBrands);
            this.partsParametersGroupBox.Controls.Add(this.discoverBrands);
            // 
            // partsDatesGroupBox children
            // 
            this.partsDatesGroupBox.Controls.Add(this.partsLastIssuedDate);
            this.partsDatesGroupBox.Controls.Add(this.partsLastReceivedDate);
            this.partsDatesGroupBox.Controls.Add(this.partsAktFromDateLabel);
            this.partsDatesGroupBox.Controls.Add(this.partsAktFromDate);
            this.partsDatesGroupBox.Controls.Add(this.partsAktToDateLabel);
            this.partsDatesGroupBox.Controls.Add(this.partsAktToDate);
            this.partsDatesGroupBox.Controls.Add(this.partsUebFromDateLabel);
            this.partsDatesGroupBox.Controls.Add(this.partsUebFromDate);
            this.partsDatesGroupBox.Controls.Add(this.partsUebToDateLabel);
            this.partsDatesGroupBox.Controls.Add(this.partsUebToDate);
            this.partsDatesGroupBox.Controls.Add(this.partsSchrottFromDateLabel);
            this.partsDatesGroupBox.Controls.Add(this.partsSchrottFromDate);
            // 
            // partscare
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 497);
            this.Controls.Add(this.credentialsGroupBox);
            this.Controls.Add(this.partsParametersGroupBox);
            this.Controls.Add(this.partsDatesGroupBox);
            this.Controls.Add(this.partsTest);
            this.Name = "partscare";
            this.Text = "partscare";
            this.credentialsGroupBox.ResumeLayout(false);
            this.credentialsGroupBox.PerformLayout();
            this.partsParametersGroupBox.ResumeLayout(false);
            this.partsParametersGroupBox.PerformLayout();
            this.partsDatesGroupBox.ResumeLayout(false);
            this.partsDatesGroupBox.PerformLayout();
            this.ResumeLayout(false);

        }

        #endregion
    }
}
