/*
 * Runs the Lanrovio service from the test build folder and checks it through its files, its TCP
 * port and its serial port. Start-up, client listing and stop go through mono-service, which
 * writes a lock file holding a process id and a log that the tests poll. The bridge tests instead
 * load the runtime in a separate AppDomain through ServiceDomain and feed frames to its port
 * handler directly. Modems are TCP clients that first send a phone number, a local Python HTTP
 * script plays the DDNS host, and socat pty pairs serve as serial ports. Dispose kills the service
 * through its lock file and every process Run started.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.IO.Ports;
using System.Linq;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using QuasaVex;
using TalveVio;
using Xunit;

namespace Squid.Tests
{
    /// <summary>
    /// The Lanrovio service from its build folder (the tests' output): under mono-service for
    /// start, clients and stop; in a domain of its own, whose entry assembly is the service, for
    /// the bridge, since Mono never raises SerialPort.DataReceived and the test hands the frame on.
    /// </summary>
    public class ServiceTests : IDisposable
    {
        /// <summary>
        /// The tests' output folder, which also holds the service exe and the files it reads and
        /// writes.
        /// </summary>
        internal static readonly string Bin = Path.GetDirectoryName(typeof(ServiceTests).Assembly.Location);
        /// <summary>
        /// The stubs folder is found by walking up from Bin to the first ancestor that contains
        /// one.
        /// </summary>
        internal static readonly string Stubs = FindStubs();
        /// <summary>
        /// The only number the saved client modem has, so a modem sending it counts as known.
        /// </summary>
        private const string Client = "380500000002";
        private readonly string log = Path.Combine(Bin, "LanrovioService.log");
        private readonly string lockFile = Path.Combine(Bin, "lanrovio.lock");
        private readonly string ddnsLog = Path.Combine(Bin, "ddns.log");
        private readonly List<Process> processes = new List<Process>();

        private static string FindStubs()
        {
            var dir = new DirectoryInfo(Bin);
            while (!Directory.Exists(Path.Combine(dir.FullName, "stubs")))
            {
                dir = dir.Parent;
            }
            return Path.Combine(dir.FullName, "stubs");
        }

        public void Dispose()
        {
            if (File.Exists(lockFile))
            {
                // The lock file holds the service's process id. kill signals that process, and the
                // wait gives it time to delete the lock on its way out.
                Run("kill", File.ReadAllText(lockFile).Trim()).WaitForExit();
                WaitFor(() => !File.Exists(lockFile));
            }
            // Processes that have already exited throw on Kill; that exception is ignored.
            processes.ForEach(p => { try { p.Kill(); } catch (Exception) { } });
        }

        internal Process Run(string file, string args)
        {
            var info = new ProcessStartInfo(file, args) { UseShellExecute = false, WorkingDirectory = Bin };
            // Each started process gets Mono's MONO_IOMAP setting, so Windows-style file paths in
            // the service map onto Linux ones.
            info.EnvironmentVariables["MONO_IOMAP"] = "all";
            var process = Process.Start(info);
            processes.Add(process);
            return process;
        }

        /// <summary>
        /// Checks the condition at least once, then every 100 ms until it holds or the time runs
        /// out. It returns false on timeout so callers can assert on it.
        /// </summary>
        internal static bool WaitFor(Func<bool> condition, int seconds = 15)
        {
            var end = DateTime.Now.AddSeconds(seconds);
            while (!condition())
            {
                if (DateTime.Now > end)
                    return false;
                Thread.Sleep(100);
            }
            return true;
        }

        private static string Read(string file)
        {
            try
            {
                // Sharing read, write and delete lets the file be read while the service still has
                // it open.
                using (var stream = new FileStream(file, FileMode.Open, FileAccess.Read, FileShare.ReadWrite | FileShare.Delete))
                    return new StreamReader(stream).ReadToEnd();
            }
            catch (IOException)
            {
                // A missing or locked file reads as empty, so polling can start before the service
                // writes the file.
                return "";
            }
        }

        private static string Clients()
        {
            return Read(Path.Combine(Bin, "clients.xml"));
        }

        private static void SaveDevices(int serverPort, string portName)
        {
            var server = new Modem { Name = "server", Role = Role.Server, ServerPort = serverPort.ToString(), IpAddress = "0" };
            server.SimCardSettings.TelNumber = "380500000001";
            server.NetworkSettings.Login = "admin";
            server.NetworkSettings.Password = "p&ss";
            var client = new Modem { Name = "client", Role = Role.Client };
            client.SimCardSettings.TelNumber = Client;
            // The client serves Modbus address 5, so frames starting with 5 go to it and others do
            // not.
            client.ConnectedDevices.Add("5");
            var port = new SerialPortModel { PortName = portName, PortSpeed = 9600, PortFlowControl = Handshake.None, PortAddressByteNumber = 1 };
            CommonSerializer.SaveData(Path.Combine(Bin, "auto_save.tmp.xml"), new List<object> { server, port, client }, new ProxySettings());
        }

        private void StartDdns()
        {
            File.Delete(ddnsLog);
            Run("python3", "\"" + Path.Combine(Stubs, "http_standin.py") + "\" 8088 \"" + ddnsLog + "\"");
            Assert.True(WaitFor(() => Connects(8088)));
        }

        private void StartService(string logged = "Awaiting modem connection")
        {
            File.Delete(log);
            // The launcher process is waited for. The log is then polled for the given text, which
            // marks how far start-up got.
            Run("mono-service", "-l:\"" + lockFile + "\" -d:\"" + Bin + "\" LanrovioWindowsService.exe").WaitForExit();
            Assert.True(WaitFor(() => Read(log).Contains(logged)));
        }

        private static bool Connects(int port)
        {
            try
            {
                using (new TcpClient("127.0.0.1", port))
                    return true;
            }
            catch (SocketException)
            {
                return false;
            }
        }

        internal static TcpClient Modem(int port, string number)
        {
            var modem = new TcpClient("127.0.0.1", port);
            // The modem's first bytes are its phone number; in ASCII each char is one byte, so
            // number.Length is the byte count.
            modem.GetStream().Write(System.Text.Encoding.ASCII.GetBytes(number), 0, number.Length);
            return modem;
        }

        [Fact]
        public void StartListensAndRegistersWithDdns()
        {
            StartDdns();
            SaveDevices(15101, "/tmp/squid-none/ttyS1");
            StartService("Connection OK");
            Assert.True(Connects(15101));
            // The DDNS request carries the server's number, its login, the escaped password and
            // the listening port.
            Assert.Contains("GET /ddns?telnumber=380500000001&user=admin&password=p%26ss&port=15101 ", Read(ddnsLog));
        }

        [Fact]
        public void StartWithoutDdnsStillListens()
        {
            SaveDevices(15102, "/tmp/squid-none/ttyS1");
            StartService("Work without connection to hosting");
            Assert.True(Connects(15102));
        }

        [Fact]
        public void EmptyOrMissingDeviceListStopsStartUp()
        {
            CommonSerializer.SaveData(Path.Combine(Bin, "auto_save.tmp.xml"), new List<object>(), new ProxySettings());
            StartService("ERROR Invalid network configuration or configuration file is empty");
            Assert.True(WaitFor(() => !File.Exists(lockFile)));

            File.Delete(Path.Combine(Bin, "auto_save.tmp.xml"));
            StartService("ERROR");
            Assert.DoesNotContain("Start server", Read(log));
        }

        [Fact]
        public void KnownModemIsListedUnknownClosed()
        {
            // A clients.xml left in place must be removed when the service starts.
            File.WriteAllText(Path.Combine(Bin, "clients.xml"), "<List><Clients><Client tel=\"380509999999\"/></Clients></List>");
            SaveDevices(15103, "/tmp/squid-none/ttyS1");
            StartService();
            Assert.False(File.Exists(Path.Combine(Bin, "clients.xml")));

            using (var known = Modem(15103, Client))
            using (var unknown = Modem(15103, "380501234567"))
            {
                Assert.True(WaitFor(() => Clients().Contains("tel=\"" + Client + "\"")));
                unknown.ReceiveTimeout = 5000;
                // A read of 0 bytes means the service closed the unknown modem's connection; the
                // 5-second timeout bounds the wait.
                Assert.Equal(0, unknown.GetStream().Read(new byte[1], 0, 1));
                Assert.DoesNotContain("380501234567", Clients());
            }
        }

        internal static byte[] ReadBytes(Func<byte[], int, int, int> read, int count)
        {
            var data = new byte[count];
            // Loops until count bytes are in, since a single read may return fewer. A read of 0
            // fails the test rather than looping forever.
            for (int got = 0; got < count; )
            {
                int n = read(data, got, count - got);
                Assert.True(n > 0);
                got += n;
            }
            return data;
        }

        [Fact]
        public void ModbusFrameGoesToTheModemAndItsReplyToThePort()
        {
            using (var pty = new PtyPair(3))
            {
                var peer = pty.Peer;
                SaveDevices(15105, pty.Port);
                var service = ServiceDomain.Create();
                using (var modem = Modem(15105, Client))
                {
                    Assert.True(WaitFor(() => Clients().Contains(Client)));
                    var stream = modem.GetStream();
                    modem.ReceiveTimeout = 5000;
                    var request = new byte[] { 5, 3, 0, 0, 0, 2, 0xC4, 0x0B };
                    service.Frame(request);
                    // The modem gets the 8 request bytes plus one more byte that the service adds.
                    var sent = ReadBytes(stream.Read, 9);
                    Assert.Equal(request, sent.Take(8));

                    // The reply ends with that added byte echoed back. Only the first 9 bytes
                    // reach the port, so the service strips the added byte.
                    var reply = new byte[] { 5, 3, 4, 0, 1, 0, 2, 0x2A, 0x32, sent[8] };
                    stream.Write(reply, 0, reply.Length);
                    Assert.Equal(reply.Take(9), ReadBytes(peer.Read, 9));

                    // Address 9 belongs to no client, so nothing reaches the modem within the
                    // 1-second poll.
                    service.Frame(new byte[] { 9, 3, 0, 0, 0, 1, 0, 0 });
                    Assert.False(modem.Client.Poll(1000000, SelectMode.SelectRead));
                }
                service.Stop();
            }
        }

        [Fact]
        public void ModemThatWentAwayIsDropped()
        {
            using (var pty = new PtyPair(4))
            {
                SaveDevices(15106, pty.Port);
                var service = ServiceDomain.Create();
                using (var modem = Modem(15106, Client))
                {
                    Assert.True(WaitFor(() => Clients().Contains(Client)));
                }
                // Frames are sent again and again until the service notices the closed connection
                // and drops the client from clients.xml.
                Assert.True(WaitFor(() =>
                {
                    service.Frame(new byte[] { 5, 3, 0, 0, 0, 2, 0xC4, 0x0B });
                    return !Clients().Contains(Client);
                }));
                service.Stop();
            }
        }

        [Fact]
        public void RestartForgetsTheClientsBefore()
        {
            using (var pty = new PtyPair(11))
            {
                SaveDevices(15107, pty.Port);
                var service = ServiceDomain.Create();
                using (var modem = Modem(15107, Client))
                {
                    Assert.True(WaitFor(() => Clients().Contains(Client)));
                    service.Restart();
                    // Restarting the server deletes clients.xml, so clients listed before the
                    // restart are forgotten.
                    Assert.False(File.Exists(Path.Combine(Bin, "clients.xml")));
                    using (var again = Modem(15107, Client))
                    {
                        Assert.True(WaitFor(() => Clients().Contains(Client)));
                        // The pause lets any duplicate entry appear before the file is checked for
                        // exactly one Client.
                        Thread.Sleep(500);
                        Assert.Single(System.Xml.Linq.XDocument.Parse(Clients()).Descendants("Client"));
                    }
                }
                service.Stop();
            }
        }

        [Fact]
        public void StopWritesItsMessage()
        {
            SaveDevices(15104, "/tmp/squid-none/ttyS1");
            StartService();
            Assert.True(Connects(15104));
            // Dispose here stops the service through its lock file. xUnit calls Dispose again
            // later, when the lock file is already gone.
            Dispose();
            Assert.Contains("Service stopped", Read(log));
            Assert.False(Connects(15104));
        }
    }

    /// <summary>
    /// The service's runtime in a domain whose entry assembly is the service exe, as under
    /// mono-service: its files are read and written beside that exe.
    /// </summary>
    public class ServiceDomain : MarshalByRefObject
    {
        private object runtime;

        public static ServiceDomain Create()
        {
            // The new domain's base folder is Bin, so the service's assemblies load from there.
            var domain = AppDomain.CreateDomain("service", null, new AppDomainSetup { ApplicationBase = ServiceTests.Bin });
            try
            {
                // Sets the domain's entry assembly; console mode then stops at kernel32, which Linux lacks.
                domain.ExecuteAssembly(Path.Combine(ServiceTests.Bin, "LanrovioWindowsService.exe"), new[] { "/app" });
            }
            catch (EntryPointNotFoundException)
            {
            }
            // Creates a ServiceDomain inside the new domain and returns a proxy to it. Start and
            // all later calls therefore run there, where the runtime's files resolve beside the
            // service exe.
            var service = (ServiceDomain)domain.CreateInstanceAndUnwrap(typeof(ServiceDomain).Assembly.FullName, typeof(ServiceDomain).FullName);
            service.Start();
            return service;
        }

        private void Start()
        {
            var service = new LanrovioWindowsService.CommunicationServiceRuntime();
            // Init and then Run start the runtime. The object is kept so later calls can reach its
            // private fields.
            service.Init();
            service.Run();
            runtime = service;
        }

        private static object Field(object owner, string name)
        {
            return owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        private CommunicationManager Manager()
        {
            // Reaches the router's first CommunicationManager; the saved device list has a single
            // port, so this is the only manager.
            return ((List<CommunicationManager>)Field(Field(runtime, "router_"), "comPortList"))[0];
        }

        /// <summary>
        /// What the port's DataReceived handler does with a frame read from the port.
        /// </summary>
        public void Frame(byte[] frame)
        {
            // The frame is copied into a 1024-byte buffer and passed with its own length, the
            // shape the handler takes.
            var buffer = new byte[1024];
            frame.CopyTo(buffer, 0);
            Manager().OnComPortDataReceived(buffer, frame.Length);
        }

        public void Restart()
        {
            var model = (NetworkModel)Field(runtime, "netModel_");
            model.StopServer();
            model.StartServer();
        }

        public void Stop()
        {
            ((NetworkModel)Field(runtime, "netModel_")).StopServer();
            // Closing the port after stopping the server leaves the pty free for the caller's
            // using block to dispose.
            Manager().ClosePort();
        }
    }
}
