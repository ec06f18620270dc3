/*
 * Reads and writes the application's XML settings. One file holds a configuration root with a
 * ProxySettings element and a modemList of Modem and Port entries, and a separate file holds a
 * single COM element of serial-port parameters. SaveData builds the document through the two
 * private Serialize overloads. LoadData reads it back through LoadModemList and LoadProxySettings,
 * which look up the same element names the writers use, so a name changed on one side must change
 * on the other. CreateCommManagers turns the SerialPortModel entries of a loaded list into
 * CommunicationManager objects whose port settings are strings.
 */
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Xml.Linq;

namespace TalveVio
{
    /// <summary>
    /// Класс для сериалузации/десериализации обьектов.
    /// </summary>
    public class CommonSerializer
    {
        /// <summary>
        /// Сохраняет параметры.
        /// </summary>
        /// <param name="fileName">Имя файла в который необходимо сохранить параметры.</param>
        /// <param name="modemList">Список модемов.</param>
        /// <param name="proxySettings">Параметры Proxy.</param>
        public static void SaveData(string fileName, IList<object> modemList, ProxySettings proxySettings)
        {
            // The root must exist before the Serialize overloads run, because both append under
            // document.Root.
            var docSettings = new XDocument();
            docSettings.Add(new XElement("configuration"));

            // Proxy settings are written before the modem list; the loader finds each element by
            // descendant name, so this order does not matter when reading.
            Serialize(docSettings, proxySettings);
            Serialize(docSettings, modemList);

            // XDocument.Save overwrites an existing file with the same name.
            docSettings.Save(fileName);
        }

        /// <summary>
        /// Загружает параметры
        /// </summary>
        /// <param name="fileName">Имя файла для загрузки</param>
        /// <param name="modemList">Список загруженных модемов</param>
        /// <param name="proxySettings">Параметры Proxy загруженные из файла</param>
        public static void LoadData(string fileName, ref List<object> modemList, ref ProxySettings proxySettings)
        {
            try
            {
                // A missing file gives null for both outputs, while an unreadable file gives an
                // empty list and a new ProxySettings, so callers can tell the two cases apart.
                if (!File.Exists(fileName))
                {
                    modemList = null;
                    proxySettings = null;
                    return;
                }

                var document = XDocument.Load(fileName);

                // Any exception from here on, such as a missing element or a bad number or enum
                // name, lands in the catch below, so one bad field discards the whole file's
                // contents.
                modemList = LoadModemList(document);
                proxySettings = LoadProxySettings(document);
            }
            catch (Exception)
            {
                // On any failure both outputs are replaced with fresh objects, even if the modem
                // list had already been loaded.
                modemList = new List<object>();
                proxySettings = new ProxySettings();
                
            }
        }

        /// <summary>
        /// Загружает параметры COM-порта.
        /// </summary>
        /// <param name="fileName">Имя файла для загрузки.</param>
        /// <param name="commManager">Параметры COM-порта.</param>
        public static void LoadCommunicationSettings(string fileName, out CommunicationManager commManager)
        {
            // Unlike LoadData, this method catches nothing: a malformed file or a missing required
            // element throws to the caller.
            if (!File.Exists(fileName))
            {
                commManager = null;
                return;
            }
            commManager = new CommunicationManager();
            // The root's name is not checked; only its child elements are read, and these match
            // what SaveCommunicationSettings writes under COM.
            XDocument document = XDocument.Load(fileName);
            var root = document.Root;
            // Values stay as text here; CommunicationManager.OpenPort parses them into SerialPort
            // types later.
            commManager.BaudRate = root.Element("baudRate").Value;
            commManager.DataBits = root.Element("dataBits").Value;
            commManager.FlowControl = root.Element("flowControl").Value;
            commManager.Parity = root.Element("parity").Value;
            commManager.PortName = root.Element("portName").Value;
            commManager.StopBits = root.Element("stopBits").Value;
            // The portAddressByteNumber element is optional; without it the 0 set by the
            // parameterless constructor's defaults is kept.
            var portAddressByteElement = root.Element("portAddressByteNumber");
            if (portAddressByteElement != null)
            {
                commManager.PortAddressByteNumber = int.Parse(portAddressByteElement.Value);
            }
        }

