/*
 * Settings form with lantatec login, storage number or "alle" option, and test-run controls.
 */
using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    public partial class lantatec : Form
    {
        public lantatec()
        {
            InitializeComponent();
        }
    }
}
