using System;
using System.Windows.Forms;

namespace RAntGUI
{
    /// <summary>
    /// Entry point of RAnts.exe
    /// </summary>
    static class Program
    {
        /// <summary>
        /// Windows Forms needs a single-threaded apartment on the UI thread.
        /// </summary>
        [STAThread]
        static void Main()
        {
            Application.EnableVisualStyles();
            Application.Run(new RAntsMain());
        }
    }
}
