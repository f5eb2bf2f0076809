/*
 * Settings form with cars credential, parameter, delta-export interval and test-run controls.
 */
using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    public partial class cars : Form
    {
        public cars()
        {
            InitializeComponent();
        }
    }
}
