/*
 * Plain data holder for an IP address and port, both kept as strings, plus a static flag.
 */
namespace ClientDB
{
    public class IpAddr
    {
        public IpAddr(){}
        public string Ip { get; set; }
        public string Port { get; set; }
        public bool IpStatic { get; set; }
    }
}
