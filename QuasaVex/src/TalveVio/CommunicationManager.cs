/*
 * Wraps one SerialPort and relays frames between it and a NetworkModel. Bytes that arrive on the
 * port are tagged with a packet number and sent to the network, and a network reply is written
 * back to the port. Port parameters are held as strings so they can be stored in XML or through
 * ISerializable; OpenPort parses them into SerialPort types, and the parameterless constructor
 * fills in defaults. The _nSync counter, guarded by _sync, allows one outstanding request: a
 * serial frame is forwarded only when no reply is pending, and a reply is written to the port only
 * when it answers that request. AttachNetwork must be called before data arrives.
 */
using System;
using System.IO.Ports;
using System.Linq;
using System.Runtime.Serialization;
using log4net;
using QuasaVex;
using QuasaVex.Network;

namespace TalveVio
{
    /// <summary>
    /// Менеджер коммуникаций
    /// </summary>
    [Serializable]
    public class CommunicationManager : ISerializable
    {
        #region Fields

        /// <summary>
        /// Count of forwarded serial frames not yet answered: 1 while a request waits for the
        /// network and 0 when idle; any other value is reset to 0.
        /// </summary>
        private int _nSync;
        /// <summary>
        /// Lock object for _nSync and retriesCount, which both the serial event handler and the
        /// network callback change.
        /// </summary>
        private readonly object _sync = new object();
        public PacketCounter packetCounter = new PacketCounter();
        /// <summary>
        /// Created once per instance; OpenPort reconfigures and reopens this same object.
        /// </summary>
        private SerialPort comPort = new SerialPort();
        private NetworkModel _networkModel;

        /// <summary>
        /// Port settings held as text; they stay empty until set, and IsInitialized treats empty as
        /// missing.
        /// </summary>
        private string _baudRate = string.Empty;
        private string _parity = string.Empty;
        private string _stopBits = string.Empty;
        private string _dataBits = string.Empty;
        private string _portName = string.Empty;
        private string _handshake = string.Empty;
        /// <summary>
        /// Number of serial frames dropped because a reply was still pending; reaching 10 sets
        /// ReconnectNeeded.
        /// </summary>
        private int retriesCount = 0;

        #endregion

        #region .ctor

        /// <summary>
        /// Restores only the text settings and PortAddressByteNumber written by GetObjectData;
        /// ComPortNumber stays 0 and no network model is attached. The keys must match
        /// GetObjectData exactly.
        /// </summary>
        public CommunicationManager(SerializationInfo info, StreamingContext ctxt)
        {
            _baudRate = (string)info.GetValue("baud_rate", typeof(string));
            _parity = (string)info.GetValue("parity", typeof(string));
            _stopBits = (string)info.GetValue("stopBits", typeof(string));
            _dataBits = (string)info.GetValue("dataBits", typeof(string));
            _portName = (string)info.GetValue("portName", typeof(string));
            _handshake = (string)info.GetValue("handshake", typeof(string));
            PortAddressByteNumber = (int)info.GetValue("portAddressByteNumber", typeof(int));
        }

        #endregion

        /// <summary>
        /// The logger is looked up by name on each access.
        /// </summary>
        private ILog Logger
        {
            get { return LogManager.GetLogger("ServiceLogger"); }
        }

        /// <summary>
        /// Set by OnComPortDataReceived after ten dropped frames and cleared by any network reply;
        /// this class never reads it.
        /// </summary>
        public bool ReconnectNeeded { get; set; }

        #region Properties

        /// <summary>
        /// Скорость ча/с
        /// </summary>
        public string BaudRate
        {
            get { return _baudRate; }
            set { _baudRate = value; }
        }

        /// <summary>
        /// Четность
        /// </summary>
        public string Parity
        {
            get { return _parity; }
            set { _parity = value; }
        }

        /// <summary>
        /// Стоп-биты
        /// </summary>
        public string StopBits
        {
            get { return _stopBits; }
            set { _stopBits = value; }
        }

        /// <summary>
        /// Количество информационных бит
        /// </summary>
        public string DataBits
        {
            get { return _dataBits; }
            set { _dataBits = value; }
        }

        /// <summary>
        /// Управление потоком
        /// </summary>
        public string FlowControl
        {
            get { return _handshake; }
            set { _handshake = value; }
        }

        /// <summary>
        /// Количество адресных байт
        /// </summary>
        public int PortAddressByteNumber { get; set; }

        /// <summary>
        /// Текущий номер порта сервера
        /// </summary>
        public int ComPortNumber { get; set; }

