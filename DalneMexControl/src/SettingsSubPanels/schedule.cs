using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// Schedule page: weekdays and time of the daily run (global settings).
    /// </summary>
    public partial class schedule : Form
    {
        public schedule()
        {
            InitializeComponent();
        }
    }
}
