using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// LANTATEC parts page: access, selection, date ranges, test run.
    /// </summary>
    public partial class parts : Form
    {
        public parts()
        {
            InitializeComponent();
        }
    }
}
