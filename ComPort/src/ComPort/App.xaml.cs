/*
 * Starts the application by creating a CommunicationManager and showing the port settings dialog
 * that edits it.
 */
using System.Windows;
using TalveVio;

namespace ComPort
{
    /// <summary>
    /// Interaction logic for App.xaml
    /// </summary>
    public partial class App : Application
    {
        protected override void OnStartup(StartupEventArgs e)
        {
            base.OnStartup(e);
            new ComportView.ComPortSettingsDialog(new CommunicationManager()).Show();
        }
    }
}
