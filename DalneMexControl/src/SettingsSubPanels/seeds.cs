/*
 * Settings form with seeds login, company number, sales-data export and SFTP transfer controls.
 */
using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    public partial class seeds : Form
    {
        public seeds()
        {
            InitializeComponent();
        }
    }
}
