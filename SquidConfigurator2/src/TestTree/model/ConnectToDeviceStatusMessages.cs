/*
 * Holds six fixed Russian user-facing status texts about the serial port, the device connection
 * and the SIM card, all set in the constructor. Each is a settable property, so a caller can
 * replace a text on one instance. Three texts report a failure state and three report the matching
 * success state.
 */
namespace TestTree.model
{
    class ConnectToDeviceStatusMessages
    {
        public string COMPORT_CLOSED
        {
            get;
            set;
        }

        public string CONNECTION_STATE_FAILED
        {
            get;
            set;
        }

        public string SIM_CARD_NOT_INSERTED
        {
            get;
            set;
        }

        public string COMPORT_OPENED
        {
            get;
            set;
        }

        public string CONNECTION_STATE_OK
        {
            get;
            set;
        }

        public string SIM_CARD_OK
        {
            get;
            set;
        }

        public ConnectToDeviceStatusMessages()
        {
            // This is the only message split over two lines, with CR LF between its sentences.
            this.COMPORT_CLOSED = "Последовательный порт в настоящее время закрыт. \r\n" +
                                  "Настройте параметры подключения, а затем нажмите кнопку \"Соединить";
            this.CONNECTION_STATE_FAILED = "Невозможно соединиться с подключенным устройством. Проверьте подключение.";
            this.SIM_CARD_NOT_INSERTED = "Соединение не готово или SIM-карта не присутствует.";
            this.COMPORT_OPENED = "Последовательный порт в настоящее время открыт.";
            this.CONNECTION_STATE_OK = "Соединение устанавлено.";
            this.SIM_CARD_OK = "SIM-карта была обнаружена и PIN-код введен правильно.";
        }
    }
}
