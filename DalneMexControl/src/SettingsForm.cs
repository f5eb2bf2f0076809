/*
 * Edits the shared Connect.Settings object through a tree of pages. The left tree holds general
 * pages and one node per client, each with five service sub-nodes, and selecting a node builds
 * that page's controls in the right panel. Each page's controls are taken from a new sub-panel
 * form and filled from settings by control Name. They are then wired to handlers that write back
 * through settings.setAttribute under the same Name, using the selected node's position as the
 * client index. Most edits are stored in memory when a control loses focus, and only Save or a
 * test button writes them to storage.
 */
using System;
using System.Linq;
using System.Collections.Generic;
using System.Drawing;
using System.Windows.Forms;
using System.Collections;
using DalneMex.Connect.Dmsxml;
using DalneMex.Connect.Service;

namespace DalneMex.Control
{
    public class SettingsForm : Form
    {
        /// <summary>
        /// Static, so all SettingsForm instances and their handlers share one settings object. Load
        /// replaces it with a new copy from storage, and Save and the test buttons assign it to
        /// Program.settings.
        /// </summary>
        public static Connect.Settings settings;
        /// <summary>
        /// Set by the opener. saveButton_Click calls loadClients on it after saving, so it must be
        /// assigned before Save is pressed.
        /// </summary>
        public ControlForm controlForm;

        private SplitContainer settingsContainer;
        private Button cancelButton;
        private Button saveButton;
        private TreeView settingsTree;
        private PictureBox pictureBox1;
        private System.ComponentModel.IContainer components = null;

        public SettingsForm()
        {
            InitializeComponent();
        }

        /// <summary>
        /// Finds the "clients" node by name anywhere in the tree. First throws if that node is
        /// missing, but InitializeComponent creates it.
        /// </summary>
        private TreeNode addClientToTree(int clientKey, string clientName)
        {
            TreeNode clients = settingsTree.Nodes.Find("clients", true).First();
            return addClientToTree(clients, clientKey, clientName);
        }

        /// <summary>
        /// The client node's position under "clients" and its key must equal the client's index in
        /// settings.clients. Page handlers read SelectedNode.Parent.Index, or SelectedNode.Index on
        /// the client node, as the client index, and other code finds nodes by the name "client"
        /// plus that index. The five sub-nodes must stay direct children of the client node for the
        /// same reason.
        /// </summary>
        private TreeNode addClientToTree(TreeNode parentNode, int clientKey, string clientName)
        {
            // Tags decide which page settingsTree_AfterSelect builds. Names carry the client key
            // so nodes can be found again with Nodes.Find.
            TreeNode dmsNode = new TreeNode("Dealer Management System");
            dmsNode.Tag = "dms";
            TreeNode partsNode = new TreeNode("LANTATEC parts");
            partsNode.Tag = "parts";
            TreeNode seedsNode = new TreeNode("SEEDS");
            seedsNode.Tag = "seeds";
            TreeNode carsNode = new TreeNode("LANTATEC cars");
            carsNode.Tag = "cars";
            TreeNode lantatecNode = new TreeNode("LANTATEC Reifenbarometer");
            lantatecNode.Tag = "lantatec";
            // Nodes.Add(key, text) sets the node Name to the key. For example, key 2 gives
            // "client2", the name that removeClient and listView_DoubleClicked search for.
            TreeNode client = parentNode.Nodes.Add("client" + clientKey.ToString(), clientName);
            client.Tag = "client";
            dmsNode.Name = "dms" + clientKey.ToString();
            partsNode.Name = "parts" + clientKey.ToString();
            seedsNode.Name = "seeds" + clientKey.ToString();
            carsNode.Name = "cars" + clientKey.ToString();
            lantatecNode.Name = "lantatec" + clientKey.ToString();
            client.Nodes.AddRange(new TreeNode[] { dmsNode, partsNode, seedsNode, carsNode, lantatecNode });
            return client;
        }

        /// <summary>
        /// Rebuilds every client node from settings.clients, numbering them by array position.
        /// After a removal the keys close up again: clients 0, 1 and 2 minus client 1 become
        /// client0 and client1.
        /// </summary>
        private void loadClientsOnTree()
        {
            TreeNode clients = settingsTree.Nodes.Find("clients", true).First();
            //remove clients if there are any (could be a reload)
            clients.Nodes.Clear();
            Connect.SettingsClient[] settingsClients = settings.clients;
            // The loop index doubles as the node key, which keeps node names, node positions and
            // array indices equal.
            for (int i = 0; i < settingsClients.Length; ++i)
            {
                addClientToTree(clients, i, settingsClients[i].name);
            }
            //expand all client nodes only if there are two or less clients
            if (clients.Nodes.Count > 2)
            {
                // Expand shows only the client nodes themselves. With three clients that is three
                // lines instead of eighteen.
                clients.Expand();
            }
            else
            {
                clients.ExpandAll();
            }
        }

        /// <summary>
        /// Runs when the form is first shown, before the user can select a node.
        /// </summary>
        private void SettingsForm_Load(object sender, EventArgs e)
        {
            // At this point only the static general and clients nodes exist, so this opens the
            // general branch. Client nodes are expanded later by loadClientsOnTree.
            settingsTree.ExpandAll();
            // Replaces any earlier in-memory edits with the stored settings, so edits left unsaved
            // by an earlier Cancel are dropped here.
            settings = Connect.Settings.load();
            //set default settings for first client
            if (settings.clients.Length == 0)
            {
                // With no stored clients, a default client is created at index 0 so the tree
                // starts with at least one client node. This relies on getClient supplying a
                // client for an index equal to the current count, as the addClient button does
                // too.
                settings.getClient(0).name = "Mandant 1";
            }
            loadClientsOnTree();
        }

