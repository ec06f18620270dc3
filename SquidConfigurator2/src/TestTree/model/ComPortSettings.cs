/*
 * Holds the choices and default selections for serial port settings as display labels rather than
 * enum values. The constructor creates empty lists and sets the defaults. Init then fills every
 * list, and UpdateOpenedComPorts refreshes only the port names. The parity, stop bit and flow
 * control labels are the strings that ComportSettingsConverter maps to System.IO.Ports member
 * names.
 */
using System.Collections.Generic;
using System.IO.Ports;
namespace TestTree.model
{
    class ComPortSettings
    {
        public List<string> comportsList
        {
            get;
            set;
        }
        public List<string> baudRatesList
        {
            get;
            set;
        }
        public List<string> parityList
        {
            get;
            set;
        }
        public List<string> stopBitsList
        {
            get;
            set;
        }
        public List<string> dataBitsList
        {
            get;
            set;
        }
        public List<string> flowControlList
        {
            get;
            set;
        }
        public string defaultBaudRate
        {
            get;
            set;
        }
        public string defaultParity
        {
            get;
            set;
        }
        public string defaultStopBits
        {
            get;
            set;
        }
        public string defaultDataBits
        {
            get;
            set;
        }
        public string defaultFlowControl
        {
            get;
            set;
        }

        public ComPortSettings()
        {
            comportsList = new List<string>();
            baudRatesList = new List<string>();
            parityList = new List<string>();
            stopBitsList = new List<string>();
            dataBitsList = new List<string>();
            flowControlList = new List<string>();
            // Each default matches an entry that Init adds, so it can be selected in the filled
            // list. The converter maps the parity default to Parity.None and the flow control
            // default to Handshake.RequestToSend.
            defaultBaudRate = "115200";
            defaultParity = "Нет";
            defaultStopBits = "1";
            defaultFlowControl = "Аппаратное";
            defaultDataBits = "8";
        }

        /// <summary>
        /// Only the port and baud lists are cleared before filling. The parity, stop bit, data bit
        /// and flow control lists are appended to, so a second Init call repeats their entries.
        /// </summary>
        public void Init()
        {
            InitComportsList();
            InitDataBitsList();
            InitBaudRateList();
            InitParityList();
            InitStopBitsList();
            InitFlowControlList();
        }


        public void UpdateOpenedComPorts()
        {
            InitComportsList();
        }

        private void InitComportsList()
        {
            comportsList.Clear();
            // The list holds the ports present at this moment and is empty when there are none.
            string[] portNames = SerialPort.GetPortNames();
            foreach (string portName in portNames)
            {
                comportsList.Add(portName);
            }
        }

        private void InitBaudRateList()
        {
            baudRatesList.Clear();
            baudRatesList.Add("110");
            baudRatesList.Add("300");
            baudRatesList.Add("600");
            baudRatesList.Add("1200");
            baudRatesList.Add("2400");
            baudRatesList.Add("4800");
            baudRatesList.Add("9600");
            baudRatesList.Add("14400");
            baudRatesList.Add("28800");
            baudRatesList.Add("36000");
            // Rates are kept as strings in ascending order, and the default is the last entry.
            baudRatesList.Add("115200");
        }

        private void InitParityList()
        {
            parityList.Add("Чет");
            parityList.Add("Нечет");
            parityList.Add("Нет");
            parityList.Add("Маркер(1)");
            parityList.Add("Пробел(0)");
        }

        private void InitStopBitsList()
        {
            stopBitsList.Add("1");
            // "1.5" uses a decimal point, matching the label the converter expects.
            stopBitsList.Add("1.5");
            stopBitsList.Add("2");
        }

        private void InitDataBitsList()
        {
            dataBitsList.Add("5");
            dataBitsList.Add("6");
            dataBitsList.Add("7");
            dataBitsList.Add("8");
        }

        private void InitFlowControlList()
        {
            flowControlList.Add("Xon/Xoff");
            flowControlList.Add("Аппаратное");
            flowControlList.Add("Нет");
        }
    }
}
