/*
 * Runs ClientsStatus.ExternalIp.GetExternalIp against a local Python HTTP script that writes each
 * request line it gets to ip.log. Each test writes servers.txt beside the host executable, listing
 * URLs that are tried in order. The constructor clears the log, starts the script on port 8089 and
 * waits until that port accepts connections. Dispose kills the script and deletes the list.
 */
using System;
using System.Diagnostics;
using System.IO;
using Xunit;

namespace Squid.Tests
{
    /// <summary>
    /// ClientsStatus.ExternalIp against the HTTP stand-in, with servers.txt beside the program
    /// (here the test host).
    /// </summary>
    public class ExternalIpTests : IDisposable
    {
        private readonly string servers = Path.Combine(Path.GetDirectoryName(System.Windows.Forms.Application.ExecutablePath), "servers.txt");
        private readonly string log = Path.Combine(ServiceTests.Bin, "ip.log");
        private readonly Process standIn;

        /// <summary>
        /// Turns a thrown exception into "TypeName: message", so one string assertion covers both
        /// the address and the error cases.
        /// </summary>
        private static string Ask()
        {
            try
            {
                return ClientsStatus.ExternalIp.GetExternalIp(null).ToString();
            }
            catch (Exception e)
            {
                return e.GetType().Name + ": " + e.Message;
            }
        }

        public ExternalIpTests()
        {
            File.Delete(log);
            standIn = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(ServiceTests.Stubs, "http_standin.py") + "\" 8089 \"" + log + "\"") { UseShellExecute = false });
            Assert.True(ServiceTests.WaitFor(() => { try { using (new System.Net.Sockets.TcpClient("127.0.0.1", 8089)) return true; } catch (Exception) { return false; } }));
        }

        public void Dispose()
        {
            standIn.Kill();
            File.Delete(servers);
        }

        [Fact]
        public void FirstServerThatAnswersGivesTheAddress()
        {
            // Port 1 refuses the connection, so the lookup moves on to /first; the log then shows
            // that /second was never asked.
            File.WriteAllLines(servers, new[] { "http://127.0.0.1:1/down", "http://127.0.0.1:8089/first", "http://127.0.0.1:8089/second" });
            Assert.Equal("127.0.0.1", Ask());
            Assert.Equal(new[] { "GET /first HTTP/1.1" }, File.ReadAllLines(log));
        }

        [Fact]
        public void MissingListOrNoAnswerIsAnError()
        {
            File.Delete(servers);
            Assert.StartsWith("Exception: Servers list file not found.", Ask());
            File.WriteAllLines(servers, new[] { "http://127.0.0.1:1/down" });
            Assert.StartsWith("WebException: Can't detect external IP address", Ask());
        }
    }
}
