/*
 * Runs one chosen service for one client on a background thread and lists every report as it
 * arrives. testButton_Click reads the selected service and the client settings on the UI thread,
 * then hands them to a worker that calls runService. runService picks the DMS class by
 * client.dmsType, fetches data into a shared "run" folder, and uploads only when the fetch
 * succeeded. Messages and progress return through report, which marshals them onto the UI thread
 * with BeginInvoke. The button stays disabled until the worker finishes.
 */
using System;
using System.Drawing;
using System.IO;
using System.Threading;
using System.Windows.Forms;
using DalneMex.Connect;
using DalneMex.Connect.Dms;
using DalneMex.Connect.Service;

namespace DalneMex.Control
{
    /// <summary>
    /// Test run of one service for one client, as Run.exe does it (the DMS by dmsType, then the
    /// upload), on a background thread; every report is listed as it comes, errors marked.
    /// </summary>
    public class DetailsForm : Form
    {
        /// <summary>
        /// Index into Program.settings; the client is looked up again on every click, so each run
        /// uses the current settings.
        /// </summary>
        private int clientIndex;
        private ComboBox serviceSelect;
        private Button testButton;
        private ProgressBar progressBar;
        private ListBox messagesList;

        public DetailsForm(int clientIndex)
        {
            this.clientIndex = clientIndex;
            InitializeComponent();
            // These strings must match the case labels in runService exactly; an entry with no
            // matching case runs nothing and only reports the end.
            serviceSelect.Items.AddRange(new object[] { "LANTATEC parts", "SEEDS", "LANTATEC-cars", "LANTATEC Reifenbarometer" });
            serviceSelect.SelectedIndex = 0;
            Text = "Testlauf: " + Program.settings.getClient(clientIndex).name;
        }

        /// <summary>
        /// Expects one of the four names added in the constructor.
        /// </summary>
        public void selectService(string service)
        {
            serviceSelect.SelectedItem = service;
        }

        public void testButton_Click()
        {
            testButton.Enabled = false;
            messagesList.Items.Clear();
            progressBar.Value = 0;
            // Service and client are read here, before the thread starts, because the worker must
            // not touch controls.
            string service = (string)serviceSelect.SelectedItem;
            SettingsClient client = Program.settings.getClient(clientIndex);
            // Any exception ends the run as one error line; the closing report at 100 and
            // re-enabling the button run either way.
            new Thread(() => {
                try
                {
                    runService(service, client);
                }
                catch (Exception e)
                {
                    report(e.Message, -1);
                }
                report("Testlauf beendet.", 100);
                BeginInvoke(new MethodInvoker(() => testButton.Enabled = true));
            }) { IsBackground = true }.Start();
        }

        private void testButton_Click(object sender, EventArgs e)
        {
            testButton_Click();
        }

        /// <summary>
        /// Used as the progress callback for the DMS and upload classes. Percentage -1 adds an
        /// error line and leaves the bar unchanged; an empty message only moves the bar. Values are
        /// clamped, so 150 shows as 100 and -5 as 0.
        /// </summary>
        private void report(string message, int percentage)
        {
            BeginInvoke(new MethodInvoker(() => {
                if (percentage == -1)
                {
                    messagesList.Items.Add("FEHLER: " + message);
                }
                else
                {
                    if (message.Length > 0)
                    {
                        messagesList.Items.Add(message);
                    }
                    progressBar.Value = Math.Max(0, Math.Min(100, percentage));
                }
                // Scrolls so the newest line is visible.
                messagesList.TopIndex = messagesList.Items.Count - 1;
            }));
        }

