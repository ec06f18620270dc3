/*
 * Checks the two converters that turn the configurator's device list into a client database, and
 * the status database's lookups by telephone number, IP address and device number. The first test
 * appends a port and a client to the shared device list. The second feeds only the modems and
 * reads the messages shown along the way. The third fills a status database by hand.
 */
using System.Collections.Generic;
using System.Linq;
using ClientDB;
using TalveVio;
using Xunit;

namespace Squid.Tests
{
    public class ClientsTests
    {
        [Fact]
        public void ConverterTiesClientsToThePortBeforeThem()
        {
            // The shared list already has COM7 ahead of the client named client. The port and
            // modem added here follow it, so second is tied to COM9.
            var list = SerializerTests.DeviceList();
            var second = new Modem { Name = "second", Role = Role.Client };
            second.SimCardSettings.TelNumber = "222";
            // This converter drops the unparsable "x" without a message, so only 4 reaches
            // DeviceNumbers. The configurator converter in the next test reports such an entry
            // instead.
            second.ConnectedDevices.AddRange(new[] { "x", "4" });
            list.Add(new SerialPortModel { PortName = "COM9" });
            list.Add(second);

            var db = new ViewModelToServerModelConverter().Convert(list);

            // A miss looks different for each key: a telephone number gives null, and a device
            // number gives an empty sequence.
            var client = db.Find("380671234567");
            Assert.Equal(new object[] { "client", 7 }, new object[] { client.Name, client.ComPortNumber });
            Assert.Equal(new[] { 1, 17 }, client.DeviceNumbers);
            // The port number comes from the port name's digits, so "COM9" gives 9.
            Assert.Equal(9, db.Find("222").ComPortNumber);
            Assert.Equal(new[] { 4 }, db.Find("222").DeviceNumbers);
            Assert.Equal(new[] { "client" }, db.Find(17).Select(c => c.Name));
            Assert.Null(db.Find("380501112233"));
            Assert.Empty(db.Find(99));
            // A fresh IpAddr with equal Ip and Port finds the client, so IP lookup compares
            // values, not instances.
            db.Find("222").IpAddress = new IpAddr { Ip = "10.0.0.1", Port = "5" };
            Assert.Equal("second", db.Find(new IpAddr { Ip = "10.0.0.1", Port = "5" }).Name);
        }

        [Fact]
        public void ConfiguratorConverterTellsOfABadDeviceAndLeavesOutAClientWithoutNumber()
        {
            var modems = SerializerTests.DeviceList().OfType<Modem>().ToList();
            modems[1].ConnectedDevices.Add("x");
            modems.Add(new Modem { Name = "nonumber" });
            // Declared outside the lambda so the converted database can be read after the dialogs
            // are answered.
            ClientsStatus.DB.ClientsDatabase db = null;
            // Both message boxes are answered with OK. The returned texts come in order: the bad
            // device number first, then the client without a telephone number.
            var seen = Gui.Answer(() => db = new SquidConfigurator2.ViewModelToServerModelConverter().Convert(modems), "OK", "OK");
            Assert.Equal(2, seen.Count);
            Assert.Contains("Неправильний формат номера устройства", seen[0]);
            Assert.Contains("Номер телефона не задан", seen[1]);
            // Only the client with a number reaches the database, and its device list keeps 1 and
            // 17 without the bad entry.
            Assert.Equal(new[] { "client" }, db.ClientsDB.Select(c => c.Name));
            Assert.Equal(new[] { 1, 17 }, db.ClientsDB[0].DeviceNumbers);
        }

        [Fact]
        public void StatusDatabaseFinds()
        {
            var db = new ClientsStatus.DB.ClientsDatabase();
            var addr = new ClientsStatus.DB.IpAddr { Ip = "10.0.0.1" };
            db.AddClient(new ClientsStatus.DB.Client { Name = "a", TelNumber = "1", IpAddress = addr, DeviceNumbers = { 3, 4 } });
            // Both clients share number 1 and device 4, and each of these finds returns a, the one
            // added first.
            db.AddClient(new ClientsStatus.DB.Client { Name = "b", TelNumber = "1", DeviceNumbers = { 4 } });
            Assert.Equal("a", db.Find("1").Name);
            Assert.Equal("a", db.Find(addr).Name);
            // A separate IpAddr with the same Ip still matches a.
            Assert.Equal("a", db.Find(new ClientsStatus.DB.IpAddr { Ip = "10.0.0.1" }).Name);
            Assert.Null(db.Find(new ClientsStatus.DB.IpAddr { Ip = "10.0.0.2" }));
            Assert.Equal("a", db.Find(4).Name);
            Assert.Null(db.Find(5));
        }
    }
}
