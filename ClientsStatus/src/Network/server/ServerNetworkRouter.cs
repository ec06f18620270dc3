/*
 * Run opens a TCP listener on port 8080 on all IPv4 interfaces, with a backlog of 5, and starts
 * one asynchronous accept. AcceptConn completes that accept. It starts no further accept, so only
 * the first connection is handled.
 */
using System;
using System.Linq;
using System.Net;
using System.Net.Sockets;

namespace ClientsStatus.Network.server
{
    public class ServerNetworkRouter
    {
        Socket server;
        public void Run()
        {
            server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
            IPEndPoint ipEnd = new IPEndPoint(IPAddress.Any, 8080);
            // Bind throws SocketException if port 8080 is already in use, including by a second
            // call to Run.
            server.Bind(ipEnd);
            server.Listen(5);
            server.BeginAccept(new AsyncCallback(AcceptConn), server);
        }

        private void AcceptConn(IAsyncResult iar)
        {
            Socket listener = (Socket)iar.AsyncState;        
            // The accepted socket is not kept, so it is closed at once.
            listener.EndAccept(iar).Close();            
        }

        byte[] data= new byte[1024];
        int size= 1024;
        
    }
}
