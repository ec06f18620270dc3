/*
 * Runs the configurator form. An exception left unhandled on the UI thread only shows its message
 * instead of ending the program.
 */
using System;
using System.Windows.Forms;

namespace TestTree
{
    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            Application.EnableVisualStyles();
            Application.ThreadException += (sender, e) => MessageBox.Show(e.Exception.Message);
            Application.Run(new SquidConfiguratorForm());
        }
    }
}