        /// <summary>
        /// Имя порта
        /// </summary>
        public string PortName
        {
            get { return _portName; }
            set { _portName = value; }
        }

        #endregion

        /// <summary>
        /// Проверяет иницилизирован ли менеджер коммуникаций
        /// </summary>
        /// <returns></returns>
        private bool IsInitialized()
        {
            // Parity is checked against null, while the other settings are checked against empty.
            // Because the field initializers set every string to empty, a new instance always
            // fails this check.
            if (BaudRate == string.Empty ||
                PortName == string.Empty ||
                Parity == null ||
                StopBits == string.Empty ||
                DataBits == string.Empty ||
                FlowControl == string.Empty)
            {
                return false;
            }
            return true;
        }

        #region .ctor

        /// <summary>
        /// Конструктор для дизайнера
        /// </summary>
        /// <param name="name">Имя порта</param>
        /// <param name="baud">Скорость check</param>
        /// <param name="par">Четность</param>
        /// <param name="sBits">СТоп биты</param>
        /// <param name="dBits">Информационные биты</param>
        public CommunicationManager(string name, string baud, string par, string sBits, string dBits)
        {
            // Only these five settings come from the caller; flow control comes from
            // DefaultFlowControl, and PortAddressByteNumber stays 0.
            BaudRate = baud;
            Parity = par;
            StopBits = sBits;
            DataBits = dBits;
            PortName = name;
            FlowControl = DefaultFlowControl;
            // Uses the same digit extraction as CommonSerializer.CreateCommManagers: "COM3" gives
            // 3, and a name with no digits makes int.Parse throw here.
            ComPortNumber = int.Parse(System.Text.RegularExpressions.Regex.Split(name, @"\D+").Where(x => !string.IsNullOrEmpty(x)).FirstOrDefault());
        }

        #endregion

        #region .ctor
        public CommunicationManager()
        {
            //загружаем настройки для нашего порта по умолчанию
            //если сохраненные настройки не соответствуют действительности
            if (!IsInitialized())
            {
                // IsInitialized is always false at this point, so every parameterless construction
                // starts from the COM1/115200 defaults, which callers then overwrite.
                LoadDefaultSettings();
            }
        }

        #endregion

        #region COM_Manager_Api

        /// <summary>
        /// Чтение данных.
        /// </summary>
        /// <param name="data">буфер для чтения байтов из порта.</param>
        /// <param name="length">количество байтов для чтения.</param>
        /// <returns>количество прочитанных байтов, 0 если за время ожидания ничего не пришло.</returns>
        public int ReadData(byte[] data, int length)
        {
            try
            {
                // Does not open the port. With the 500 ms ReadTimeout set by OpenPort, a read with
                // no data in that time returns 0 instead of throwing; otherwise it returns the
                // count actually read, which may be less than length.
                return comPort.Read(data, 0, length);
            }
            catch (TimeoutException)
            {
                return 0;
            }
        }

        /// <summary>
        /// Запись данных.
        /// </summary>
        /// <param name="data">буфер для записи  байтов данных в порт.</param>
        /// <param name="length">количество байтов для записи.</param>
        public void WriteData(byte[] data, int length)
        {
            try
            {
                // The caller's buffer is written directly, so length must not exceed its size.
                if (!comPort.IsOpen)
                {
                    // Opens with whatever settings comPort already holds; only OpenPort applies
                    // the string settings.
                    comPort.Open();
                }
                // Both buffers are cleared before writing so that stale bytes are not mixed with
                // the network reply; a failure in this method is logged, not thrown.
                comPort.DiscardOutBuffer();
                comPort.DiscardInBuffer();
                comPort.BaseStream.Flush();
                comPort.Write(data, 0, length);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Ошибка при записи в порт - {0}", ex.Message);
            }
        }

        /// <summary>
        /// Чтение данных с порта
        /// </summary>
        /// <returns>string</returns>
        public string ReadExisting()
        {
            // Opens the port if needed and returns the characters buffered now, possibly an empty
            // string; unlike WriteData, errors reach the caller.
            if (!comPort.IsOpen)
            {
                comPort.Open();
            }
            return comPort.ReadExisting();
        }
        #endregion

        #region Port_Api

