/*
 * Lets the user view and edit the serial port settings held by a CommunicationManager passed in by
 * the caller. onLoad asks the manager for the allowed values of each setting, refills the six
 * combo boxes, then shows the manager's current values. onDefaultSettings has the manager reset
 * its values and reruns onLoad. saveSettingsButton_Click copies each box's text back into the
 * manager and closes the window, so edits in the boxes reach the manager only through that button.
 */
using System.ComponentModel;
using System.Windows;
using System.Windows.Controls;
using TalveVio;

namespace ComportView
{
    /// <summary>
    /// Interaction logic for ComPortSettingsDialog.xaml
    /// </summary>
    public delegate void OnChangeComportSettings();
    public delegate void OnLoadDefaultSettings();
    public partial class ComPortSettingsDialog : Window
    {
        public OnChangeComportSettings onChangeComportSettings { get; set; }
        public OnLoadDefaultSettings onLoadDefaultSettings { get; set; }
        /// <summary>
        /// The dialog reads both the allowed values and the current values from this object, and
        /// writes edited values back to it.
        /// </summary>
        CommunicationManager comManager;
        public ComPortSettingsDialog(CommunicationManager com)
        {
            this.InitializeComponent();
            this.comManager = com;
        }
        /// <summary>
        /// Clears the box before adding, so repeated loads do not duplicate entries; an empty array
        /// leaves the box with no items.
        /// </summary>
        private void SetPortNameValues(string[] values)
        {
            this.comPortsComboBox.Items.Clear();
            foreach(string port  in values)
            {
                this.comPortsComboBox.Items.Add(port);
            }
        }

        private void SetBaudRateValues(string[] values)
        {
            this.baudRateComboBox.Items.Clear();
            foreach (string value in values)
            {
                this.baudRateComboBox.Items.Add(value);
            }
        }

        private void SetParityValues(string[] values)
        {
            this.parityComboBox.Items.Clear();
            foreach (string value in values)
            {
                this.parityComboBox.Items.Add(value);
            }
        }

        private void SetStopBitValues(string[] values)
        {
            this.stopBitsComboBox.Items.Clear();
            foreach (string value in values)
            {
                this.stopBitsComboBox.Items.Add(value);
            }
        }

        private void SetDataBitsValues(string[] values)
        {
            this.dataBitsComboBox.Items.Clear();
            foreach (string value in values)
            {
                this.dataBitsComboBox.Items.Add(value);
            }
        }
        private void SetFlowControlValues(string[] values)
        {
            this.flowControlComboBox.Items.Clear();
            foreach (string value in values)
            {
                this.flowControlComboBox.Items.Add(value);
            }
        }

        /// <summary>
        /// Resets the manager first, then reuses onLoad with a null event argument, which onLoad
        /// never reads, so the lists are rebuilt and the boxes show the reset values.
        /// </summary>
        private void onDefaultSettings(object sender, RoutedEventArgs e)
        {
            comManager.LoadDefaultSettings();
            onLoad(this, null);
        }

        /// <summary>
        /// Reads each box's Text rather than its selected item, so the string the box displays is
        /// what the manager stores.
        /// </summary>
        private void saveSettingsButton_Click(object sender, RoutedEventArgs e)
        {
            comManager.PortName = comPortsComboBox.Text;
            comManager.BaudRate = this.baudRateComboBox.Text;
            comManager.Parity = this.parityComboBox.Text;
            comManager.StopBits = this.stopBitsComboBox.Text;
            comManager.DataBits = this.dataBitsComboBox.Text;
            comManager.FlowControl = this.flowControlComboBox.Text;
            this.Close();
        }
        /// <summary>
        /// Shows the given values in the boxes without touching the manager; they reach it only if
        /// the save button is clicked afterwards.
        /// </summary>
        public void SetDefaultValues(string comport, string baudRate, string parity, string stopBits, string
            databits, string flowControl)
        {
            this.comPortsComboBox.Text = comport;
            this.baudRateComboBox.Text = baudRate;
            this.parityComboBox.Text = parity;
            this.stopBitsComboBox.Text = stopBits;
            this.dataBitsComboBox.Text = databits;
          this.flowControlComboBox.Text = flowControl;
        }
        private void onLoad(object sender, RoutedEventArgs e)
        {
            this.SetPortNameValues(comManager.GetPortNameValues());
            this.SetStopBitValues(comManager.GetStopBitsValues());
            this.SetBaudRateValues(comManager.GetBaudRateValues());
            this.SetDataBitsValues(comManager.GetDataBitsValues());
            this.SetParityValues(comManager.GetParityValues());
            this.SetFlowControlValues(comManager.GetFlowControlValues());

            // These assignments come after all six lists are refilled, so each value can match an
            // entry in the freshly loaded items.
            this.comPortsComboBox.Text = comManager.PortName;
            this.stopBitsComboBox.Text = comManager.StopBits;
            this.baudRateComboBox.Text = comManager.BaudRate;
            this.dataBitsComboBox.Text = comManager.DataBits;
            this.parityComboBox.Text = comManager.Parity;
            this.flowControlComboBox.Text = comManager.FlowControl;
        }
        private void OnClose(object sender, CancelEventArgs e)
        {
        }
    }
}
