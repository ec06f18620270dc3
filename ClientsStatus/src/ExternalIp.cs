/*
 * Fetches an IP address as text from a list of servers read from servers.txt, which sits beside
 * the executable. GetExternalIp loads that list through ExternalIpHelper.init. It then tries each
 * line in order with one WebClient, going through the proxy when one is given. It stops at the
 * first non-empty answer and parses it as an IPAddress.
 */
using System.Net;
using System.Linq;
using System;
using System.IO;
using System.Windows.Forms;
using System.Text;
namespace ClientsStatus
{
    public class ExternalIp
    {
        public static IPAddress GetExternalIp(WebProxy proxy)
        {
            ExternalIpHelper serverList = new ExternalIpHelper();
            serverList.init();
            using (WebClient webClient = new WebClient())
            {
                if (proxy != null)
                {
                    webClient.Proxy = proxy;
                }
                UTF8Encoding utf8 = new UTF8Encoding();
                string requestresult = "";
                for (int i = 0; i < serverList.getServerCount(); i++)
                {
                    try
                    {
                        // A WebException from one server is swallowed so the next server is tried;
                        // other exception types propagate to the caller.
                        requestresult = utf8.GetString(webClient.DownloadData(serverList.getServer(i)));
                    }
                    catch (WebException)
                    {
                    }

                    if (requestresult != "")
                    {
                        break;
                    }
                }
                // If every server fails, or the list is empty, that is reported as a WebException.
                if (requestresult == "")
                {
                    throw new WebException("Can't detect external IP address: no server answered");
                }
                // The answer must be a bare address; any other text makes IPAddress.Parse throw
                // FormatException.
                return IPAddress.Parse(requestresult);
            }
        }
    }

    class ExternalIpHelper
    {
        private string[] m_serversList;
        public void init()
        {
            // The path is joined with a backslash rather than Path.Combine.
            string filePath = System.IO.Path.GetDirectoryName(Application.ExecutablePath) + "\\servers.txt";
            if (File.Exists(filePath))
            {
                m_serversList = File.ReadAllLines(filePath);
            }
            else
            {
                // A missing file raises a plain Exception, not a WebException, so callers catching
                // only WebException will not handle it.
                throw new Exception("Servers list file not found. Can't detect external IP address. Path: " + filePath);
            }
        }
        public int getServerCount()
        {
            // Valid only after init has run; before that the array is null.
            return m_serversList.Count();
        }
        public string getServer(int nIndex)
        {
            if (nIndex >= 0 && nIndex < getServerCount())
            {
                return m_serversList[nIndex];
            }
            // An out-of-range index yields an empty string instead of throwing.
            return "";
        }
    }
}