        /// <summary>
        /// Hooks one control to the handler for its type. The switch compares the exact runtime
        /// type name, so a control of a class derived from one of these gets no handler.
        /// </summary>
        private void addEventHandler(System.Windows.Forms.Control item)
        {
            switch (item.GetType().ToString())
            {
                // Text is committed on Leave rather than on every keystroke, so a value reaches
                // settings only once focus moves away from the box.
                case "System.Windows.Forms.TextBox":
                    ((TextBox)item).Leave += new EventHandler(textBox_Changed);
                    break;
                case "System.Windows.Forms.CheckBox":
                    ((CheckBox)item).Leave += new EventHandler(checkBox_Changed);
                    // These four "all" boxes also toggle their paired text box. The pairing itself
                    // is kept in checkBox_Clicked.
                    if (((CheckBox)item).Name == "partsAllStorageIds" || ((CheckBox)item).Name == "partsAllCompanies" || ((CheckBox)item).Name == "partsAllSubsidiaries" || ((CheckBox)item).Name == "lantatecAllStorageIds")
                    {
                        ((CheckBox)item).Click += new EventHandler(checkBox_Clicked);
                    }
                    break;
                case "System.Windows.Forms.RadioButton":
                    ((RadioButton)item).Leave += new EventHandler(radioButton_Changed);
                    break;
                case "System.Windows.Forms.ComboBox":
                    ((ComboBox)item).Leave += new EventHandler(comboBox_Changed);
                    break;
                case "System.Windows.Forms.Button":
                    ((Button)item).Click += new EventHandler(button_Clicked);
                    break;
                case "System.Windows.Forms.LinkLabel":
                    ((LinkLabel)item).LinkClicked += new LinkLabelLinkClickedEventHandler(linkLabel_Clicked);
                    break;
                // Leave stores the picker's value, and ValueChanged keeps the parts date pickers
                // consistent with each other while the user edits.
                case "System.Windows.Forms.DateTimePicker":
                    ((DateTimePicker)item).Leave += new EventHandler(dateTimePicker_Changed);
                    ((DateTimePicker)item).ValueChanged += new EventHandler(dateTimePicker_ValueChanged);
                    break;
                case "System.Windows.Forms.ListView":
                    ((ListView)item).DoubleClick += new EventHandler(listView_DoubleClicked);
                    break;
            }
        }

