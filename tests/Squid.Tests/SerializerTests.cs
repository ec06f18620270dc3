/*
 * Round-trips device lists, proxy settings and COM settings through CommonSerializer files in a
 * per-test temp folder, and checks how missing, truncated and older-format files load. DeviceList
 * builds one server modem, one serial port and one client modem with distinctive values.
 * RouterTests also uses DeviceList, so its values drive the AT commands expected there.
 * CreateCommManagers is checked to make one CommunicationManager per serial port model. A pty
 * checks that a manager built from plain strings opens its port.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.IO.Ports;
using System.Linq;
using TalveVio;
using Xunit;

namespace Squid.Tests
{
    public class SerializerTests : IDisposable
    {
        /// <summary>
        /// A GUID-named folder keeps repeated or parallel runs apart; Dispose deletes it with
        /// everything in it.
        /// </summary>
        private readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;

        public void Dispose()
        {
            Directory.Delete(dir, true);
        }

        /// <summary>
        /// Callers depend on the order: index 0 is the server, 1 the port and 2 the client.
        /// </summary>
        internal static List<object> DeviceList()
        {
            var server = new Modem { Name = "server", Role = Role.Server, ServerPort = "5000", IpAddress = "0" };
            server.SimCardSettings.TelNumber = "380501112233";
            server.NetworkSettings.Login = "admin";
            // The "&" checks that the password survives XML escaping.
            server.NetworkSettings.Password = "p&ss";
            var port = new SerialPortModel { PortName = "COM7", PortSpeed = 9600, PortParity = Parity.Even, PortStopBits = StopBits.Two, PortFlowControl = Handshake.None, PortDataBits = 7, PortAddressByteNumber = 2 };
            // The DateTime, the enum values and the Cyrillic-named enum member check that each
            // kind of value survives the round trip.
            var client = new Modem { Name = "client", Role = Role.Client, ModemDateTime = new DateTime(2020, 5, 6, 7, 8, 9), NetworkMode = Modem.NetMode.On, DOState = Modem.DState.Все_выключены };
            client.SimCardSettings.TelNumber = "380671234567";
            client.SimCardSettings.PinCode = "1234";
            client.NetworkSettings.Apn = "internet";
            client.NetworkSettings.Login = "user";
            client.NetworkSettings.Password = "pw";
            client.ConnectedDevices.AddRange(new[] { "1", "17" });
            client.ModemSettings.Address = 5;
            client.ModemSettings.DataBit = 7;
            client.ModemSettings.Parity = Parity.Odd;
            client.ModemSettings.Speed = 19200;
            client.ModemSettings.StopBit = StopBits.Two;
            client.TimeSettings.NTPP = "3";
            client.TimeSettings.NTPS = "pool.ntp.org";
            client.EmailSettings.emailAddressBook = "a@b.c";
            client.EmailSettings.EmailSchedule = "1";
            return new List<object> { server, port, client };
        }

        [Fact]
        public void DeviceListRoundTrip()
        {
            var file = Path.Combine(dir, "list.xml");
            // The proxy settings go into the same file as the list and come back through a ref
            // parameter.
            CommonSerializer.SaveData(file, DeviceList(), new ProxySettings { ProxyName = "proxy", ProxyPort = "3128", UseProxy = true });
            List<object> list = null;
            ProxySettings proxy = null;
            CommonSerializer.LoadData(file, ref list, ref proxy);

            // Types and order come back as saved.
            Assert.Equal(new[] { typeof(Modem), typeof(SerialPortModel), typeof(Modem) }, list.Select(o => o.GetType()));
            var server = (Modem)list[0];
            Assert.Equal(new object[] { "server", Role.Server, "5000", "380501112233", "admin", "p&ss" },
                new object[] { server.Name, server.Role, server.ServerPort, server.SimCardSettings.TelNumber, server.NetworkSettings.Login, server.NetworkSettings.Password });
            var port = (SerialPortModel)list[1];
            Assert.Equal(new object[] { "COM7", 9600, Parity.Even, StopBits.Two, Handshake.None, 7, 2 },
                new object[] { port.PortName, port.PortSpeed, port.PortParity, port.PortStopBits, port.PortFlowControl, port.PortDataBits, port.PortAddressByteNumber });
            var c = (Modem)list[2];
            Assert.Equal(new object[] { "client", Role.Client, new DateTime(2020, 5, 6, 7, 8, 9), Modem.NetMode.On, Modem.DState.Все_выключены, "380671234567", "1234", "internet", "user", "pw",
                    5, 7, Parity.Odd, 19200, StopBits.Two, "3", "pool.ntp.org", "a@b.c", "1" },
                new object[] { c.Name, c.Role, c.ModemDateTime, c.NetworkMode, c.DOState, c.SimCardSettings.TelNumber, c.SimCardSettings.PinCode, c.NetworkSettings.Apn, c.NetworkSettings.Login, c.NetworkSettings.Password,
                    c.ModemSettings.Address, c.ModemSettings.DataBit, c.ModemSettings.Parity, c.ModemSettings.Speed, c.ModemSettings.StopBit, c.TimeSettings.NTPP, c.TimeSettings.NTPS, c.EmailSettings.emailAddressBook, c.EmailSettings.EmailSchedule });
            Assert.Equal(new[] { "1", "17" }, c.ConnectedDevices);
            Assert.Equal(new object[] { "proxy", "3128", true }, new object[] { proxy.ProxyName, proxy.ProxyPort, proxy.UseProxy });
        }

        [Fact]
        public void MissingFileGivesNullsBrokenFileGivesEmpty()
        {
            List<object> list = new List<object>();
            ProxySettings proxy = new ProxySettings();
            // A missing file sets both refs to null, replacing the non-null values passed in.
            CommonSerializer.LoadData(Path.Combine(dir, "none.xml"), ref list, ref proxy);
            Assert.Null(list);
            Assert.Null(proxy);

            var broken = Path.Combine(dir, "broken.xml");
            File.WriteAllText(broken, "<configuration><modemList>");
            // A truncated file raises no exception; it gives an empty list and a proxy whose name
            // is the empty string.
            CommonSerializer.LoadData(broken, ref list, ref proxy);
            Assert.Empty(list);
            Assert.Equal("", proxy.ProxyName);
        }

        [Fact]
        public void ComSettingsRoundTripAndOldFile()
        {
            // Uses the same file name the configurator tests save COM settings under.
            var file = Path.Combine(dir, "com_settigns.tmp");
            var saved = new CommunicationManager { PortName = "/dev/ttyS3", BaudRate = "9600", Parity = "Even", StopBits = "Two", DataBits = "7", FlowControl = "None", PortAddressByteNumber = 3 };
            CommonSerializer.SaveCommunicationSettings(file, saved);
            CommunicationManager loaded;
            CommonSerializer.LoadCommunicationSettings(file, out loaded);
            Assert.Equal(new object[] { "/dev/ttyS3", "9600", "Even", "Two", "7", "None", 3 },
                new object[] { loaded.PortName, loaded.BaudRate, loaded.Parity, loaded.StopBits, loaded.DataBits, loaded.FlowControl, loaded.PortAddressByteNumber });

            // A file with no PortAddressByteNumber element still loads, and that field falls back
            // to 0.
            File.WriteAllText(file, "<COM><baudRate>1200</baudRate><flowControl>None</flowControl><parity>None</parity><portName>COM2</portName><stopBits>One</stopBits><dataBits>8</dataBits></COM>");
            CommonSerializer.LoadCommunicationSettings(file, out loaded);
            Assert.Equal(new object[] { "COM2", "1200", 0 }, new object[] { loaded.PortName, loaded.BaudRate, loaded.PortAddressByteNumber });
        }

        [Fact]
        public void CreateCommManagersMakesOnePerPort()
        {
            var list = DeviceList();
            // This port sets only its name and speed, so its other fields show the model's
            // defaults.
            list.Add(new SerialPortModel { PortName = "/dev/ttyUSB12", PortSpeed = 115200 });
            var managers = CommonSerializer.CreateCommManagers(list).ToList();
            // The number comes from the trailing digits of the port name: COM7 gives 7 and
            // /dev/ttyUSB12 gives 12.
            Assert.Equal(new[] { 7, 12 }, managers.Select(m => m.ComPortNumber));
            Assert.Equal(new[] { "9600", "115200" }, managers.Select(m => m.BaudRate));
            // The unset model gives RequestToSend and None, while the fixture's port keeps
            // Handshake.None and Even parity.
            Assert.Equal(new[] { "None", "RequestToSend" }, managers.Select(m => m.FlowControl));
            Assert.Equal(new[] { "Even", "None" }, managers.Select(m => m.Parity));
            // Only SerialPortModel items make managers; the modems in the list make none.
            Assert.Equal(2, managers[0].PortAddressByteNumber);
        }

        [Fact]
        public void DesignerConstructedManagerOpensItsPort()
        {
            using (var pty = new PtyPair(12, false))
            {
                // Uses the constructor that takes the port settings as strings, then checks that
                // the port really opens on the pty.
                var manager = new CommunicationManager(pty.Port, "9600", "None", "One", "8");
                Assert.True(manager.OpenPort());
                manager.ClosePort();
            }
        }
    }
}
