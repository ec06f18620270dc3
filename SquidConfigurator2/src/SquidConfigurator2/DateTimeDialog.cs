/*
 * Sends the picked date and time to the device as two AT commands, AT+RTCD and then AT+RTCT, one
 * second apart.
 */
using System;
using System.Windows.Forms;
using System.Threading;

namespace SquidConfigurator2
{
    public partial class DateTimeDialog : Form
    {
        CommandWriter cmdWriter;

        public DateTimeDialog(CommandWriter writer)
        {
            InitializeComponent();
            cmdWriter = writer;
            dateTimePicker1.Value = DateTime.Now;
        }

        private void setupTimeButton_Click(object sender, EventArgs e)
        {
            // Записываем данные
            setupTimeButton.Enabled = false;
            DateTime time = dateTimePicker1.Value;
            

            // Fields are not zero-padded: 9:05:07 gives AT+RTCT=9,5,7 followed by a newline.
            string dateCmd = String.Format("AT+RTCD={0},{1},{2}\n", time.Day, time.Month, time.Year);
            string timeCmd = String.Format("AT+RTCT={0},{1},{2}\n", time.Hour, time.Minute, time.Second);

            cmdWriter.WriteCommand(dateCmd);
            // These sleeps run on the UI thread, so the dialog stops responding for about 2.4
            // seconds in all.
            Thread.Sleep(1000);
            cmdWriter.WriteCommand(timeCmd);
            

            setupTimeButton.Enabled = true;
            Thread.Sleep(1000);
        }
    }
}
