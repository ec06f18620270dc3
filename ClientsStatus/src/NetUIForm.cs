using System.Windows.Forms;

namespace ClientsStatus
{
    /// <summary>
    /// Dialog that asks for the address and port NetInfoUI reads.
    /// </summary>
    public partial class NetUIForm : Form
    {
        public NetUIForm()
        {
            InitializeComponent();
        }

        public string IP
        {
            get { return ipTextBox.Text; }
        }

        public string Port
        {
            get { return portTextBox.Text; }
        }
    }
}
