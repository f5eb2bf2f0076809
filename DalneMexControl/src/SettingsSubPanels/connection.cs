using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// Internet connection page: proxy and SOAP timeout (global settings).
    /// </summary>
    public partial class connection : Form
    {
        public connection()
        {
            InitializeComponent();
        }
    }
}