        /// <summary>
        /// Создает список параметров порта для соедиения.
        /// </summary>
        /// <param name="objects">Список объектов для соединения по COM-порту.</param>
        /// <returns>Список параметров для создания соединения по COM-порту.</returns>
        public static IEnumerable<CommunicationManager> CreateCommManagers(IEnumerable<object> objects)
        {
            // The query is deferred, so it runs and creates new CommunicationManager objects each
            // time the result is enumerated. Items that are not SerialPortModel, such as Modem
            // entries, are skipped.
            IEnumerable<CommunicationManager> list =
                from o in objects
                let port = o as SerialPortModel
                where port != null
                select new CommunicationManager
                {
                    // Numbers are written with the invariant culture. ComPortNumber takes the
                    // first run of digits in the port name: "COM12" splits on non-digits into ""
                    // and "12", which gives 12. A name with no digits gives null, and int.Parse
                    // then throws while the query is being enumerated.
                    BaudRate = port.PortSpeed.ToString(CultureInfo.InvariantCulture),
                    PortName = port.PortName,
                    FlowControl = port.PortFlowControl.ToString(),
                    Parity = port.PortParity.ToString(),
                    StopBits = port.PortStopBits.ToString(),
                    DataBits = port.PortDataBits.ToString(CultureInfo.InvariantCulture),
                    PortAddressByteNumber = port.PortAddressByteNumber,
                    ComPortNumber = int.Parse(System.Text.RegularExpressions.Regex.Split(port.PortName, @"\D+").Where(x => !string.IsNullOrEmpty(x)).FirstOrDefault())
                };

            return list;
        }

        /// <summary>
        /// Сохраняет параметры COM-порта.
        /// </summary>
        /// <param name="fileName">Имя файла в который сохраняются параметры.</param>
        /// <param name="commManager">Параметры COM-порта.</param>
        public static void SaveCommunicationSettings(string fileName, CommunicationManager commManager)
        {
            // Writes the element names that LoadCommunicationSettings reads; portAddressByteNumber
            // is always written, so a file saved here always contains it.
            var docSettings = new XDocument();
            docSettings.Add(
                new XElement("COM",
                             new XElement("baudRate", commManager.BaudRate),
                             new XElement("flowControl", commManager.FlowControl),
                             new XElement("parity", commManager.Parity),
                             new XElement("portName", commManager.PortName),
                             new XElement("stopBits", commManager.StopBits),
                             new XElement("dataBits", commManager.DataBits),
                             new XElement("portAddressByteNumber", commManager.PortAddressByteNumber)));
            docSettings.Save(fileName);
        }

