using System;
using System.IO;
using System.Windows.Forms;

namespace DalneMex.Control
{
    static class Program
    {
        /// <summary>
        /// The settings the main window shows; SettingsForm replaces them on save and before a
        /// test run.
        /// </summary>
        public static Connect.Settings settings;

        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.SetCompatibleTextRenderingDefault(false);
            // The same file Run.exe reads; load also sets the path that SettingsForm loads from
            // and saves to.
            settings = Connect.Settings.load(Directory.GetParent(Application.CommonAppDataPath).ToString() + "\\settings.xml");
            Application.Run(new ControlForm());
        }
    }
}
