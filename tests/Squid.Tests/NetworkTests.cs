/*
 * Checks the network helpers with fixed inputs. Both ModbusPacketInfo classes must agree on
 * request and reply sizes, and DDNS registration URLs must escape their values. A server list read
 * from XML must feed a CyclicCollection that wraps round.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using QuasaVex;
using QuasaVex.Network;
using Xunit;

namespace Squid.Tests
{
    public class NetworkTests
    {
        /// <summary>
        /// Each row is a frame, its expected request size and its reply size. For function 3 asking
        /// for 3 registers, the reply is address, function and byte count, plus 6 data bytes and 2
        /// check bytes: 11 in all. For function 16 with byte count 4, the request is 7 + 4 + 2 =
        /// 13. A three-byte frame still gets request size 8 but reply 0, and a two-byte frame gets
        /// 0 for both.
        /// </summary>
        public static readonly object[][] Packets =
        {
            new object[] { new byte[] { 1, 3, 0, 0, 0, 3, 0, 0 }, 8, 11 },
            new object[] { new byte[] { 1, 6, 0, 1, 0, 9, 0, 0 }, 8, 8 },
            new object[] { new byte[] { 1, 16, 0, 1, 0, 2, 4, 0, 0, 0, 0, 0, 0 }, 13, 8 },
            new object[] { new byte[] { 1, 16, 0, 1, 0, 1, 2, 0, 0, 0, 0 }, 11, 8 },
            new object[] { new byte[] { 1, 80, 0, 1, 0, 0, 0, 0 }, 8, 7 },
            new object[] { new byte[] { 1, 99, 0, 1, 0, 0, 0, 0 }, 8, ModbusPacketInfo.UNKNOWN_FUNCTION },
            new object[] { new byte[] { 1, 3, 0 }, 8, 0 },
            new object[] { new byte[] { 1, 3 }, 0, 0 },
        };

        [Theory]
        [MemberData(nameof(Packets))]
        public void ModbusPacketSizes(byte[] frame, int request, int reply)
        {
            var quasa = new ModbusPacketInfo();
            var status = new ClientsStatus.Network.ModbusPacketInfo();
            Assert.Equal(new[] { request, reply, request, reply },
                new[] { quasa.GetRequestPacketSize(frame, frame.Length), quasa.GetResponsePacketSize(frame, frame.Length),
                        status.GetRequestPacketSize(frame, frame.Length), status.GetResponsePacketSize(frame, frame.Length) });
        }

        [Fact]
        public void DdnsRequestEscapesValues()
        {
            // "+" becomes %2B, the space %20 and "&" %26, and the null password becomes an empty
            // value.
            Assert.Equal("http://127.0.0.1:8081/reg?telnumber=%2B380%20501&user=a%26b&password=&port=5000",
                DDNSRequestCreator.CreateRequestExt("http://127.0.0.1:8081/reg", "+380 501", "a&b", null, "5000"));
        }

        [Fact]
        public void ServerListLoadsAndCycles()
        {
            var file = Path.GetTempFileName();
            File.WriteAllText(file, "<Settings><ServerList><Server name='http://a/' ip='127.0.0.1' port='1'/><Server name='http://b/' ip='127.0.0.2' port='2'/></ServerList></Settings>");
            var list = new ConnectionServerList();
            // Load is non-public, so it is called by reflection with the file path.
            typeof(ConnectionServerList).GetMethod("Load", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(list, new object[] { file });
            File.Delete(file);

            var settings = list.GetConnectionSettings().ToList();
            Assert.Equal(new[] { "http://a/", "http://b/" }, settings.Select(s => s.Name));
            Assert.Equal(new[] { "127.0.0.2", "2" }, new[] { settings[1].Ip, settings[1].Port });
            var cyclic = new CyclicCollection<ConnectionSetting>(settings);
            // The third call wraps back to the first item.
            Assert.Equal(new[] { "http://a/", "http://b/", "http://a/" }, new[] { cyclic.GetItem().Name, cyclic.GetItem().Name, cyclic.GetItem().Name });
            Assert.Throws<InvalidOperationException>(() => new CyclicCollection<ConnectionSetting>(new ConnectionSetting[0]));
        }
    }
}