        /// <summary>
        /// Загружает список модемов.
        /// </summary>
        /// <param name="document">XML-документ с описанием модемов и параметров COM-порта которые юбходимо загрузить.</param>
        /// <returns>Список загруженных модемов.</returns>
        private static List<object> LoadModemList(XDocument document)
        {
            // Returns an empty list, not null, when the document has no modemList element.
            var modemList = new List<object>();
            // Descendants searches the whole tree, so the element is found at any depth; only the
            // first match is read.
            var modems = document.Root.Descendants("modemList").FirstOrDefault();
            if (modems != null)
            {
                foreach (var el in modems.Elements())
                {
                    // Only the element name decides the type: "Port" becomes a SerialPortModel,
                    // and every other name, including the "Modem" written by Serialize, is read as
                    // a Modem.
                    if (el.Name == "Port")
                    {
                        var port = new SerialPortModel();
                        port.PortName = el.Element("portName").Value;
                        // int.Parse and Enum.Parse throw on text that is not a number or an exact
                        // member name. Enum.Parse here is case-sensitive and expects the names
                        // that Serialize wrote, such as "None" or "One".
                        port.PortSpeed = int.Parse(el.Element("baudRate").Value);

                        port.PortFlowControl = (Handshake) Enum.Parse(typeof (Handshake), el.Element("flowControl").Value);
                        port.PortParity = (Parity) Enum.Parse(typeof (Parity), el.Element("parity").Value);
                        port.PortStopBits = (StopBits) Enum.Parse(typeof (StopBits), el.Element("stopBits").Value);
                        port.PortDataBits = int.Parse(el.Element("dataBits").Value);
                        // This element is optional, as in LoadCommunicationSettings; if it is
                        // absent, the property keeps whatever value the new SerialPortModel has.
                        var portAddressByteElement = el.Element("portAddressByteNumber");
                        if (portAddressByteElement != null)
                        {
                            port.PortAddressByteNumber = int.Parse(portAddressByteElement.Value);
                        }
                        modemList.Add(port);
                    }
                    else
                    {
                        var modem = new Modem();
                        // Every Modem field element is required: a missing one makes Element
                        // return null and .Value throw, which LoadData turns into an empty result.
                        modem.IpAddress = el.Element("IpAdress").Value;
                        modem.Name = el.Element("name").Value;

                        // Any role text other than the Server or Client names, including a
                        // misspelled one, is read as Role.Port.
                        var role = el.Element("role").Value;
                        if (role == Role.Server.ToString())
                        {
                            modem.Role = Role.Server;
                        }
                        else if (role == Role.Client.ToString())
                        {
                            modem.Role = Role.Client;
                        }
                        else
                        {
                            modem.Role = Role.Port;
                        }
                        modem.ServerPort = el.Element("serverPort").Value;
                        modem.NetworkSettings.Apn = el.Element("APN").Value;
                        modem.NetworkSettings.Login = el.Element("Login").Value;
                        modem.NetworkSettings.Password = el.Element("Password").Value;
                        modem.SimCardSettings.PinCode = el.Element("PinCode").Value;
                        modem.SimCardSettings.TelNumber = el.Element("TelNumber").Value;
                        // Each child of connectedDevices adds its text, and the child names are
                        // not checked, so the "device" elements from Serialize are accepted along
                        // with any other name.
                        foreach (var device in el.Element("connectedDevices").Elements())
                        {
                            modem.ConnectedDevices.Add(device.Value);
                        }
                        modem.ModemSettings.Address = int.Parse(el.Element("ModemSettingsAddress").Value);
                        modem.ModemSettings.DataBit = int.Parse(el.Element("ModemSettingsDataBit").Value);
                        modem.ModemSettings.Parity = (Parity)Enum.Parse(typeof(Parity), el.Element("ModemSettingsParity").Value);
                        modem.ModemSettings.Speed = int.Parse(el.Element("ModemSettingsSpeed").Value);
                        modem.ModemSettings.StopBit = (StopBits)Enum.Parse(typeof(StopBits), el.Element("ModemSettingsStopBits").Value);
                        // DateTime.Parse uses the current culture on text that XElement wrote in
                        // XML round-trip form.
                        modem.ModemDateTime = DateTime.Parse(el.Element("DateTime").Value);
                        modem.NetworkMode = (Modem.NetMode)Enum.Parse(typeof(Modem.NetMode), el.Element("NetworkMode").Value);
                        modem.DOState = (Modem.DState)Enum.Parse(typeof(Modem.DState), el.Element("DOState").Value);
                        modem.TimeSettings.NTPP = el.Element("ntpp").Value;
                        modem.TimeSettings.NTPS = el.Element("ntps").Value;
                        modem.EmailSettings.emailAddressBook = el.Element("emailAddressBook").Value;
                        modem.EmailSettings.EmailSchedule = el.Element("EmailSchedule").Value;

                        modemList.Add(modem);
                    }
                }
            }
            return modemList;
        }

        /// <summary>
        /// Загружает параметры Proxy - сервера.
        /// </summary>
        /// <param name="document">XML-документ с описанием параметров которые необходимо загрузить.</param>
        /// <returns>Параметры Proxy -сервера.</returns>
        private static ProxySettings LoadProxySettings(XDocument document)
        {
            // If there is no ProxySettings element, proxy is null and the next line throws; when
            // called from LoadData, this resets both outputs.
            var proxySettings = new ProxySettings();
            var proxy = document.Root.Descendants("ProxySettings").FirstOrDefault();
            proxySettings.ProxyName = proxy.Element("proxyName").Value;
            proxySettings.ProxyPort = proxy.Element("proxyPort").Value;
            // XElement writes the bool as "true" or "false", and bool.Parse accepts either case.
            proxySettings.UseProxy = bool.Parse(proxy.Element("proxyUse").Value);
            return proxySettings;
        }

