/*
 * On construction, shows a NetUIForm dialog and copies its IP and port text into this object.
 * After the dialog closes, it parses the address and sets IsValid to true. The defaults are an
 * all-zero IPv4 address and port 8080.
 */
using System.Net;
namespace ClientsStatus
{
    class NetInfoUI
    {
        private bool _valid;
        public bool IsValid
        {
            get { return _valid; }
            set { _valid = value; }
        }

        private string _port = "8080";
        public IPAddress IP
        {
            get { return _address; }
        }

        public string Port
        {
            get { return _port; }
        }

        private IPAddress _address = new IPAddress(new byte[4]);
        private NetUIForm _form = new NetUIForm();
        public NetInfoUI()
        {
            ShowForm();
        }

        protected bool ShowForm()
        {
            // ShowDialog blocks until the form closes; IP text that cannot be parsed throws
            // FormatException out of the constructor.
            _form.ShowDialog();
            _address = IPAddress.Parse(_form.IP);
            _port = _form.Port;
            _form.Dispose();
            IsValid = true;
            return IsValid;
        }
    }
}
