/*
 * Sends calibration AT commands for one analog input channel, chosen in the aiId spinner, through
 * the Writer supplied by the caller. The minimum and maximum buttons each send one command that
 * holds only the channel number. The scale button parses two floats from the text boxes and sends
 * both bounds with the channel in a single command. Writer must be assigned before any button is
 * clicked, since every send goes through it.
 */
using System;
using System.Windows.Forms;
using TalveVio;

namespace SquidConfigurator2
{
    public partial class CalibrationForm : Form
    {
        public Modem Modem { get; set; }

        public CommandWriter Writer { get; set; }
 
        
        public CalibrationForm()
        {
            InitializeComponent();
        }

        public void Init()
        {
            Cursor.Current = Cursors.WaitCursor;
            Cursor.Current = Cursors.Default;
        }
 
        private void closeButtonClick(object sender, EventArgs e)
        {
            Close();          
        }

        private void minButton_Click(object sender, EventArgs e)
        {
            // The decimal spinner value is truncated to int. No Minimum or Maximum is set, so the
            // spinner keeps the WinForms default range of 0 to 100, starting at 1.
            WriteMin((int)aiId.Value);
        }

        private void maxButton_Click(object sender, EventArgs e)
        {
            WriteMax((int)aiId.Value);
        }

        private void WriteMinMaxScale(int ai, float aiMinScale, float aiMaxScale)
        {
            // Floats are written with a decimal point whatever the culture, since commas separate
            // the arguments.
            var cmd = string.Format(System.Globalization.CultureInfo.InvariantCulture, "AT+AIS = {0}, {1}, {2}\n", ai, aiMinScale, aiMaxScale);
            Writer.WriteSingleCommand(cmd);
        }

        private void WriteMin(int ai)
        {
            var cmd = string.Format("AT+AICMIN = {0}\n", ai);
            Writer.WriteSingleCommand(cmd);
        }

        private void WriteMax(int ai)
        {
            var cmd = string.Format("AT+AICMAX = {0}\n", ai);
            Writer.WriteSingleCommand(cmd);
        }

        private void CalibrationForm_Load(object sender, EventArgs e)
        {
            
        }

        private void SetupScaleButtonClick(object sender, EventArgs e)
        {
            try
            {
                // Both floats are parsed in the current culture but formatted invariantly, so
                // under a comma-decimal culture "1,5" becomes 1.5 and is sent as "1.5". A failed
                // parse means no command is sent, and a parse or send error is shown in a message
                // box.
                WriteMinMaxScale((int)aiId.Value, float.Parse(minScaleTextBox.Text), float.Parse(maxScaleTextBox.Text));
            }
            catch (Exception except)
            {               
                MessageBox.Show(except.Message);
            }
        }

        private void CalibrationForm_FormClosed(object sender, FormClosedEventArgs e)
        {
            
        }

        private void CalibrationForm_Shown(object sender, EventArgs e)
        {
            this.Init();
        }
    }
}
