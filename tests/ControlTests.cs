/*
 * Drives the settings program's WinForms windows directly. Settings are saved to a temp file,
 * loaded back and placed in the Control assembly's static Program.settings field by reflection.
 * The forms are then shown, controls are found by name, and their event handlers are invoked by
 * reflection in place of user input. The dialog test checks that Save writes each edited page to
 * the file and refreshes the main window's client list, while Cancel leaves the file alone. The
 * test-run window test starts runs and polls the message list for their output.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using DalneMex.Connect;
using DalneMex.Control;
using Xunit;

namespace DalneMex.Tests
{
    /// <summary>
    /// The settings program's forms under Xvfb (DISPLAY from .ci/run), driven through their own
    /// handlers.
    /// </summary>
    public class ControlTests
    {
        /// <summary>
        /// Looks the handler up by name among public and non-public instance methods, matching
        /// parameter types taken from the arguments. A Control argument is matched as object
        /// because handlers declare their sender that way. Each argument must be non-null, since
        /// GetType is called on it.
        /// </summary>
        static object call(object target, string method, params object[] args)
        {
            return target.GetType().GetMethod(method, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance, null,
                args.Select(a => a is System.Windows.Forms.Control ? typeof(object) : a.GetType()).ToArray(), null).Invoke(target, args);
        }

        static T find<T>(Form form, string name) where T : System.Windows.Forms.Control
        {
            // Searches all nested controls; First throws when no control has that name, failing
            // the test at the lookup.
            return (T)form.Controls.Find(name, true).First();
        }

        static void select(SettingsForm form, string node)
        {
            TreeView tree = find<TreeView>(form, "settingsTree");
            // Tests select a page's tree node by its name before touching that page's controls.
            tree.SelectedNode = tree.Nodes.Find(node, true).First();
        }

        static void leave(SettingsForm form, string handler, string control)
        {
            // Passes the control as sender, as a real change event would, so the handler reads the
            // value just assigned by the test.
            call(form, handler, (object)find<System.Windows.Forms.Control>(form, control), EventArgs.Empty);
        }

        static Settings useSettings(string path, params SettingsClient[] clients)
        {
            // savePath is static, so from here on every save goes to this test's file.
            Settings.savePath = path;
            var settings = new Settings();
            foreach (var client in clients)
                client.id = settings.addClient(client).ToString();
            // Saving and loading back gives the forms settings exactly as Settings.load produces
            // them from the file.
            settings.save();
            settings = Settings.load(path);
            typeof(SettingsForm).Assembly.GetType("DalneMex.Control.Program").GetField("settings").SetValue(null, settings);
            return settings;
        }

        [Fact]
        public void settingsDialogEditsAreSavedOrDropped()
        {
            string path = Path.Combine(StandIns.tempDir(), "settings.xml");
            // Two clients exist before the dialog opens; "client1", "parts1", "dms1" and "cars1"
            // below address the Care client.
            useSettings(path, StandIns.client("AlphaPlus"), StandIns.client("Care"));
            var main = new ControlForm();
            var form = new SettingsForm { controlForm = main };
            form.Show();

            select(form, "connection");
            find<TextBox>(form, "soapTimeout").Text = "7";
            leave(form, "textBox_Changed", "soapTimeout");
            select(form, "schedule");
            find<CheckBox>(form, "scheduleSunday").Checked = true;
            leave(form, "checkBox_Changed", "scheduleSunday");
            // Only the time of day counts; the hour 4 is what scheduleTimeHours is checked against
            // after saving.
            find<DateTimePicker>(form, "scheduleTime").Value = new DateTime(2000, 1, 1, 4, 15, 0);
            leave(form, "dateTimePicker_Changed", "scheduleTime");
            select(form, "client1");
            find<TextBox>(form, "clientName").Text = "Filiale Nord";
            leave(form, "textBox_Changed", "clientName");
            select(form, "parts1");
            // This radio button ends up as partsSelectionDateBasis "received" in the saved file.
            find<RadioButton>(form, "partsLastReceivedDate").Checked = true;
            leave(form, "radioButton_Changed", "partsLastReceivedDate");
            // Brand discovery fills partsBrands with the Care brands; the handler call after the
            // assertion lets the filled text be saved with its three entries.
            call(form, "button_Clicked", (object)find<Button>(form, "discoverBrands"), EventArgs.Empty);
            Assert.Equal(new[] { "AU", "SK", "VW" }, find<TextBox>(form, "partsBrands").Text.Split(',').OrderBy(b => b));
            leave(form, "textBox_Changed", "partsBrands");
            select(form, "dms1");
            Assert.Contains("Care", find<ComboBox>(form, "odbcDataSource").Items.Cast<string>());
            find<TextBox>(form, "odbcUsername").Text = "neu";
            leave(form, "textBox_Changed", "odbcUsername");
            select(form, "cars1");
            // The value 60 is expected back as carsDeltaExport 60.
            find<ComboBox>(form, "carsDeltaExport").SelectedValue = 60;
            leave(form, "comboBox_Changed", "carsDeltaExport");

            // add two clients, then remove the first and the third
            select(form, "clients");
            call(form, "button_Clicked", (object)find<Button>(form, "addClient"), EventArgs.Empty);
            select(form, "clients");
            call(form, "button_Clicked", (object)find<Button>(form, "addClient"), EventArgs.Empty);
            select(form, "clients");
            ListView list = find<ListView>(form, "clientsList");
            // Two existing clients plus two added ones make four list items.
            Assert.Equal(4, list.Items.Count);
            list.Items[0].Selected = true;
            // Removing items 0 and 2 keeps items 1 and 3: the Care client, renamed "Filiale Nord",
            // and the second added client, expected as "Mandant 4".
            list.Items[2].Selected = true;
            call(form, "button_Clicked", (object)find<Button>(form, "removeClient"), EventArgs.Empty);
            call(form, "saveButton_Click", (object)form, EventArgs.Empty);

            // loadStrict reads back what saveButton_Click wrote.
            Settings saved = Settings.loadStrict(path);
            Assert.Equal(7, saved.soapTimeout);
            Assert.True(saved.scheduleSunday);
            Assert.Equal(4, saved.scheduleTimeHours);
            Assert.Equal(new[] { "Filiale Nord", "Mandant 4" }, saved.clients.Select(c => c.name));
            Assert.Equal("neu", saved.clients[0].odbcUsername);
            Assert.Equal("received", saved.clients[0].partsSelectionDateBasis);
            Assert.Equal(3, saved.clients[0].partsBrands.Split(',').Length);
            Assert.Equal(60, saved.clients[0].carsDeltaExport);
            // Saving also refreshes the main ControlForm's client list with the new name.
            Assert.Equal("Filiale Nord", ((ListView)main.Controls.Find("clientsList", true)[0]).Items[0].Text);

            // Cancel drops the edits
            form = new SettingsForm { controlForm = main };
            // A new dialog edits soapTimeout to 9 and cancels, so the file must still hold 7.
            form.Show();
            select(form, "connection");
            find<TextBox>(form, "soapTimeout").Text = "9";
            leave(form, "textBox_Changed", "soapTimeout");
            call(form, "cancelButton_Click", (object)form, EventArgs.Empty);
            Assert.Equal(7, Settings.loadStrict(path).soapTimeout);
        }

        /// <summary>
        /// Starts the test run and pumps the window's messages until it reports its end.
        /// </summary>
        static ListBox runToEnd(DetailsForm details)
        {
            details.testButton_Click();
            ListBox messages = (ListBox)details.Controls.Find("messagesList", true)[0];
            // Polls at most 200 times with 50 ms sleeps, about 10 seconds, pumping window messages
            // so the run's output reaches the list. If the end message never arrives it returns
            // anyway and the assertions fail.
            for (int i = 0; i < 200 && !messages.Items.Contains("Testlauf beendet."); i++)
            {
                Application.DoEvents();
                Thread.Sleep(50);
            }
            return messages;
        }

        [Fact]
        public void testRunWindowRunsTheServiceAndListsItsMessages()
        {
            SettingsClient client = StandIns.servicesClient("AlphaPlus");
            // Both passwords are set wrong, so the run reports login failures while the tyre file
            // is still written from the DMS data.
            client.lantatecPassword = "falsch";
            client.partsPassword = "falsch";
            useSettings(Path.Combine(StandIns.tempDir(), "settings.xml"), client);
            var details = new DetailsForm(0);
            details.Show();
            // The service is picked by its display name before the run starts.
            details.selectService("LANTATEC Reifenbarometer");
            ListBox messages = runToEnd(details);
            Assert.Contains("Daten gespeichert: 2 in LANTATEC-Reifenbarometer.csv", messages.Items.Cast<string>());
            Assert.Contains("Login: ERROR: Anmeldung fehlgeschlagen", messages.Items.Cast<string>());

            // the default service is LANTATEC parts; errors are marked
            details = new DetailsForm(0);
            details.Show();
            messages = runToEnd(details);
            Assert.Contains("FEHLER: LANTATEC-parts-Server: Anmeldung fehlgeschlagen.", messages.Items.Cast<string>());
        }
    }
}
