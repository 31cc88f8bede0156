using System.Windows.Forms;

namespace RAntGUI
{
    /// <summary>
    /// About dialog of RAnts
    /// </summary>
    public partial class About : Form
    {
        public About()
        {
            // Builds the label and the OK button, which closes the dialog with DialogResult.OK.
            InitializeComponent();
        }
    }
}