        private void runService(string service, SettingsClient client)
        {
            // Goes one level up from CommonAppDataPath, the same parent folder where Program reads
            // settings.xml.
            string path = Directory.GetParent(Application.CommonAppDataPath).ToString() + "\\run";
            Directory.CreateDirectory(path);
            // Stays false when dmsType has no branch, so nothing is uploaded.
            bool success = false;
            switch (service)
            {
                case "LANTATEC parts":
                    if (client.dmsType == "AlphaPlus")
                        success = new AlphaPlus(client).fetchInventoryData(path, report);
                    else if (client.dmsType == "Care")
                        success = new Care(client).fetchInventoryData(path, report);
                    if (success)
                        new Parts(client).uploadFiles(path, report);
                    break;
                case "SEEDS":
                    // as Run.exe: only this URL uses the version 1 client
                    object seedsClient = client.seedsUrl == "https://www.dealer-portal.example/service" ? (object)new Seeds(client) : new Seeds2(client);
                    switch (client.dmsType)
                    {
                        case "AlphaPlus":
                            success = new AlphaPlus(client) { serviceObject = seedsClient }.fetchLantatecSeedsData(path, report);
                            break;
                        case "Care":
                            success = new Care(client) { serviceObject = seedsClient }.fetchLantatecSeedsData(path, report);
                            break;
                        case "Cidcar":
                            success = new Cidcar(client) { serviceObject = seedsClient }.fetchLantatecSeedsData(path, report);
                            break;
                        case "CustomerOne":
                            success = new CustomerOne(client) { serviceObject = seedsClient }.fetchLantatecSeedsData(path, report);
                            break;
                        case "OneDealer":
                            success = new OneDealer(client) { serviceObject = seedsClient }.fetchLantatecSeedsData(path, report);
                            break;
                    }
                    // The runtime type chosen above selects which uploadFiles is called; the
                    // version passed is this program's ProductVersion.
                    if (success && seedsClient is Seeds)
                        ((Seeds)seedsClient).uploadFiles(path, report, Application.ProductVersion);
                    else if (success)
                        ((Seeds2)seedsClient).uploadFiles(path, report, Application.ProductVersion);
                    break;
                case "LANTATEC-cars":
                    Cars cars = new Cars(client);
                    // The Cars object gets the startup folder as its path, separate from the run
                    // folder where the export files are read.
                    cars.path = Application.StartupPath;
                    int numCars = 0;
                    if (client.dmsType == "AlphaPlus")
                        numCars = new AlphaPlus(client) { serviceObject = cars }.fetchLantatecCarsData(path, report, false);
                    else if (client.dmsType == "Care")
                        numCars = new Care(client) { serviceObject = cars }.fetchLantatecCarsData(path, report, false, false);
                    else if (client.dmsType == "CustomerOne")
                        numCars = new CustomerOne(client) { serviceObject = cars }.fetchLantatecCarsData(path, report, false, false);
                    // numCars remains 0 for a dmsType other than the three handled, which skips
                    // every upload.
                    if (numCars > 0)
                    {
                        cars.uploadFile(path + "\\semagcars.xml", report, numCars);
                        if (client.carsSendCustomerData)
                            cars.uploadAllCustomersFile(path + "\\semagcars_all.xml", report);
                        // All offers are uploaded only when both flags are set.
                        if (client.carsTransferCaroffers && client.carsSendAllCarOffers)
                            cars.uploadAllCaroffersFile(path + "\\semagcars_allOffers.xml", report);
                    }
                    break;
                case "LANTATEC Reifenbarometer":
                    // Only AlphaPlus has a tyre price fetch; because of the &&, other types skip
                    // both the fetch and the upload.
                    if (client.dmsType == "AlphaPlus" && new AlphaPlus(client).fetchTyrepricesData(path, report))
                        new LantatecTyreprices(client).uploadFile(path, report);
                    break;
            }
        }

        private void InitializeComponent()
        {
            this.serviceSelect = new ComboBox();
            this.testButton = new Button();
            this.progressBar = new ProgressBar();
            this.messagesList = new ListBox();
            this.SuspendLayout();
            //
            // serviceSelect
            //
            this.serviceSelect.DropDownStyle = ComboBoxStyle.DropDownList;
            this.serviceSelect.Location = new Point(12, 12);
            this.serviceSelect.Name = "serviceSelect";
            this.serviceSelect.Size = new Size(220, 21);
            this.serviceSelect.TabIndex = 0;
            //
            // testButton
            //
            this.testButton.Location = new Point(238, 11);
            this.testButton.Name = "testButton";
            this.testButton.Size = new Size(120, 23);
            this.testButton.TabIndex = 1;
            this.testButton.Text = "Testlauf starten";
            this.testButton.UseVisualStyleBackColor = true;
            this.testButton.Click += new EventHandler(this.testButton_Click);
            //
            // progressBar
            //
            this.progressBar.Location = new Point(12, 40);
            this.progressBar.Name = "progressBar";
            this.progressBar.Size = new Size(560, 18);
            this.progressBar.TabIndex = 2;
            //
            // messagesList
            //
            this.messagesList.HorizontalScrollbar = true;
            this.messagesList.Location = new Point(12, 64);
            this.messagesList.Name = "messagesList";
            this.messagesList.Size = new Size(560, 290);
            this.messagesList.TabIndex = 3;
            //
            // DetailsForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(584, 366);
            this.Controls.Add(this.serviceSelect);
            this.Controls.Add(this.testButton);
            this.Controls.Add(this.progressBar);
            this.Controls.Add(this.messagesList);
            this.Name = "DetailsForm";
            this.ResumeLayout(false);
        }
    }
}
