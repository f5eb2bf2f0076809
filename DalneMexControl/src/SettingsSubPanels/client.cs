using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// Client page: the client's name.
    /// </summary>
    public partial class client : Form
    {
        public client()
        {
            InitializeComponent();
        }
    }
}
