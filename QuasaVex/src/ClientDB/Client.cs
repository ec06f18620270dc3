/*
 * Holds one client record: name, phone number, network endpoint, open socket, COM port number, and
 * a list of integer device numbers.
 */
using System;
using System.Collections.Generic;
using System.Net.Sockets;

namespace ClientDB
{
   public class Client
   {
       public string Name { get; set; }
       public string TelNumber { get; set; }
       public IpAddr IpAddress { get; set; }
       public Socket ClientSocket { get; set; }
       public int ComPortNumber { get; set; }

       public List<Int32> DeviceNumbers = new List<int>(); 
   }
}
