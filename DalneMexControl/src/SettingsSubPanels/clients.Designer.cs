namespace DalneMex.Control.SettingsSubPanels
{
    partial class clients
    {
        private System.Windows.Forms.ListView clientsList;
        private System.Windows.Forms.ColumnHeader clientNameColumn;
        private System.Windows.Forms.ColumnHeader clientDmsColumn;
        private System.Windows.Forms.Button addClient;
        private System.Windows.Forms.Button removeClient;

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
            this.clientsList = new System.Windows.Forms.ListView();
            this.clientNameColumn = new System.Windows.Forms.ColumnHeader();
            this.clientDmsColumn = new System.Windows.Forms.ColumnHeader();
            this.addClient = new System.Windows.Forms.Button();
            this.removeClient = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // clientsList
            // 
            this.clientsList.Location = new System.Drawing.Point(12, 10);
            this.clientsList.Name = "clientsList";
            this.clientsList.Size = new System.Drawing.Size(402, 300);
            this.clientsList.TabIndex = 1;
            this.clientsList.Columns.AddRange(new System.Windows.Forms.ColumnHeader[] { this.clientNameColumn, this.clientDmsColumn });
            this.clientsList.FullRowSelect = true;
            this.clientsList.View = System.Windows.Forms.View.Details;
            // 
            // clientNameColumn
            // 
            this.clientNameColumn.Text = "Name";
            this.clientNameColumn.Width = 220;
            // 
            // clientDmsColumn
            // 
            this.clientDmsColumn.Text = "DMS";
            this.clientDmsColumn.Width = 160;
            // 
            // addClient
            // 
            this.addClient.Location = new System.Drawing.Point(12, 316);
            this.addClient.Name = "addClient";
            this.addClient.Size = new System.Drawing.Size(130, 23);
            this.addClient.TabIndex = 2;
            this.addClient.Text = "Mandant hinzufügen";
            this.addClient.UseVisualStyleBackColor = true;
            // 
            // removeClient
            // 
            this.removeClient.Location = new System.Drawing.Point(148, 316);
            this.removeClient.Name = "removeClient";
            this.removeClient.Size = new System.Drawing.Size(130, 23);
            this.removeClient.TabIndex = 3;
            this.removeClient.Text = "Mandant entfernen";
            this.removeClient.UseVisualStyleBackColor = true;
            // 
            // clients
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 13F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
            this.ClientSize = new System.Drawing.Size(432, 441);
            this.Controls.Add(this.clientsList);
            this.Controls.Add(this.addClient);
            this.Controls.Add(this.removeClient);
            this.Name = "clients";
            this.Text = "clients";
            this.ResumeLayout(false);

        }

        #endregion
    }
}