        /// <summary>
        /// Открывает COM - порт
        /// </summary>
        public bool OpenPort()
        {
            try
            {
                // The port is closed first because SerialPort refuses a new PortName while open.
                if (comPort.IsOpen)
                {
                    comPort.Close();
                }
                // Each setting is parsed from text: numbers with int.Parse, and enums by exact
                // member name such as "One", "None" or "RequestToSend". Any bad value lands in the
                // catch, and the method returns false.
                comPort.BaudRate = int.Parse(BaudRate);
                comPort.DataBits = int.Parse(DataBits);
                comPort.StopBits = (StopBits)Enum.Parse(typeof(StopBits), StopBits);
                comPort.Parity = (Parity)Enum.Parse(typeof(Parity), Parity);
                comPort.PortName = PortName;
                comPort.Handshake = (Handshake)Enum.Parse(typeof(Handshake), FlowControl);
                // Without data, these timeouts make ReadData return 0 and the reads in
                // comPort_DataReceived throw after 500 ms.
                comPort.ReadTimeout = 500;
                comPort.WriteTimeout = 500;
                // Removed first, so reopening without closing keeps a single handler.
                comPort.DataReceived -= comPort_DataReceived;
                comPort.DataReceived += comPort_DataReceived;

                Logger.InfoFormat(@"Инициализация порта , name:{0}, speed:{1},
                                                                    dataBits:{2},
                                                                    parity:{3},
                                                                    stopBits{4}",
                                  comPort.PortName, comPort.BaudRate, comPort.DataBits, comPort.Parity, comPort.StopBits);
                
                // If opening fails, the error is logged and the method returns false.
                comPort.Open();

                Logger.InfoFormat("СОМ порт успешно инициализирован");
                return true;
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Ошибка при открытии порта - {0}", ex.Message);
                return false;
            }
        }

        /// <summary>
        /// Закрывает COM - порт
        /// </summary>
        public void ClosePort()
        {
            // The handler is detached before closing so that no further DataReceived events reach
            // this instance.
            if (comPort.IsOpen)
            {
                comPort.DataReceived -= comPort_DataReceived;
                comPort.Close();
            }
        }

        #endregion