        /// <summary>
        /// Сериализует Proxy- сервер в формат XDocument.
        /// </summary>
        /// <param name="document">Документ в формат XDocument.</param>
        /// <param name="proxySettings">Параметры Proxy -сервера.</param>
        private static void Serialize(XDocument document, ProxySettings proxySettings)
        {
            // These element names are the ones LoadProxySettings reads.
            var node = new XElement("ProxySettings",
                                      new XElement("proxyName", proxySettings.ProxyName),
                                      new XElement("proxyPort", proxySettings.ProxyPort),
                                      new XElement("proxyUse", proxySettings.UseProxy)
                                  );
            // Appends to the root that SaveData created.
            document.Root.Add(node);
        }

        /// <summary>
        /// Сериализует список модемов в формат XDocument.
        /// </summary>
        /// <param name="document">Документ в формат XDocument.</param>
        /// <param name="modemList">Список модемов.</param>
        private static void Serialize(XDocument document, IList<object> modemList)
        {
            // All items go under one modemList element in list order, and LoadModemList preserves
            // that order.
            var node = new XElement("modemList");
            foreach (var selectedItem in modemList)
            {
                // Each item is tested as a Modem first; any other item is taken as a
                // SerialPortModel.
                var modem = selectedItem as Modem;
                if (modem != null)
                {
                    // The spelling IpAdress is part of the file format and must match the name
                    // LoadModemList reads. Enum values are written through ToString, which gives
                    // their member names.
                    var modemNode = new XElement("Modem",
                                       new XElement("IpAdress", modem.IpAddress),
                                       new XElement("name", modem.Name),
                                       new XElement("role", modem.Role.ToString()),
                                       new XElement("serverPort", modem.ServerPort),
                                       new XElement("APN", modem.NetworkSettings.Apn),
                                       new XElement("Login", modem.NetworkSettings.Login),
                                       new XElement("Password", modem.NetworkSettings.Password),
                                       new XElement("PinCode", modem.SimCardSettings.PinCode),
                                       new XElement("TelNumber", modem.SimCardSettings.TelNumber),
                                       new XElement("ModemSettingsAddress", modem.ModemSettings.Address),
                                       new XElement("ModemSettingsDataBit", modem.ModemSettings.DataBit),
                                       new XElement("ModemSettingsParity", modem.ModemSettings.Parity),
                                       new XElement("ModemSettingsSpeed", modem.ModemSettings.Speed),
                                       new XElement("ModemSettingsStopBits", modem.ModemSettings.StopBit),
                                       new XElement("DateTime", modem.ModemDateTime),   
                                       new XElement("NetworkMode", modem.NetworkMode),
                                       new XElement("DOState", modem.DOState),   
                                       new XElement("ntpp", modem.TimeSettings.NTPP),
                                       new XElement("ntps", modem.TimeSettings.NTPS),
                                       new XElement("emailAddressBook", modem.EmailSettings.emailAddressBook),
                                       new XElement("EmailSchedule", modem.EmailSettings.EmailSchedule)
                                   );
                    // Device strings go into separate device children after all scalar fields; the
                    // reader looks them up by name, so their position inside Modem does not
                    // matter.
                    var connectedDevicesNode = new XElement("connectedDevices");
                    foreach (var t in modem.ConnectedDevices)
                    {
                        connectedDevicesNode.Add(new XElement("device", t));
                    }
                    modemNode.Add(connectedDevicesNode);
                    node.Add(modemNode);
                }
                else
                {
                    var port = selectedItem as SerialPortModel;
                    // Uses the same element names as the single-port COM file, nested here once
                    // per entry.
                    var portNode = new XElement("Port",
                                    new XElement("portName", port.PortName),
                                    new XElement("baudRate", port.PortSpeed),
                                    new XElement("flowControl", port.PortFlowControl),
                                    new XElement("parity", port.PortParity),
                                    new XElement("stopBits", port.PortStopBits),
                                    new XElement("dataBits", port.PortDataBits),
                                    new XElement("portAddressByteNumber", port.PortAddressByteNumber)
                                   );
                    node.Add(portNode);
                }
            }
            // The list element is added even when it is empty, so reloading gives an empty list
            // through the normal path.
            document.Root.Add(node);
        }
    }
}
