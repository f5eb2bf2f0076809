/*
 * The main window lists every configured client with its DMS label and enabled services, taken
 * from Program.settings. The Einstellungen button opens the settings dialog modally and passes it
 * this form. The Testlauf button, or a double click on a row, opens a test run window for the
 * selected client, identified by its list index.
 */
using System;
using System.Drawing;
using System.Linq;
using System.Windows.Forms;

namespace DalneMex.Control
{
    /// <summary>
    /// Main window: the clients of Program.settings with their DMS and enabled services; opens
    /// the settings dialog and the test run window for the selected client.
    /// </summary>
    public class ControlForm : Form
    {
        private ListView clientsList;
        private ColumnHeader nameColumn;
        private ColumnHeader dmsColumn;
        private ColumnHeader servicesColumn;
        private Button settingsButton;
        private Button detailsButton;

        public ControlForm()
        {
            InitializeComponent();
            loadClients();
        }

        public void loadClients()
        {
            clientsList.Items.Clear();
            foreach (Connect.SettingsClient client in Program.settings.clients)
            {
                // Disabled services are null and are filtered out of the join, so a client with
                // parts and SEEDS enabled shows "LANTATEC parts, SEEDS".
                string[] services = {
                    client.partsStatus ? "LANTATEC parts" : null,
                    client.seedsStatus ? "SEEDS" : null,
                    client.carsStatus ? "LANTATEC cars" : null,
                    client.lantatecStatus ? "LANTATEC Reifenbarometer" : null,
                };
                clientsList.Items.Add(new ListViewItem(new string[] { client.name, client.dmsTypeLabel, string.Join(", ", services.Where(s => s != null)) }));
            }
            // Selecting the first row means a test run can be opened right away without a click.
            if (clientsList.Items.Count > 0)
            {
                clientsList.Items[0].Selected = true;
            }
        }

        private void settingsButton_Click(object sender, EventArgs e)
        {
            SettingsForm settingsForm = new SettingsForm();
            // Gives the dialog a reference to this window, whose public loadClients rebuilds the
            // list.
            settingsForm.controlForm = this;
            settingsForm.ShowDialog(this);
        }

        private void detailsButton_Click(object sender, EventArgs e)
        {
            if (clientsList.SelectedIndices.Count == 0)
            {
                MessageBox.Show("Bitte einen Mandanten auswählen.", "Testlauf");
                return;
            }
            // Rows are added in the same order as Program.settings.clients, so the row index is
            // also the client's index. The window opens without blocking, so several can be open
            // at the same time.
            new DetailsForm(clientsList.SelectedIndices[0]).Show(this);
        }

        /// <summary>
        /// MultiSelect is off, so SelectedIndices holds at most one row.
        /// </summary>
        private void InitializeComponent()
        {
            this.clientsList = new ListView();
            this.nameColumn = new ColumnHeader();
            this.dmsColumn = new ColumnHeader();
            this.servicesColumn = new ColumnHeader();
            this.settingsButton = new Button();
            this.detailsButton = new Button();
            this.SuspendLayout();
            //
            // clientsList
            //
            this.clientsList.Columns.AddRange(new ColumnHeader[] { this.nameColumn, this.dmsColumn, this.servicesColumn });
            this.clientsList.FullRowSelect = true;
            this.clientsList.HideSelection = false;
            this.clientsList.Location = new Point(12, 12);
            this.clientsList.MultiSelect = false;
            this.clientsList.Name = "clientsList";
            this.clientsList.Size = new Size(560, 250);
            this.clientsList.TabIndex = 0;
            this.clientsList.View = View.Details;
            this.clientsList.DoubleClick += new EventHandler(this.detailsButton_Click);
            this.nameColumn.Text = "Mandant";
            this.nameColumn.Width = 170;
            this.dmsColumn.Text = "DMS";
            this.dmsColumn.Width = 100;
            this.servicesColumn.Text = "Dienste";
            this.servicesColumn.Width = 280;
            //
            // settingsButton
            //
            this.settingsButton.Location = new Point(12, 270);
            this.settingsButton.Name = "settingsButton";
            this.settingsButton.Size = new Size(120, 23);
            this.settingsButton.TabIndex = 1;
            this.settingsButton.Text = "Einstellungen";
            this.settingsButton.UseVisualStyleBackColor = true;
            this.settingsButton.Click += new EventHandler(this.settingsButton_Click);
            //
            // detailsButton
            //
            this.detailsButton.Location = new Point(138, 270);
            this.detailsButton.Name = "detailsButton";
            this.detailsButton.Size = new Size(120, 23);
            this.detailsButton.TabIndex = 2;
            this.detailsButton.Text = "Testlauf";
            this.detailsButton.UseVisualStyleBackColor = true;
            this.detailsButton.Click += new EventHandler(this.detailsButton_Click);
            //
            // ControlForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 305);
            this.Controls.Add(this.clientsList);
            this.Controls.Add(this.settingsButton);
            this.Controls.Add(this.detailsButton);
            this.FormBorderStyle = FormBorderStyle.FixedSingle;
            this.MaximizeBox = false;
            this.Name = "ControlForm";
            this.Text = "DalneMex";
            this.ResumeLayout(false);
        }
    }
}
