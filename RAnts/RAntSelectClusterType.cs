/*
 * Modal dialog that lists two cluster types, "MWVCP" and "TSP", and preselects "TSP". The designer
 * wires OK and Cancel to close it with a DialogResult, and the caller reads the choice through
 * GetClusterType.
 */
using System;
using System.Windows.Forms;

namespace RAntGUI
{
    public partial class RAntSelectClusterType : Form
    {
        public RAntSelectClusterType()
        {
            InitializeComponent();
            // Items must be added before SelectedItem is set, because SelectedItem only selects an
            // entry already in the list.
            InitClusterList();
            comboBoxClusterType.SelectedText = "MWVCP";
            comboBoxClusterType.SelectedItem = "TSP";
        }
        public string GetClusterType()
        {
            // Returns null when nothing is selected.
            return (string)comboBoxClusterType.SelectedItem;
        }
        public void InitClusterList()
        {
            comboBoxClusterType.Items.Add("MWVCP");
            comboBoxClusterType.Items.Add("TSP");
        }
        private void buttonCancel_Click(object sender, EventArgs e)
        {

        }

        private void buttonOK_Click(object sender, EventArgs e)
        {

        }
    }
}
