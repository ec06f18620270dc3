/*
 * Stores client records in a thread-safe bag and finds them by phone number, IP endpoint or device
 * number, each lookup scanning a snapshot of the bag.
 */
using System.Collections.Concurrent;
using System.Collections.Generic;

namespace ClientDB
{
   public class ClientsDatabase
    {
        public ConcurrentBag<Client> ClientsDB = new ConcurrentBag<Client>();

       public Client Find(string telNumber)
        {
            // Returns the first match in the snapshot; the bag has no fixed order, so with
            // duplicate numbers either may come back.
            foreach (var cl in ClientsDB.ToArray())
            {
                if (cl.TelNumber == telNumber)
                {
                    return cl;
                }
            }
            return null;
        }

       public Client Find(IpAddr ipAddress)
        {
            foreach (var cl in ClientsDB.ToArray())
            {
                // Skips clients with no address; Ip and Port are compared as plain strings.
                if (cl.IpAddress != null && cl.IpAddress.Ip == ipAddress.Ip && cl.IpAddress.Port == ipAddress.Port)
                {
                    return cl;
                }
            }
            return null;
        }

       public List<Client> Find(int deviceNumber)
        {
            var res = new List<Client>();
           foreach (var cl in ClientsDB.ToArray())
           {
               foreach (int number in cl.DeviceNumbers)
               {
                   // A client that lists the number twice is added twice; no match gives an empty
                   // list.
                   if (number == deviceNumber)
                   {
                      res.Add(cl);
                   }
               }
           }
            return res;
        }

       public void AddClient(Client cl)
       {
           ClientsDB.Add(cl);
       }
    }
}
