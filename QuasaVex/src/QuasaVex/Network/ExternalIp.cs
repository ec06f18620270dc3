/*
 * Finds the machine's public IP address by querying the URLs listed one per line in servers.txt
 * beside the executing assembly. GetExternalIp tries them in file order, through the proxy when
 * one is given, and parses the first non-empty reply as an IPAddress. A WebException from one
 * server just moves on to the next; if none answers, it throws a WebException.
 */
using System.Linq;
using System.Net;
using System.IO;
using System.Reflection;
using System.Text;

namespace QuasaVex.Network
{
    public class ExternalIp
    {
        public static IPAddress GetExternalIp(WebProxy proxy)
        {
            ExternalIpHelper helper = new ExternalIpHelper();
            // init must run before getServerCount because it fills the server array; it throws
            // when servers.txt is missing.
            helper.init();
            
            using (WebClient client = new WebClient())
            {
                if (proxy != null)
                    client.Proxy = proxy;
                UTF8Encoding utf8 = new UTF8Encoding();
                string ipAddress = "";
                for (int nServerCount = 0; nServerCount < helper.getServerCount(); nServerCount++)
                {
                    try
                    {
                        // The whole response body, decoded as UTF-8, is later handed to
                        // IPAddress.Parse as it is, which throws a FormatException for text it
                        // cannot parse.
                        ipAddress = utf8.GetString(client.DownloadData(helper.getServer(nServerCount)));
                    }
                    catch (WebException)
                    {
                    }
                    if (ipAddress != "")
                        break;
                }
                if (ipAddress == "")
                    throw new WebException("Can't detect external IP address: no server answered");
                return IPAddress.Parse(ipAddress);
            }
        }
    }
    class ExternalIpHelper
    {
        string[] m_serversList;
        public void init()
        {
            string filepath = Path.GetDirectoryName(Assembly.GetExecutingAssembly().Location) + "\\servers.txt";
            if (File.Exists(filepath))
            {
                m_serversList = (File.ReadAllLines(filepath));
            }
            else
                throw new System.Exception("Servers list file not found. Can't detect external IP address. Path: "+filepath);
        }

        public int getServerCount()
        {
            return m_serversList.Count<string>();
        }

        /// <summary>
        /// An out-of-range index yields an empty string instead of throwing.
        /// </summary>
        public string getServer(int nIndex)
        {
            if (nIndex>=0 && nIndex < getServerCount())
            {
                return m_serversList[nIndex];
            }
            return "";
        }
    }
}
