using System.Windows.Forms;

namespace DalneMex.Control.SettingsSubPanels
{
    /// <summary>
    /// LANTATEC parts page for C/A/R/E: access, selection with brands, date ranges, test run.
    /// </summary>
    public partial class partscare : Form
    {
        public partscare()
        {
            InitializeComponent();
        }
    }
}