        /// <summary>
        /// Fills one control from settings, chosen by its Name, and leaves controls with unlisted
        /// names as designed. Per-client fields read the client at SelectedNode.Parent.Index,
        /// because these controls sit on a service sub-page whose parent is the client node.
        /// </summary>
        private void populateControl(System.Windows.Forms.Control item)
        {
            // The change handlers later pass this same Name to setAttribute, so a control's Name
            // must match the settings attribute it edits.
            switch (item.Name)
            {
                //global controls
                case "clientId":
                    ((TextBox)item).Text = settings.clientId;
                    break;
                case "company":
                    ((TextBox)item).Text = settings.company;
                    break;
                case "contactName":
                    ((TextBox)item).Text = settings.contactName;
                    break;
                case "contactEmail":
                    ((TextBox)item).Text = settings.contactEmail;
                    break;
                case "contactPhone":
                    ((TextBox)item).Text = settings.contactPhone;
                    break;
                case "infoLocation":
                    ((TextBox)item).Text = settings.infoLocation;
                    break;
                //connection
                case "proxyStatus":
                    ((CheckBox)item).Checked = settings.proxyStatus;
                    break;
                case "proxyServer":
                    ((TextBox)item).Text = settings.proxyServer;
                    break;
                case "proxyPort":
                    ((TextBox)item).Text = settings.proxyPort.ToString();
                    break;
                case "proxyUsername":
                    ((TextBox)item).Text = settings.proxyUsername;
                    break;
                case "proxyPassword":
                    ((TextBox)item).Text = settings.proxyPassword;
                    break;
                case "soapTimeout":
                    ((TextBox)item).Text = settings.soapTimeout.ToString();
                    break;
                //schedule
                case "scheduleMonday":
                    ((CheckBox)item).Checked = settings.scheduleMonday;
                    break;
                case "scheduleTuesday":
                    ((CheckBox)item).Checked = settings.scheduleTuesday;
                    break;
                case "scheduleWednesday":
                    ((CheckBox)item).Checked = settings.scheduleWednesday;
                    break;
                case "scheduleThursday":
                    ((CheckBox)item).Checked = settings.scheduleThursday;
                    break;
                case "scheduleFriday":
                    ((CheckBox)item).Checked = settings.scheduleFriday;
                    break;
                case "scheduleSaturday":
                    ((CheckBox)item).Checked = settings.scheduleSaturday;
                    break;
                case "scheduleSunday":
                    ((CheckBox)item).Checked = settings.scheduleSunday;
                    break;
                case "scheduleTime":
                    ((DateTimePicker)item).Value = settings.scheduleTime;
                    break;
                //updates
                case "localVersion":
                    ((TextBox)item).Text = Application.ProductVersion;
                    break;
                // The box shows a waiting message while a background thread fetches the version,
                // and setCurrentVersion later replaces the text. Each visit to the updates page
                // starts a new thread.
                case "currentVersion":
                    ((TextBox)item).Text = "Daten werden abgerufen...";
                    new System.Threading.Thread(retrieveCurrentVersion).Start();
                    break;
                // Lists clients in array order, so a row's index equals the client's index.
                // removeClient and listView_DoubleClicked rely on this.
                case "clientsList":
                    foreach (Connect.SettingsClient c in settings.clients)
                    {
                        ListViewItem lvi = new ListViewItem(new string[] { c.name, c.dmsTypeLabel });
                        ((ListView)item).Items.Add(lvi);
                    }
                    break;
                // This control is on the client page itself, where the selected node is the client
                // node. That is why SelectedNode.Index is used here instead of Parent.Index.
                case "clientName":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Index).name;
                    break;
                // The items are the label values of the client's dmsTypes dictionary.
                // FindStringExact returns -1 when the stored label is not among them, which leaves
                // nothing selected.
                case "dmsTypeLabel":
                    ((ComboBox)item).Items.AddRange(settings.getClient(settingsTree.SelectedNode.Parent.Index).dmsTypes.Values.ToArray<string>());
                    ((ComboBox)item).SelectedIndex = ((ComboBox)item).FindStringExact(settings.getClient(settingsTree.SelectedNode.Parent.Index).dmsTypeLabel);
                    break;
                case "odbcDataSource":
                    // Adds the key of each entry in the returned SortedList, so data sources
                    // appear in key order. The stored name is then selected if it is present.
                    OdbcDataSourceManager dataSourceManager = new OdbcDataSourceManager();
                    SortedList dataSourceNames = dataSourceManager.GetAllDataSourceNames();
                    for (int dataSourceIndex = 0; dataSourceIndex < dataSourceNames.Count; dataSourceIndex++)
                    {
                        ((ComboBox)item).Items.Add(dataSourceNames.GetKey(dataSourceIndex));
                    }
                    ((ComboBox)item).SelectedIndex = ((ComboBox)item).FindStringExact(settings.getClient(settingsTree.SelectedNode.Parent.Index).odbcDataSource);
                    break;
                case "odbcUsername":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).odbcUsername;
                    break;
                case "odbcPassword":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).odbcPassword;
                    break;
                case "partsStatus":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsStatus;
                    break;
                case "partsUrl":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsUrl;
                    break;
                case "partsUsername":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsUsername;
                    break;
                case "partsPassword":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsPassword;
                    break;
                case "partsFeedbackEmail":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsFeedbackEmail;
                    break;
                case "partsUploadCode":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsUploadCode;
                    break;
                // The id box is disabled at the start when the matching "all" flag is set, and
                // checkBox_Clicked keeps it in step afterwards. The company, subsidiary and
                // storage id boxes further down follow the same pattern.
                case "partsStorageId":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsStorageId;
                    if (settings.getClient(settingsTree.SelectedNode.Parent.Index).partsAllStorageIds) { ((TextBox)item).Enabled = false; }
                    break;
                case "partsAllStorageIds":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsAllStorageIds;
                    break;
                case "partsSelectionMask":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsSelectionMask;
                    break;
                case "partsCompany":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsCompany;
                    if (settings.getClient(settingsTree.SelectedNode.Parent.Index).partsAllCompanies) { ((TextBox)item).Enabled = false; }
                    break;
                case "partsAllCompanies":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsAllCompanies;
                    break;
                case "partsSubsidiary":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsSubsidiary;
                    if (settings.getClient(settingsTree.SelectedNode.Parent.Index).partsAllSubsidiaries) { ((TextBox)item).Enabled = false; }
                    break;
                case "partsAllSubsidiaries":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsAllSubsidiaries;
                    break;
                case "partsBrands":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsBrands;
                    break;
                // Both radio buttons read partsSelectionDateBasis. A value other than "issued" or
                // "received" leaves both unchecked.
                case "partsLastIssuedDate":
                    ((RadioButton)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsSelectionDateBasis == "issued";
                    break;
                case "partsLastReceivedDate":
                    ((RadioButton)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).partsSelectionDateBasis == "received";
                    break;
                // This picker starts at the current time; its value is not read from settings.
                case "partsAktFromDate":
                    ((DateTimePicker)item).Value = DateTime.Now;
                    break;
                // Worked example with partsUpperDateDays 3: 1 - 3 = -2, so the picker shows two
                // days ago.
                case "partsAktToDate":
                    ((DateTimePicker)item).Value = DateTime.Now.AddDays(1 - settings.getClient(settingsTree.SelectedNode.Parent.Index).partsUpperDateDays); //tomorrow minus the upper day limit
                    break;
                // With partsUpperDateDays 3 and partsLowerDateDays 30, this picker shows three
                // days ago and cannot go before thirty days ago. Value is set before MinDate,
                // while the picker's range is still at its default width, so the assignment stays
                // in range.
                case "partsUebFromDate":
                    ((DateTimePicker)item).Value = DateTime.Now.AddDays(-settings.getClient(settingsTree.SelectedNode.Parent.Index).partsUpperDateDays); //today minus the upper day limit
                    ((DateTimePicker)item).MinDate = DateTime.Now.AddDays(-settings.getClient(settingsTree.SelectedNode.Parent.Index).partsLowerDateDays); //no earlier than the lower day limit
                    break;
                // In the same example this shows thirty days ago and cannot go past three days
                // ago, so the two "Ueb" pickers span the window between the two limits.
                case "partsUebToDate":
                    ((DateTimePicker)item).Value = DateTime.Now.AddDays(-settings.getClient(settingsTree.SelectedNode.Parent.Index).partsLowerDateDays); //today minus the lower day limit
                    ((DateTimePicker)item).MaxDate = DateTime.Now.AddDays(-settings.getClient(settingsTree.SelectedNode.Parent.Index).partsUpperDateDays); //no later than the upper day limit
                    break;
                // With partsLowerDateDays 30 this is thirty-one days ago, one day before the lower
                // limit. That matches what the partsUebToDate branch of
                // dateTimePicker_ValueChanged derives later.
                case "partsSchrottFromDate":
                    ((DateTimePicker)item).Value = DateTime.Now.AddDays(-settings.getClient(settingsTree.SelectedNode.Parent.Index).partsLowerDateDays - 1);
                    break;

                //SEEDS sub page
                case "seedsUrl":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsUrl;
                    break;
                case "seedsUsername":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsUsername;
                    break;
                case "seedsPassword":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsPassword;
                    break;
                case "seedsCompany":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsCompany;
                    break;
                case "seedsStatus":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsStatus;
                    break;
                case "seedsTransferJobs":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsTransferJobs;
                    break;
                case "seedsSftpEnabled":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).seedsSftpEnabled;
                    break;
                //cars sub page
                case "carsUrl":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsUrl;
                    break;
                case "carsLocationId":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsLocationId;
                    break;
                case "carsClientId":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsClientId;
                    break;
                case "carsCompany":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsCompany;
                    break;
                case "carsStatus":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsStatus;
                    break;
                // Rebuilds the choice list on each visit. The dictionary keys are the values
                // stored in settings and its values are the shown labels. Binding through a
                // BindingSource makes each item a KeyValuePair, hence "Value" and "Key" as display
                // and value members.
                case "carsDeltaExport":
                    carsDeltaExportValues = new System.Collections.Generic.Dictionary<int, String>(6);
                    carsDeltaExportValues[0]   = "deaktiviert";
                    carsDeltaExportValues[120] = "alle 2 Stunden";
                    carsDeltaExportValues[60]  = "jede Stunde";
                    carsDeltaExportValues[30]  = "jede halbe Stunde";
                    carsDeltaExportValues[10] = "alle 10 Minuten";
                    carsDeltaExportValues[5]  = "alle 5 Minuten";
                    ((ComboBox)item).DataSource = new BindingSource(carsDeltaExportValues, null);
                    ((ComboBox)item).DisplayMember = "Value";
                    ((ComboBox)item).ValueMember = "Key";
                    ((ComboBox)item).SelectedValue = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsDeltaExport;
                    break;
                case "carsDeltaExportFromTime":
                    ((DateTimePicker)item).Value = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsDeltaExportFromTime;
                    break;
                case "carsDeltaExportToTime":
                    ((DateTimePicker)item).Value = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsDeltaExportToTime;
                    break;
                case "carsTransferCaroffers":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).carsTransferCaroffers;
                    break;
                //LANTATEC sub page
                case "lantatecStatus":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecStatus;
                    break;
                case "lantatecUsername":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecUsername;
                    break;
                case "lantatecPassword":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecPassword;
                    break;
                case "lantatecStorageId":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecStorageId;
                    if (settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecAllStorageIds) { ((TextBox)item).Enabled = false; }
                    break;
                case "lantatecAllStorageIds":
                    ((CheckBox)item).Checked = settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecAllStorageIds;
                    break;
                // The company box's enabled state follows lantatecAllCompanies as stored when the
                // page opens.
                case "lantatecCompany":
                    ((TextBox)item).Text = settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecCompany;
                    if (settings.getClient(settingsTree.SelectedNode.Parent.Index).lantatecAllCompanies) { ((TextBox)item).Enabled = false; }
                    break;
            }
        }

        /// <summary>
        /// Signature used to send setCurrentVersion back to the UI thread through Invoke.
        /// </summary>
        private delegate void setCurrentVersionCallback(string version);
        /// <summary>
        /// This is called from the version thread. Invoke passes back any exception from the
        /// UI-thread call, for example when First() finds no "currentVersion" because another page
        /// is shown by now, or when the form is closed meanwhile. Both are swallowed. A form
        /// without a handle is closed already, and the version is dropped.
        /// </summary>
        private void setCurrentVersion(string version)
        {
            if (this.InvokeRequired)
            {
                setCurrentVersionCallback d = new setCurrentVersionCallback(setCurrentVersion);
                try
                {
                    this.Invoke(d, new object[] { version });
                }
                catch {}
            }
            else if (this.IsHandleCreated)
            {
                settingsContainer.Panel2.Controls.Find("currentVersion", true).First().Text = version;
            }
        }

        /// <summary>
        /// Thread body. It builds the service from Program.settings, which is the form's own
        /// settings object only after Save or a test button has assigned it.
        /// </summary>
        private void retrieveCurrentVersion()
        {
            try
            {
                Connect.Service.Lantatec lantatec = new Connect.Service.Lantatec(Program.settings);
                setCurrentVersion(lantatec.getVersion());
            }
            catch
            {
                // Any failure, network or service, shows the error text in place of a version.
                setCurrentVersion("Verbindungsfehler");
            }
        }

        /// <summary>
        /// Walks the controls depth first. Each control is filled before its handlers are attached,
        /// so values set while filling, such as the parts dates, do not fire
        /// dateTimePicker_ValueChanged. That handler's partner lookups in Panel2 would fail at this
        /// point, because the page is not in Panel2 yet.
        /// </summary>
        private void prepareTabControls(System.Windows.Forms.Control[] items)
        {
            foreach (System.Windows.Forms.Control item in items)
            {
                populateControl(item);
                addEventHandler(item);
                //preparing nested controls (panels do have childs)
                if (item.Controls.Count > 0)
                {
                    // Panels and group boxes hold their own child controls, which need the same
                    // filling and wiring.
                    prepareTabControls(item.Controls.Cast<System.Windows.Forms.Control>().ToArray());
                }
            }
        }

        /// <summary>
        /// The sub-panel form is only a template. Its controls are prepared and then added to
        /// Panel2, which moves them off the form because a control can have only one parent. The
        /// form itself is never shown.
        /// </summary>
        private void selectTab(Form f)
        {
            // The array is a snapshot, so moving controls out of f.Controls during AddRange does
            // not disturb the loop over them.
            System.Windows.Forms.Control[] listView = f.Controls.Cast<System.Windows.Forms.Control>().ToArray();
            prepareTabControls(listView);
            settingsContainer.Panel2.Controls.AddRange(listView);
        }

        /// <summary>
        /// Holds the cars delta-export choices bound to the combo box. populateControl rebuilds it
        /// each time the cars page opens.
        /// </summary>
        private Dictionary<int,string> carsDeltaExportValues;

        /// <summary>
        /// Swaps the right-hand page according to the node's Tag. A node with an unlisted tag
        /// leaves the panel empty.
        /// </summary>
        private void settingsTree_AfterSelect(object sender, TreeViewEventArgs e)
        {
            // Removes the old page's controls first so the new page is not stacked on top of them.
            settingsContainer.Panel2.Controls.Clear();
            switch ((string)e.Node.Tag)
            {
                case "overview":
                    selectTab(new SettingsSubPanels.overview());
                    break;
                case "connection":
                    selectTab(new SettingsSubPanels.connection());
                    break;
                case "schedule":
                    selectTab(new SettingsSubPanels.schedule());
                    break;
                case "updates":
                    selectTab(new SettingsSubPanels.updates());
                    break;
                case "clients":
                    selectTab(new SettingsSubPanels.clients());
                    break;
                case "client":
                    // Expanding here shows the five service sub-nodes whenever a client is
                    // selected, including from the clients list or right after one is added.
                    e.Node.Expand();
                    selectTab(new SettingsSubPanels.client());
                    break;
                case "dms":
                    selectTab(new SettingsSubPanels.dms());
                    break;
                case "parts":
                    // The parts page depends on the client's dmsType: one type gets its own parts
                    // layout, and every other value gets the general one.
                    string dmsType = settings.getClient(settingsTree.SelectedNode.Parent.Index).dmsType;
                    switch (dmsType)
                    {
                        case "Care":
                            selectTab(new SettingsSubPanels.partscare());
                            break;
                        default:
                            selectTab(new SettingsSubPanels.parts());
                            break;
                    }
                    break;
                case "seeds":
                    selectTab(new SettingsSubPanels.seeds());
                    break;
                case "cars":
                    selectTab(new SettingsSubPanels.cars());
                    break;
                case "lantatec":
                    selectTab(new SettingsSubPanels.lantatec());
                    break;
            }
        }

        /// <summary>
        /// Stores a text box value in the scope of the selected node. The client page stores by the
        /// client node's own index, a service sub-page by its parent's index, and the general pages
        /// globally. Example: with node "parts1" selected, Parent is "client1" at index 1, so the
        /// value goes to client 1.
        /// </summary>
        private void textBox_Changed(object sender, EventArgs e)
        {
            if ((string)settingsTree.SelectedNode.Tag == "client")
            {
                settings.setAttribute(((TextBox)sender).Name, ((TextBox)sender).Text, settingsTree.SelectedNode.Index);
                if (((TextBox)sender).Name == "clientName")
                {
                    // Keeps the tree label in step with a renamed client without rebuilding the
                    // tree.
                    settingsTree.SelectedNode.Text = ((TextBox)sender).Text;
                }
            }
            else if (settingsTree.SelectedNode.Parent != null && (string)settingsTree.SelectedNode.Parent.Tag == "client")
            {
                settings.setAttribute(((TextBox)sender).Name, ((TextBox)sender).Text, settingsTree.SelectedNode.Parent.Index);
            }
            else
            {
                settings.setAttribute(((TextBox)sender).Name, ((TextBox)sender).Text);
            }
        }

        /// <summary>
        /// Uses the same scoping as textBox_Changed but without the client-page case. Anything not
        /// under a client node is stored globally.
        /// </summary>
        private void checkBox_Changed(object sender, EventArgs e)
        {
            if (settingsTree.SelectedNode.Parent != null && (string)settingsTree.SelectedNode.Parent.Tag == "client")
            {
                settings.setAttribute(((CheckBox)sender).Name, ((CheckBox)sender).Checked, settingsTree.SelectedNode.Parent.Index);
            }
            else
            {
                settings.setAttribute(((CheckBox)sender).Name, ((CheckBox)sender).Checked);
            }
        }

        /// <summary>
        /// Click runs after the box has toggled its Checked state, so !Checked is the new enabled
        /// state for the paired text box. Only the enabled state changes here; the flag itself is
        /// stored by the Leave handler.
        /// </summary>
        private void checkBox_Clicked(object sender, EventArgs e)
        {
            if (((CheckBox)sender).Name == "partsAllStorageIds")
            {
                settingsContainer.Panel2.Controls.Find("partsStorageId", true).First().Enabled = !((CheckBox)sender).Checked;
            }
            else if (((CheckBox)sender).Name == "partsAllCompanies")
            {
                settingsContainer.Panel2.Controls.Find("partsCompany", true).First().Enabled = !((CheckBox)sender).Checked;
            }
            else if (((CheckBox)sender).Name == "partsAllSubsidiaries")
            {
                settingsContainer.Panel2.Controls.Find("partsSubsidiary", true).First().Enabled = !((CheckBox)sender).Checked;
            }
            // This is a separate if rather than else-if. Since the names are distinct, at most one
            // branch runs either way.
            if (((CheckBox)sender).Name == "lantatecAllStorageIds")
            {
                settingsContainer.Panel2.Controls.Find("lantatecStorageId", true).First().Enabled = !((CheckBox)sender).Checked;
            }
        }

        private void radioButton_Changed(object sender, EventArgs e)
        {
            if (settingsTree.SelectedNode.Parent != null && (string)settingsTree.SelectedNode.Parent.Tag == "client")
            {
                settings.setAttribute(((RadioButton)sender).Name, ((RadioButton)sender).Checked, settingsTree.SelectedNode.Parent.Index);
            }
            else
            {
                settings.setAttribute(((RadioButton)sender).Name, ((RadioButton)sender).Checked);
            }
        }

        /// <summary>
        /// A combo box bound to a data source stores its selected key as a string, for example "30"
        /// for the cars interval. An unbound one stores the text of its selected item.
        /// </summary>
        private void comboBox_Changed(object sender, EventArgs e)
        {
            if (settingsTree.SelectedNode.Parent != null && (string)settingsTree.SelectedNode.Parent.Tag == "client")
            {
                try
                {
                    if (((ComboBox)sender).DataSource != null)
                    {
                        settings.setAttribute(((ComboBox)sender).Name, ((ComboBox)sender).SelectedValue.ToString(), settingsTree.SelectedNode.Parent.Index);
                    }
                    else
                    {
                        settings.setAttribute(((ComboBox)sender).Name, ((ComboBox)sender).SelectedItem.ToString(), settingsTree.SelectedNode.Parent.Index);
                    }
                }
                catch (NullReferenceException) {} //nothing selected, do nothing
            }
            else
            {
                try
                {
                    settings.setAttribute(((ComboBox)sender).Name, ((ComboBox)sender).SelectedItem.ToString());
                }
                catch (NullReferenceException) { } //nothing selected, do nothing
            }
        }

        /// <summary>
        /// Dispatches each button by Name; a button with an unlisted name does nothing.
        /// </summary>
        private void button_Clicked(object sender, EventArgs e)
        {
            switch (((Button)sender).Name)
            {
                case "downloadLink": System.Diagnostics.Process.Start("http://www.lantatec.example/interface/download.htm"); break;
                case "odbcConnectionTest":
                    // Tests the data source and credentials already stored for the client, which
                    // got there through the Leave handlers.
                    bool connectionSucceeded = Connect.Dms.AlphaPlus.staticTestConnection(
                        settings.getClient(settingsTree.SelectedNode.Parent.Index).odbcDataSource,
                        settings.getClient(settingsTree.SelectedNode.Parent.Index).odbcUsername,
                        settings.getClient(settingsTree.SelectedNode.Parent.Index).odbcPassword);
                    if (connectionSucceeded)
                    {
                        MessageBox.Show("Die Verbindung konnte erfolgreich hergestellt werden.", "Erfolgreich!");
                    } else {
                        MessageBox.Show("Die Verbindung konnte nicht hergestellt werden.", "Fehlgeschlagen!");
                    }
                    break;
                case "addClient":
                    // The new client takes the next index: with two clients the key is 2 and the
                    // name ends in 3.
                    int newClientKey = settings.clients.Length;
                    string newClientName = "Mandant " + (newClientKey + 1);
                    // Relies on getClient extending the client list for an index equal to Length,
                    // as in SettingsForm_Load.
                    settings.getClient(newClientKey).name = newClientName;
                    // Selecting the new node fires settingsTree_AfterSelect, which replaces the
                    // clients page with the new client's page.
                    settingsTree.SelectedNode = addClientToTree(newClientKey, newClientName);
                    break;
                case "removeClient":
                    //find ListView
                    ListView clientsList = (ListView)settingsContainer.Panel2.Controls.Find("clientsList", true).First();
                    //for each selected index remove client from tree, the last first so the indices before it stay
                    foreach (int index in clientsList.SelectedIndices.Cast<int>().OrderByDescending(i => i).ToList())
                    {
                        // The node name "client"+index still matches because the previous pass
                        // rebuilt the tree with closed-up keys. Going from the highest index down
                        // means the lower selected indices still name the same clients. Example:
                        // with rows 0 and 2 selected, client 2 is removed first, then client 0.
                        TreeNode delete = settingsTree.Nodes.Find("client" + index.ToString(), true).First();
                        delete.Remove();
                        settings.removeClient(index);
                        //remove entry from list
                        clientsList.Items.RemoveAt(index);
                        //reload tree
                        loadClientsOnTree();
                    }
                    break;
                case "discoverBrands":
                    // An empty string from the discovery call is treated as failure.
                    string discoveredBrands = Connect.Dms.Care.staticDiscoverBrands(settings.getClient(settingsTree.SelectedNode.Parent.Index));
                    if (discoveredBrands.Length == 0)
                    {
                        MessageBox.Show("Die Fabrikate konnten nicht ermittelt werden. Evtl. besteht ein Verbindungsproblem.", "Fehler!");
                    }
                    else
                    {
                        TextBox tbParts = (TextBox)settingsContainer.Panel2.Controls.Find("partsBrands", true).First();
                        tbParts.Text = discoveredBrands;
                        // Focusing the box means the Leave handler stores the discovered list once
                        // the user moves on. Setting Text alone would only show it on screen.
                        tbParts.Focus();
                    }
                    break;
                // Each test saves all settings to storage and assigns them to Program.settings
                // before opening a DetailsForm for the selected client. These saves stay in
                // storage even if the form is then cancelled.
                case "partsTest":
                    DetailsForm detailsFormInstanceParts = null;
                    settings.save();
                    Program.settings = settings;
                    detailsFormInstanceParts = new DetailsForm(settingsTree.SelectedNode.Parent.Index);
                    detailsFormInstanceParts.Show();
                    detailsFormInstanceParts.testButton_Click();
                    break;
                case "seedsTest":
                    DetailsForm detailsFormInstanceSeeds = null;
                    settings.save();
                    Program.settings = settings;
                    detailsFormInstanceSeeds = new DetailsForm(settingsTree.SelectedNode.Parent.Index);
                    detailsFormInstanceSeeds.Show();
                    // Picks the service to test by the label passed to selectService. The parts
                    // test makes no such call and keeps DetailsForm's initial choice.
                    detailsFormInstanceSeeds.selectService("SEEDS");
                    detailsFormInstanceSeeds.testButton_Click();
                    break;
                case "carsTest":
                    DetailsForm detailsFormInstanceCars = null;
                    settings.save();
                    Program.settings = settings;
                    detailsFormInstanceCars = new DetailsForm(settingsTree.SelectedNode.Parent.Index);
                    detailsFormInstanceCars.Show();
                    detailsFormInstanceCars.selectService("LANTATEC-cars");
                    detailsFormInstanceCars.testButton_Click();
                    break;
                case "lantatecTest":
                    DetailsForm detailsFormInstanceLantatec = null;
                    settings.save();
                    Program.settings = settings;
                    detailsFormInstanceLantatec = new DetailsForm(settingsTree.SelectedNode.Parent.Index);
                    detailsFormInstanceLantatec.Show();
                    detailsFormInstanceLantatec.selectService("LANTATEC Reifenbarometer");
                    detailsFormInstanceLantatec.testButton_Click();
                    break;
            }
        }

        /// <summary>
        /// Handles the same download link name as button_Clicked, for the case where that control
        /// is a LinkLabel.
        /// </summary>
        private void linkLabel_Clicked(object sender, LinkLabelLinkClickedEventArgs e)
        {
            switch (((LinkLabel)sender).Name)
            {
                case "downloadLink": System.Diagnostics.Process.Start("http://www.lantatec.example/interface/download.htm"); break;
            }
        }

        /// <summary>
        /// Commits a picker's value on Leave, using the same scoping as checkBox_Changed.
        /// </summary>
        private void dateTimePicker_Changed(object sender, EventArgs e)
        {
            if (settingsTree.SelectedNode.Parent != null && (string)settingsTree.SelectedNode.Parent.Tag == "client")
            {
                settings.setAttribute(((DateTimePicker)sender).Name, ((DateTimePicker)sender).Value, settingsTree.SelectedNode.Parent.Index);
            }
            else
            {
                settings.setAttribute(((DateTimePicker)sender).Name, ((DateTimePicker)sender).Value);
            }
        }

        /// <summary>
        /// Keeps the parts date pickers chained while the user edits. Each Find expects the partner
        /// picker to be on the current page, and First throws otherwise.
        /// </summary>
        private void dateTimePicker_ValueChanged(object sender, EventArgs e)
        {
            switch (((DateTimePicker)sender).Name)
            {
                case "partsUebFromDate":
                    // Assigning Value inside this handler raises ValueChanged again. On that
                    // second pass the date is no longer in the future, so the clamp does not
                    // repeat.
                    if (((DateTimePicker)sender).Value.CompareTo(DateTime.Now) > 0) //no future dates
                    {
                        ((DateTimePicker)sender).Value = DateTime.Now;
                    }
                    // Example: a from date three days ago sets partsAktToDate to two days ago; a
                    // from date of today sets it to the current time.
                    if (((DateTimePicker)sender).Value.Date.CompareTo(DateTime.Today) == 0)
                    {
                        ((DateTimePicker)settingsContainer.Panel2.Controls.Find("partsAktToDate", true).First()).Value = DateTime.Now; //if today, make until the same
                    } else {
                        ((DateTimePicker)settingsContainer.Panel2.Controls.Find("partsAktToDate", true).First()).Value = ((DateTimePicker)sender).Value.AddDays(1); //otherwise until is 1 day later
                    }
                    ((DateTimePicker)settingsContainer.Panel2.Controls.Find("partsUebToDate", true).First()).MaxDate = ((DateTimePicker)sender).Value; //until date must not be later than from date
                    break;
                // Example: a to date thirty days ago puts partsSchrottFromDate at thirty-one days
                // ago and keeps partsUebFromDate from going before thirty days ago.
                case "partsUebToDate":
                    if (((DateTimePicker)sender).Value.CompareTo(DateTime.Now) > 0) //no future dates
                    {
                        ((DateTimePicker)sender).Value = DateTime.Now;
                    }
                    ((DateTimePicker)settingsContainer.Panel2.Controls.Find("partsSchrottFromDate", true).First()).Value = ((DateTimePicker)sender).Value.AddDays(-1); //day before partsUebToDate 
                    ((DateTimePicker)settingsContainer.Panel2.Controls.Find("partsUebFromDate", true).First()).MinDate = ((DateTimePicker)sender).Value; //from date must not be earlier than until date
                    break;
            }
        }

        /// <summary>
        /// Opens the double-clicked client by finding its tree node, since list rows and node keys
        /// share the client index.
        /// </summary>
        private void listView_DoubleClicked(object sender, EventArgs e)
        {
            switch (((ListView)sender).Name)
            {
                case "clientsList":
                    settingsTree.SelectedNode = settingsTree.Nodes.Find("client" + ((ListView)sender).SelectedIndices[0].ToString(), true).First();
                    break;
            }
        }

        /// <summary>
        /// Program.settings is assigned before controlForm.loadClients runs, so that reload happens
        /// after the new settings are in place.
        /// </summary>
        private void saveButton_Click(object sender, EventArgs e)
        {
            settings.save();
            Program.settings = settings;
            controlForm.loadClients(); //force reloading of clients as it may affect active controlform
            Close();
        }

        /// <summary>
        /// Closes without saving. In-memory edits stay in the static settings until the next Load
        /// replaces them.
        /// </summary>
        private void cancelButton_Click(object sender, EventArgs e)
        {
            Close();
        }

        /// <summary>
        /// Disposes the designer components together with the form.
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Builds the fixed part of the form: a split container with the tree on the left, a right
        /// panel filled per page, and Save and Cancel buttons. The static tree nodes get the Names
        /// used by Nodes.Find and the Tags matched in settingsTree_AfterSelect.
        /// </summary>
        private void InitializeComponent()
        {
            TreeNode connectionNode = new TreeNode("Internetverbindung");
            TreeNode scheduleNode = new TreeNode("Zeitsteuerung");
            TreeNode updatesNode = new TreeNode("Updates");
            TreeNode overviewNode = new TreeNode("Allgemein", new TreeNode[] { connectionNode, scheduleNode, updatesNode });
            TreeNode clientsNode = new TreeNode("Mandanten");
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(SettingsForm));
            this.settingsContainer = new SplitContainer();
            this.settingsTree = new TreeView();
            this.cancelButton = new Button();
            this.saveButton = new Button();
            this.pictureBox1 = new PictureBox();
            this.settingsContainer.Panel1.SuspendLayout();
            this.settingsContainer.SuspendLayout();
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).BeginInit();
            this.SuspendLayout();
            //
            // settingsContainer
            //
            this.settingsContainer.Dock = DockStyle.Top;
            this.settingsContainer.Location = new Point(0, 0);
            this.settingsContainer.Name = "settingsContainer";
            this.settingsContainer.Panel1.Controls.Add(this.settingsTree);
            this.settingsContainer.Panel2.BackColor = SystemColors.Control;
            this.settingsContainer.Size = new Size(667, 494);
            this.settingsContainer.SplitterDistance = 230;
            this.settingsContainer.TabIndex = 0;
            //
            // settingsTree
            //
            this.settingsTree.Location = new Point(3, 3);
            this.settingsTree.Name = "settingsTree";
            connectionNode.Name = "connection";
            connectionNode.Tag = "connection";
            connectionNode.Text = "Internetverbindung";
            scheduleNode.Name = "schedule";
            scheduleNode.Tag = "schedule";
            scheduleNode.Text = "Zeitsteuerung";
            updatesNode.Name = "updates";
            updatesNode.Tag = "updates";
            updatesNode.Text = "Updates";
            overviewNode.Checked = true;
            overviewNode.Name = "overview";
            overviewNode.Tag = "overview";
            overviewNode.Text = "Allgemein";
            clientsNode.Checked = true;
            clientsNode.Name = "clients";
            clientsNode.Tag = "clients";
            clientsNode.Text = "Mandanten";
            this.settingsTree.Nodes.AddRange(new TreeNode[] { overviewNode, clientsNode });
            this.settingsTree.Size = new Size(224, 488);
            this.settingsTree.TabIndex = 0;
            this.settingsTree.AfterSelect += new TreeViewEventHandler(this.settingsTree_AfterSelect);
            //
            // cancelButton
            //
            this.cancelButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.cancelButton.Location = new Point(580, 504);
            this.cancelButton.Name = "cancelButton";
            this.cancelButton.Size = new Size(75, 23);
            this.cancelButton.TabIndex = 1;
            this.cancelButton.Text = "Abbrechen";
            this.cancelButton.UseVisualStyleBackColor = true;
            this.cancelButton.Click += new EventHandler(this.cancelButton_Click);
            //
            // saveButton
            //
            this.saveButton.Anchor = AnchorStyles.Bottom | AnchorStyles.Right;
            this.saveButton.Location = new Point(499, 504);
            this.saveButton.Name = "saveButton";
            this.saveButton.Size = new Size(75, 23);
            this.saveButton.TabIndex = 2;
            this.saveButton.Text = "Speichern";
            this.saveButton.UseVisualStyleBackColor = true;
            this.saveButton.Click += new EventHandler(this.saveButton_Click);
            //
            // pictureBox1
            //
            this.pictureBox1.BorderStyle = BorderStyle.FixedSingle;
            this.pictureBox1.ErrorImage = null;
            this.pictureBox1.InitialImage = null;
            this.pictureBox1.Location = new Point(231, 490);
            this.pictureBox1.Name = "pictureBox1";
            this.pictureBox1.Size = new Size(432, 1);
            this.pictureBox1.TabIndex = 3;
            this.pictureBox1.TabStop = false;
            //
            // SettingsForm
            //
            this.AutoScaleDimensions = new SizeF(6F, 13F);
            this.AutoScaleMode = AutoScaleMode.Font;
            this.ClientSize = new Size(667, 539);
            this.Controls.Add(this.pictureBox1);
            this.Controls.Add(this.saveButton);
            this.Controls.Add(this.cancelButton);
            this.Controls.Add(this.settingsContainer);
            this.Icon = ((Icon)(resources.GetObject("$this.Icon")));
            this.MaximizeBox = false;
            this.MinimumSize = new Size(630, 420);
            this.Name = "SettingsForm";
            this.Text = "Einstellungen";
            this.Load += new EventHandler(this.SettingsForm_Load);
            this.settingsContainer.Panel1.ResumeLayout(false);
            this.settingsContainer.ResumeLayout(false);
            ((System.ComponentModel.ISupportInitialize)(this.pictureBox1)).EndInit();
            this.ResumeLayout(false);
        }
    }
}
