/*
 * Holds a proxy address, port and enable flag for editing. Callers fill the dialog with the Set
 * methods and read it back with the getters. isSettingsChanged tells them whether any value
 * changed since the last Set call.
 */
using System;
using System.Windows.Forms;

namespace ProxyView
{
    /// <summary>
    /// Proxy server settings: name, port and whether it is used.
    /// </summary>
    public partial class ProxySettingsForm : Form
    {
        private bool settingsChanged;

        public ProxySettingsForm()
        {
            InitializeComponent();
        }

        public void SetProxyName(string name)
        {
            nameTextBox.Text = name;
            // Assigning Text raises TextChanged and so valueChanged; clearing the flag afterwards
            // keeps this fill from counting as a user change.
            settingsChanged = false;
        }

        public void SetProxyPort(string port)
        {
            portTextBox.Text = port;
            settingsChanged = false;
        }

        public void SetProxyEnabled(bool enabled)
        {
            useProxyCheckBox.Checked = enabled;
            settingsChanged = false;
        }

        public string GetProxyName()
        {
            return nameTextBox.Text;
        }

        public string GetProxyPort()
        {
            return portTextBox.Text;
        }

        public bool IsProxyEnabled()
        {
            return useProxyCheckBox.Checked;
        }

        /// <summary>
        /// true if the user changed any value.
        /// </summary>
        public bool isSettingsChanged()
        {
            return settingsChanged;
        }

        private void valueChanged(object sender, EventArgs e)
        {
            settingsChanged = true;
        }
    }
}
