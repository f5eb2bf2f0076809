/*
 * Lays out a settings form of three stacked group boxes: a client number and company, a contact's
 * name, email and phone, and the software's installation location with an italic example hint. The
 * constructor only builds the controls; nothing in this class reads or stores the entered text.
 */
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    public class overview : Form
    {
        private Label clientIdLabel;
        private TextBox clientId;
        private GroupBox overviewGroupBox;
        private Label companyLabel;
        private TextBox company;
        private GroupBox contactGroupBox;
        private Label contactEmailLabel;
        private TextBox contactEmail;
        private Label contactNameLabel;
        private TextBox contactName;
        private Label contactPhoneLabel;
        private TextBox contactPhone;
        private GroupBox groupBox1;
        private Label infoLocationLabel;
        private TextBox infoLocation;
        private Label infoLocationLabel2;
        private System.ComponentModel.IContainer components = null;

        public overview()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Frees the components container only on explicit disposal; the child controls are
        /// released through the base Form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }


        private void InitializeComponent()
        {
            this.clientIdLabel = new System.Windows.Forms.Label();
            this.clientId = new System.Windows.Forms.TextBox();
            this.overviewGroupBox = new System.Windows.Forms.GroupBox();
            this.companyLabel = new System.Windows.Forms.Label();
            this.company = new System.Windows.Forms.TextBox();
            this.contactGroupBox = new System.Windows.Forms.GroupBox();
            this.contactPhoneLabel = new System.Windows.Forms.Label();
            this.contactPhone = new System.Windows.Forms.TextBox();
            this.contactEmailLabel = new System.Windows.Forms.Label();
            this.contactEmail = new System.Windows.Forms.TextBox();
            this.contactNameLabel = new System.Windows.Forms.Label();
            this.contactName = new System.Windows.Forms.TextBox();
            this.groupBox1 = new System.Windows.Forms.GroupBox();
            this.infoLocationLabel2 = new System.Windows.Forms.Label();
            this.infoLocationLabel = new System.Windows.Forms.Label();
            this.infoLocation = new System.Windows.Forms.TextBox();
            this.overviewGroupBox.SuspendLayout();
            this.contactGroupBox.SuspendLayout();
            this.groupBox1.SuspendLayout();
            this.SuspendLayout();
            // 
            // clientIdLabel
            // 
            this.clientIdLabel.AutoSize = true;
            this.clientIdLabel.Location = new System.Drawing.Point(6, 22);
            this.clientIdLabel.Name = "clientIdLabel";
            this.clientIdLabel.Size = new System.Drawing.Size(141, 13);
            this.clientIdLabel.TabIndex = 1;
            this.clientIdLabel.Text = "Mercedes-Vertragspartnernr.";
            // 
            // clientId
            // 
            this.clientId.Location = new System.Drawing.Point(166, 19);
            this.clientId.Name = "clientId";
            this.clientId.Size = new System.Drawing.Size(200, 20);
            this.clientId.TabIndex = 2;
            // 
            // overviewGroupBox
            // 
            this.overviewGroupBox.Controls.Add(this.companyLabel);
            this.overviewGroupBox.Controls.Add(this.company);
            this.overviewGroupBox.Controls.Add(this.clientIdLabel);
            this.overviewGroupBox.Controls.Add(this.clientId);
            this.overviewGroupBox.Location = new System.Drawing.Point(12, 10);
            this.overviewGroupBox.Name = "overviewGroupBox";
            this.overviewGroupBox.Size = new System.Drawing.Size(402, 79);
            this.overviewGroupBox.TabIndex = 7;
            this.overviewGroupBox.TabStop = false;
            this.overviewGroupBox.Text = "Allgemein";
            // 
            // companyLabel
            // 
            this.companyLabel.AutoSize = true;
            this.companyLabel.Location = new System.Drawing.Point(6, 48);
            this.companyLabel.Name = "companyLabel";
            this.companyLabel.Size = new System.Drawing.Size(32, 13);
            this.companyLabel.TabIndex = 4;
            this.companyLabel.Text = "Firma";
            // 
            // company
            // 
            this.company.Location = new System.Drawing.Point(166, 45);
            this.company.Name = "company";
            this.company.Size = new System.Drawing.Size(200, 20);
            this.company.TabIndex = 3;
            // 
            // contactGroupBox
            // 
            this.contactGroupBox.Controls.Add(this.contactPhoneLabel);
            this.contactGroupBox.Controls.Add(this.contactPhone);
            this.contactGroupBox.Controls.Add(this.contactEmailLabel);
            this.contactGroupBox.Controls.Add(this.contactEmail);
            this.contactGroupBox.Controls.Add(this.contactNameLabel);
            this.contactGroupBox.Controls.Add(this.contactName);
            this.contactGroupBox.Location = new System.Drawing.Point(12, 95);
            this.contactGroupBox.Name = "contactGroupBox";
            this.contactGroupBox.Size = new System.Drawing.Size(402, 100);
            this.contactGroupBox.TabIndex = 8;
            this.contactGroupBox.TabStop = false;
            this.contactGroupBox.Text = "Ansprechpartner";
            // 
            // contactPhoneLabel
            // 
            this.contactPhoneLabel.AutoSize = true;
            this.contactPhoneLabel.Location = new System.Drawing.Point(6, 74);
            this.contactPhoneLabel.Name = "contactPhoneLabel";
            this.contactPhoneLabel.Size = new System.Drawing.Size(80, 13);
            this.contactPhoneLabel.TabIndex = 6;
            this.contactPhoneLabel.Text = "Telefonnummer";
            // 
            // contactPhone
            // 
            this.contactPhone.Location = new System.Drawing.Point(166, 71);
            this.contactPhone.Name = "contactPhone";
            this.contactPhone.Size = new System.Drawing.Size(200, 20);
            this.contactPhone.TabIndex = 5;
            // 
            // contactEmailLabel
            // 
            this.contactEmailLabel.AutoSize = true;
            this.contactEmailLabel.Location = new System.Drawing.Point(6, 48);
            this.contactEmailLabel.Name = "contactEmailLabel";
            this.contactEmailLabel.Size = new System.Drawing.Size(77, 13);
            this.contactEmailLabel.TabIndex = 4;
            this.contactEmailLabel.Text = "E-Mail-Adresse";
            // 
            // contactEmail
            // 
            this.contactEmail.Location = new System.Drawing.Point(166, 45);
            this.contactEmail.Name = "contactEmail";
            this.contactEmail.Size = new System.Drawing.Size(200, 20);
            this.contactEmail.TabIndex = 3;
            // 
            // contactNameLabel
            // 
            this.contactNameLabel.AutoSize = true;
            this.contactNameLabel.Location = new System.Drawing.Point(6, 22);
            this.contactNameLabel.Name = "contactNameLabel";
            this.contactNameLabel.Size = new System.Drawing.Size(35, 13);
            this.contactNameLabel.TabIndex = 1;
            this.contactNameLabel.Text = "Name";
            // 
            // contactName
            // 
            this.contactName.Location = new System.Drawing.Point(166, 19);
            this.contactName.Name = "contactName";
            this.contactName.Size = new System.Drawing.Size(200, 20);
            this.contactName.TabIndex = 2;
            // 
            // groupBox1
            // 
            this.groupBox1.Controls.Add(this.infoLocationLabel2);
            this.groupBox1.Controls.Add(this.infoLocationLabel);
            this.groupBox1.Controls.Add(this.infoLocation);
            this.groupBox1.Location = new System.Drawing.Point(12, 201);
            this.groupBox1.Name = "groupBox1";
            this.groupBox1.Size = new System.Drawing.Size(402, 65);
            this.groupBox1.TabIndex = 9;
            this.groupBox1.TabStop = false;
            this.groupBox1.Text = "Informationen";
            // 
            // infoLocationLabel2
            // 
            this.infoLocationLabel2.AutoSize = true;
            this.infoLocationLabel2.Font = new System.Drawing.Font("Microsoft Sans Serif", 8.25F, System.Drawing.FontStyle.Italic, System.Drawing.GraphicsUnit.Point, 0);
            this.infoLocationLabel2.Location = new System.Drawing.Point(79, 42);
            this.infoLocationLabel2.Name = "infoLocationLabel2";
            this.infoLocationLabel2.Size = new System.Drawing.Size(287, 13);
            this.infoLocationLabel2.TabIndex = 3;
            this.infoLocationLabel2.Text = "(z.B. \"Office-Server\", \"Server 8\", \"Rechner Hr. Muster\")";
            // 
            // infoLocationLabel
            // 
            this.infoLocationLabel.AutoSize = true;
            this.infoLocationLabel.Location = new System.Drawing.Point(6, 22);
            this.infoLocationLabel.Name = "infoLocationLabel";
            this.infoLocationLabel.Size = new System.Drawing.Size(150, 13);
            this.infoLocationLabel.TabIndex = 1;
            this.infoLocationLabel.Text = "Installationsort dieser Software";
            // 
            // infoLocation
            // 
            this.infoLocation.Location = new System.Drawing.Point(166, 19);
            this.infoLocation.Name = "infoLocation";
            this.infoLocation.Size = new System.Drawing.Size(200, 20);
            this.infoLocation.TabIndex = 2;
            // 
            // overview
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 340);
            this.Controls.Add(this.groupBox1);
            this.Controls.Add(this.contactGroupBox);
            this.Controls.Add(this.overviewGroupBox);
            this.Name = "overview";
            this.Text = "overview";
            this.overviewGroupBox.ResumeLayout(false);
            this.overviewGroupBox.PerformLayout();
            this.contactGroupBox.ResumeLayout(false);
            this.contactGroupBox.PerformLayout();
            this.groupBox1.ResumeLayout(false);
            this.groupBox1.PerformLayout();
            this.ResumeLayout(false);

        }
    }
}
