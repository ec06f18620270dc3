/*
 * Plain holder for one server entry: name, IP and port, all strings.
 */
namespace QuasaVex
{
    public class ConnectionSetting
    {
        public string Ip { get; set; }

        public string Port { get; set; }

        public string Name { get; set; }
    }
}
