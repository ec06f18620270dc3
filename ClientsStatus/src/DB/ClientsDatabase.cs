/*
 * Keeps an in-memory list of clients and finds them by phone number, by address, or by device
 * number. Each client has a name, a phone number, an optional address, a socket and a list of
 * device numbers. Every lookup is a linear scan that returns the first match in insertion order,
 * or null when nothing matches. AddClient appends without checking for duplicates, so lookups can
 * only ever reach the earliest of several equal entries.
 */
using System.Collections.Generic;
using System.Net.Sockets;

namespace ClientsStatus.DB
{
    public class IpAddr
    {
        public string Ip { get; set; }
        public string Port { get; set; }
        public bool IpStatic { get; set; }
    }

    public class Client
    {
        public string Name { get; set; }
        public string TelNumber { get; set; }
        public IpAddr IpAddress { get; set; }

        public Socket ClientSocket { get; set; }
        /// <summary>
        /// Starts empty; one client can own several devices, and Find(int) searches these lists.
        /// </summary>
        public List<int> DeviceNumbers = new List<int>();
    }

    public class ClientsDatabase
    {
        public List<Client> ClientsDB= new List<Client>();


        public Client Find(string telNumber)
        {
            foreach (Client client in ClientsDB)
            {
                if (client.TelNumber == telNumber)
                {
                    return client;
                }
            }

            return null;
        }

        /// <summary>
        /// ipAddress must not be null once any stored client has an address, since its fields are
        /// read during the comparison.
        /// </summary>
        public Client Find(IpAddr ipAddress)
        {
            foreach (Client client in ClientsDB)
            {
                // Compares address and port, so an equal copy matches too.
                if (client.IpAddress != null && client.IpAddress.Ip == ipAddress.Ip && client.IpAddress.Port == ipAddress.Port)
                {
                    return client;
                }
            }
            return null;
        }

        /// <summary>
        /// Nested scan whose cost grows with the number of clients times the devices per client.
        /// </summary>
        public Client Find(int deviceNumber)
        {
            foreach(Client client in ClientsDB)
            {
                foreach(int device in client.DeviceNumbers)
                {
                    if(device== deviceNumber)
                    {
                        return client;
                    }
                }
            }
            return null;
        }

        public void AddClient(Client cl)
        {
            ClientsDB.Add(cl);
        }
    }
}
