/*
 * Collects a new database's name and tag configuration file path. DBName and FileName read and
 * write the two text boxes directly, so a caller can preset or collect values around ShowDialog,
 * while OK and Cancel close the form through the DialogResult values set in InitializeComponent.
 */
using System;
using System.Windows.Forms;

namespace SquidConfigurator2
{
    /// <summary>
    /// New database: its name and the tag configuration file it is created from.
    /// </summary>
    public partial class NewDbDialog : Form
    {
        public NewDbDialog()
        {
            InitializeComponent();
        }

        public string DBName
        {
            get { return nameTextBox.Text; }
            set { nameTextBox.Text = value; }
        }

        public string FileName
        {
            get { return fileTextBox.Text; }
            set { fileTextBox.Text = value; }
        }

        private void browseButton_Click(object sender, EventArgs e)
        {
            var dialog = new OpenFileDialog();
            dialog.Title = "Конфигурация тегов";
            // If the file dialog is cancelled, the path already in the box stays unchanged.
            if (dialog.ShowDialog() == DialogResult.OK)
            {
                FileName = dialog.FileName;
            }
        }
    }
}