        #region ComPortEvents
        private void comPort_DataReceived(object sender, SerialDataReceivedEventArgs e)
        {
            try
            {
                // The two reads fill at most 200 of these 1024 bytes, which leaves room after the
                // data for the packet number that OnComPortDataReceived writes.
                byte[] rbuffer = new byte[1024];
                int size = 0, size2 = 0;
                comPort.BaseStream.Flush();
                // Reads up to 100 bytes of what has arrived; if nothing comes within ReadTimeout,
                // the exception goes to the outer catch and nothing is forwarded.
                size = comPort.Read(rbuffer, 0, 100);
                if (size > 1)
                {
                    // When the second byte is 16 and fewer than 13 bytes came in, one more read of
                    // up to 100 bytes is appended after the first part, and a failure there is
                    // ignored. Example: a 7-byte first read with rbuffer[1] == 16 triggers a
                    // second read into rbuffer starting at index 7.
                    if (16 == rbuffer[1]&& size<13)
                    {
                        try
                        {
                            size2 = comPort.Read(rbuffer, size, 100);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
                // Anything left in the port buffers after these reads is dropped, so each event
                // forwards at most one frame.
                comPort.DiscardOutBuffer();
                comPort.DiscardInBuffer();
                
                // Called on the thread that raised DataReceived; OnComPortDataReceived serializes
                // access with the lock.
                OnComPortDataReceived(rbuffer, size + size2);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("Ошибка при передаче данных порта - {0}", ex.Message);
            }
        }
        #endregion

        /// <summary>
        /// Clears the pending count so that the next serial frame is forwarded even though no reply
        /// arrived.
        /// </summary>
        public void OnTimeOut()
        {
            _nSync = 0;
        }


        #region Channel

        public void OnComPortDataReceived(Byte[] buffer, int size)
        {
            lock (_sync)
            {
                // Example: when idle, the count goes from 0 to 1 and the frame is forwarded. If a
                // second frame arrives before the reply, the count goes from 1 to 2, so that frame
                // is dropped, counted as a retry, and the counter returns to 0.
                _nSync++;

                if (_nSync == 1)
                {
                    // The packet number is stored in the byte just after the data, and size is not
                    // increased for it.
                    buffer[size] = packetCounter.GetNextPacketNumber();

                    _networkModel.SendData(buffer, size, this);

                }
                else
                {
                    // Ten dropped frames with no network reply in between set ReconnectNeeded, and
                    // the count then starts over.
                    if (++retriesCount == 10)
                    {
                        retriesCount = 0;
                        ReconnectNeeded = true;
                        
                    }
                    _nSync = 0;
                }

            }
        }

        public void OnNetworkDataReceived(Byte[] buffer, int size)
        {
            lock (_sync)
            {
                // Any reply, even one that is not expected, clears the reconnect flag and the
                // retry count.
                ReconnectNeeded = false;
                retriesCount = 0;
                // Example: with one request pending, the count goes from 1 to 0 and the reply is
                // written to the port. With nothing pending, it goes from 0 to -1, so the reply is
                // discarded and the counter is reset to 0.
                _nSync--;
                if (_nSync == 0)
                {
                    WriteData(buffer, size);
                }
                else
                {
                    _nSync = 0;
                }
            }
        }

        #endregion

        /// <summary>
        /// Must be called before the first frame is forwarded; until then the send in
        /// OnComPortDataReceived has no model, and the DataReceived handler logs the resulting
        /// error.
        /// </summary>
        public void AttachNetwork(NetworkModel networkModel)
        {
            _networkModel = networkModel;
        }

        #region Settings
        /// <summary>
        /// Список доступных COM-портов в системе
        /// </summary>
        /// <returns></returns>
        public string[] GetPortNameValues()
        {
            // Returns the ports present at the moment of the call; the list can change between
            // calls.
            return SerialPort.GetPortNames();
        }

        /// <summary>
        /// Число стоп-битов
        /// </summary>
        /// <returns></returns>
        public string[] GetStopBitsValues()
        {
            // These names are the same text that OpenPort parses back into StopBits.
            return Enum.GetNames(typeof(StopBits));
        }

        /// <summary>
        /// Варианты четности
        /// </summary>
        /// <returns></returns>
        public string[] GetParityValues()
        {
            return Enum.GetNames(typeof(Parity));
        }

        /// <summary>
        /// Существующие скороости
        /// </summary>
        /// <returns></returns>
        public string[] GetBaudRateValues()
        {
            // A fixed list of offered speeds; BaudRate itself accepts any integer text.
            return new[] { "300", "600", "1200", "2400", "4800", "9600", "14400", "28800", "36000", "115200", "230400", "460800", "921600" };
        }

        /// <summary>
        /// Количество информационных бит
        /// </summary>
        /// <returns></returns>
        public string[] GetDataBitsValues()
        {
            return new[] { "7", "8" };
        }

        /// <summary>
        /// Варианты управления потоком
        /// </summary>
        /// <returns></returns>
        public string[] GetFlowControlValues()
        {
            // These names are the same text that OpenPort parses back into Handshake.
            return Enum.GetNames(typeof(Handshake));
        }


        /// <summary>
        /// Номер COM-порта по умолчанию
        /// </summary>
        private string DefaultCom
        {
            // This and the following defaults feed LoadDefaultSettings, and each text must parse
            // in OpenPort.
            get { return "COM1"; }
        }

        /// <summary>
        /// Скорость порта по умолчанию
        /// </summary>
        private string DefaultBaudRate
        {
            get { return "115200"; }
        }

        /// <summary>
        /// Стоп-биты порта по умолчанию
        /// </summary>
        private string DefaultStopBits
        {
            get { return "One"; }
        }

        /// <summary>
        /// Четность порта по умолчанию
        /// </summary>
        private string DefaultParity
        {
            get { return "None"; }
        }

        /// <summary>
        /// Количество инф. бит порта по умолчанию
        /// </summary>
        private string DefaultDataBits
        {
            get { return "8"; }
        }

        /// <summary>
        /// Управление потоком порта по умолчанию
        /// </summary>
        private string DefaultFlowControl
        {
            get { return "RequestToSend"; }
        }

        /// <summary>
        /// Загружает параметры порта по умолчанию
        /// </summary>
        public void LoadDefaultSettings()
        {
            // Resets every port setting, including PortAddressByteNumber; ComPortNumber is left
            // unchanged.
            PortName = DefaultCom;
            BaudRate = DefaultBaudRate;
            Parity = DefaultParity;
            StopBits = DefaultStopBits;
            DataBits = DefaultDataBits;
            FlowControl = DefaultFlowControl;
            PortAddressByteNumber = 0;

        } 
        #endregion

        /// <summary>
        /// Сериализация
        /// </summary>
        /// <param name="info"></param>
        /// <param name="context"></param>
        public void GetObjectData(SerializationInfo info, StreamingContext context)
        {
            // Key names must match the deserialization constructor; ComPortNumber and runtime
            // state are not stored.
            info.AddValue("baud_rate", _baudRate);
            info.AddValue("parity", _parity);
            info.AddValue("stopBits", _stopBits);
            info.AddValue("dataBits", _dataBits);
            info.AddValue("portName", _portName);
            info.AddValue("handshake", _handshake);
            info.AddValue("portAddressByteNumber", PortAddressByteNumber);
        }
    }
}
