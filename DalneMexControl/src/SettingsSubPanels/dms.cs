using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// DMS page: system, ODBC data source and its credentials, connection test.
    /// </summary>
    public partial class dms : Form
    {
        public dms()
        {
            InitializeComponent();
        }
    }
}
