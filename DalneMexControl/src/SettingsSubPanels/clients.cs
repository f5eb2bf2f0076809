using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// Clients page: the list of clients; add and remove.
    /// </summary>
    public partial class clients : Form
    {
        public clients()
        {
            InitializeComponent();
        }
    }
}
