/*
 * Runs the TCP side of the relay. It listens on ServerPort, identifies each connecting client by
 * the first text it sends, looked up in ClientsDatabase, and passes packets between
 * CommunicationManager instances and the matching client socket. StartServer also registers with a
 * hosting server through an HTTP request built from the next entry of the cyclic server list, and
 * keeps listening even when that request fails. SendData sends a frame with its trailing
 * packet-number byte and posts one asynchronous read, whose callback hands the reply to the same
 * CommunicationManager. isRunning gates sending and receiving, while disposed and the current
 * server socket gate the accept loop.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Text;
using System.Threading;
using ClientDB;
using TalveVio;
using QuasaVex.Network;
using ILog = log4net.ILog;

namespace QuasaVex
{
    public class NetworkModel
    {
        /// <summary>
        /// Used both as the length of the packet-number byte that follows each frame and as the
        /// count subtracted from received lengths.
        /// </summary>
        private static int PACKET_NUMBER_BYTE = 1;

        private ModbusPacketInfo packetInfo = new ModbusPacketInfo();

        /// <summary>
        /// Per-operation state carried through BeginSend and BeginReceive; a fresh instance is made
        /// for every send and every receive.
        /// </summary>
        public class StateObject
        {
            public Socket workSocket;
            public const int BufferSize = 1024;
            /// <summary>
            /// Each receive posts a single read of up to BufferSize bytes into this buffer.
            /// </summary>
            public byte[] Inbuffer = new byte[1024];
            public byte[] Outbuffer = new byte[1024];
            public NetworkModel Instance { get; set; }
            public NetworkModel Obj;
            public CommunicationManager ComPortCallback;
            public int packetNumber;
            public int ByteAddressNumber;
        }
        /// <summary>
        /// Null when the server list was empty, because CyclicCollection rejects empty input;
        /// CreateRequest then returns an empty URL.
        /// </summary>
        private CyclicCollection<ConnectionSetting> connections;

        /// <summary>
        /// Replaced by the database passed to the constructor.
        /// </summary>
        private ClientsDatabase db = new ClientsDatabase();

        private List<ConnectionSetting> connectionList;

        private Socket server;

        /// <summary>
        /// Expected reply length including the packet-number byte, set by SendData before each
        /// send.
        /// </summary>
        public  int _waitResponseSize;
        private int _busy = 0;

        private bool isRunning;
        private bool disposed = false;

        private static ILog Logger
        {
            get
            {
               return   log4net.LogManager.GetLogger("ServiceLogger");
            }
        }
        public IPAddress ServerIp { get; set; }
        public string ServerPort { get; set; }
        public string ClientNumber { get; set; }
        public string Login { get; set; }
        public string Password { get; set; }
        public ProxySettings proxySettings { get; set; }
            
        /// <summary>
        /// Starts an asynchronous send and returns at once. Completion is only logged in
        /// SendCallback, and a failure to start is logged without informing the caller.
        /// </summary>
        private void Send(Socket client, byte[] buffer,int size, int byteAddressNumber)
        {
            if (!isRunning)
                return;

            try
            {
                var state = new StateObject();
                state.workSocket = client;
                state.Outbuffer = buffer;
                state.Obj = this;
                state.ByteAddressNumber = byteAddressNumber;

                client.BeginSend(buffer, 0, size, SocketFlags.None, SendCallback, state);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("NetworkMode 1 Exception caught {0} - {1}", ex.Message, ex.StackTrace);
            }
        }

        private static void SendCallback(IAsyncResult ar)
        {
            try
            {
                // Retrieve the socket from the state object.
                var state = (StateObject)ar.AsyncState;
                Socket client = state.workSocket;
                var bytesSent = client.EndSend(ar);
                if (bytesSent <= 0)
                    Logger.Info("Trying to send empty message");
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("NetworkMode 2 Exception caught {0} - {1}", ex.Message, ex.StackTrace);
            }
        }

        

        /// <summary>
        /// The state carries the CommunicationManager so the static callback knows where to deliver
        /// the reply.
        /// </summary>
        private void Receive(Socket client, CommunicationManager comPortCallback,int packetNumber)
        {
            if (!isRunning)
                return;
            try
            {
                var state = new StateObject();
                state.workSocket = client;
                state.ComPortCallback = comPortCallback;
                state.Obj = this;
                state.packetNumber = packetNumber;
                state.ByteAddressNumber = comPortCallback.PortAddressByteNumber;

                client.BeginReceive(state.Inbuffer, 0, StateObject.BufferSize, SocketFlags.None,
                                    ReceiveCallback, state);
            }
            catch (Exception ex) when (!(ex is SocketException))
            {
                // Only non-socket failures arrive here, because the filter lets SocketException
                // through to SendData, which treats it as a lost client. These failures restart
                // the whole server.
                Logger.ErrorFormat("NetworkMode 3 Exception caught {0} - {1}", ex.Message, ex.StackTrace);
                StopServer();
                StartServer();
            }
        }

        /// <summary>
        /// Runs on an I/O thread. A zero-byte read, which the socket reports when the peer closes,
        /// is logged and then dropped by the length check below.
        /// </summary>
        private static void ReceiveCallback(IAsyncResult ar)
        {
            try
            {
                var state = (StateObject)ar.AsyncState;
                var handler = state.workSocket;

                // Read data from the client socket.
                var bytesRead = handler.EndReceive(ar);
                if (bytesRead <= 0)
                    Logger.Info("Receiving empty message");

                var comPort = state.ComPortCallback;

                Logger.Info(string.Format("{0} - Received bytes = {1}", DateTime.Now, string.Join(",", state.Inbuffer.Take(bytesRead))));

                // Replies of 3 bytes or fewer are dropped. Longer ones are forwarded with the
                // length reduced by the packet-number byte, so a 26-byte read is passed on as 25.
                if (bytesRead > 3)
                    comPort.OnNetworkDataReceived(state.Inbuffer, bytesRead - PACKET_NUMBER_BYTE);
            }
            catch (Exception ex)
            {
                Logger.ErrorFormat("NetworkMode 5  Exception caught{0} - {1}", ex.Message, ex.StackTrace);
            }
        }

        /// <summary>
        /// Each call advances the cyclic list, so successive starts use successive entries: with
        /// entries A and B, starts go to A, B, A. The entry's Name serves as the server URL.
        /// </summary>
        private string CreateRequest()
        {
            if (connections != null)
            {
                ConnectionSetting setting = connections.GetItem();
                Logger.Info(string.Format("Connection is set to : {0} : {1}", setting.Name, ServerPort));
                return DDNSRequestCreator.CreateRequestExt(setting.Name, ClientNumber, Login,  Password, ServerPort);
            }
            return "";
        }

       

        public event EventHandler<EventArgs> clientConnected;
        public event EventHandler<EventArgs> clientDisconnected;
        public event EventHandler<EventArgs> restartServer;

        /// <summary>
        /// A null list throws here, while an empty one only leaves connections null.
        /// </summary>
        public NetworkModel(ClientsDatabase db, ConnectionServerList serverList)
        {
            if (serverList == null)
                throw new InvalidOperationException("ConnectionServerlist cannot be null");
            try
            {
                connections = new CyclicCollection<ConnectionSetting>(serverList.GetConnectionSettings());
            }
            catch (Exception)
            {
                connections = null;
            }

            this.db = db;
        }

        /// <summary>
        /// Reads the first message synchronously, up to 512 bytes, and uses every received byte,
        /// decoded as ASCII, as the lookup key.
        /// </summary>
        private bool InitializeClient(Socket cl)
        {
            var buffer = new byte[512];

            var bytesReceived = cl.Receive(buffer);

            var clNumberString = Encoding.ASCII.GetString(buffer, 0, bytesReceived);

            var found = db.Find(clNumberString);
            if (found != null)
            {
                found.ClientSocket = cl;
                Logger.Info((DateTime.Now.ToString() + "[Network model] client number " + clNumberString + " connected"));
                // The 1 s receive timeout applies only to blocking Receive calls, not to the
                // BeginReceive reads that SendData uses.
                found.ClientSocket.SendTimeout = 15000;
                found.ClientSocket.ReceiveBufferSize = 512;
                found.ClientSocket.ReceiveTimeout = 1000;
                found.ClientSocket.NoDelay = true;
                found.ClientSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                found.ClientSocket.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);
                // clientConnected is raised without a null check, so a subscriber must be
                // attached; otherwise the exception reaches AcceptConn's handler, which closes the
                // socket.
                clientConnected(found, null);
                return true;
            }
            else
            {
                 
                // Unknown clients are closed at once, and the whole 512-byte buffer is dumped to
                // the trace.
                cl.Close();
                Logger.Info("");
                Logger.Info(DateTime.Now.ToString() + "[Network model] client number " + clNumberString + " not found in db");
                Trace.WriteLine("[Network model] client number " + clNumberString + " not founded in db");
                Trace.WriteLine("Request dump : " + BitConverter.ToString(buffer));
                return false;
            }
        }

        private void AcceptConn(IAsyncResult iar)
        {
            // A stopped server, or one replaced by a restart, accepts nothing more; a new server
            // accepts even before the hosting request has finished.
            if (disposed || iar.AsyncState != this.server) return;

            var server = (Socket)iar.AsyncState;
            var cl = server.EndAccept(iar);

           
                // InitializeClient blocks on the first read and the next BeginAccept is posted
                // only in finally, so clients are accepted one at a time; a client slow to send
                // its number delays the next accept.
                try
                {
                    InitializeClient(cl);
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Acceptcon  Exception caught {0} - {1}", ex.Message, ex.StackTrace);
                    cl.Close();
                }
                finally
                {
                    if (!disposed)
                    {
                       
                        try
                        {
                            // A failure to re-arm, for example on a socket disposed in the
                            // meantime, is ignored.
                            server.BeginAccept(AcceptConn, server);
                        }
                        catch (Exception)
                        {
                        }
                    }
                }
            }

        /// <summary>
        /// Start server and connect to server for listen
        /// </summary>
        public void StartServer()
        {
	        try 
	        {

                // Raised first and without a null check, so a subscriber must be attached before
                // calling; otherwise control jumps to the catch below before any socket is
                // created.
                restartServer(null, null);

                IPEndPoint Local = null;

                // The previous socket is only dropped here; callers such as Router.Stop and
                // Receive call StopServer, which disposes it, before starting again.
                if (server != null)
                {
                    server = null;
                }
                // disposed is cleared before the new socket exists; callbacks from an older socket
                // are still ignored because AcceptConn compares its state with this.server.
                disposed = false;
                server = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);
                // A non-numeric ServerPort or one above 65535 makes Convert.ToUInt16 throw,
                // reaching the catch before anything listens; a null ServerPort converts to 0,
                // letting the system choose a port.
                Local = new IPEndPoint(IPAddress.Any,Convert.ToUInt16(ServerPort)); // IP and PORT of server

                server.Bind(Local); // Chartering server to IP and PORT
                server.Listen(5); // Server listening
                
                server.NoDelay = true;
                server.ReceiveTimeout = 5000;
                server.SendTimeout = 5000;
                server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.DontLinger, true);
                server.SetSocketOption(SocketOptionLevel.Socket, SocketOptionName.ReuseAddress, true);

                server.BeginAccept((iar) => AcceptConn(iar), server);
                Logger.InfoFormat("Start server: IP {0}, port {1}", this.ServerIp, this.ServerPort);

                WebProxy proxy = null;
                // A proxy is used only when enabled and both its name and port are non-empty; a
                // non-numeric port throws and ends in the catch.
                if (proxySettings != null && proxySettings.UseProxy && proxySettings.ProxyName.Length > 0 && proxySettings.ProxyPort.Length > 0)
                {
                    int nProxyPort = 0;
                    if (!Int32.TryParse(proxySettings.ProxyPort, out nProxyPort))
                    {
                        Logger.Error("Incorrect proxy");
                        throw new FormatException("Incorrect proxy port");
                    }
                    proxy = new WebProxy(proxySettings.ProxyName, nProxyPort);
                }
                // With no server list CreateRequest gives an empty string, which WebRequest.Create
                // rejects, so startup takes the no-hosting path.
                var webRequest = WebRequest.Create(CreateRequest());
                if (proxy != null)
                    webRequest.Proxy = proxy;

                Logger.Debug("Check the connection to the hosting !");
                // Only success matters: the response is closed unread, and any HTTP or network
                // error lands in the catch.
                webRequest.GetResponse().Close();
               
                Interlocked.Exchange(ref _busy, 0);
                Logger.Debug("Connection OK. Token sent. Awaiting modem connection !");
                isRunning = true;

	        }
	        catch (Exception ex)
	        {
                Logger.ErrorFormat("No connection to hosting, Start Server without connection!!", ex.Message, ex.StackTrace);
                // isRunning is set here too, so a failed registration does not stop the accept
                // loop or packet relay.
                isRunning = true;
                Logger.Debug("Work without connection to hosting. Awaiting modem connection !");
            }
        }

        /// <summary>
        /// Stop server + unbind to IPEndPoint
        /// </summary>
        public void StopServer()
        {
	        // isRunning goes false first so SendData, Send and Receive return early, and disposed
	        // makes any pending accept callback return. Disposing a server that was never started
	        // throws a NullReferenceException, which is logged.
	        try
	        {
		        this.isRunning = false;
                disposed = true;
                server.Dispose();
	        }
	        catch (Exception ex)
	        {
                Logger.ErrorFormat("NetworkMode 4 Exception caught {0} - {1}", ex.Message, ex.StackTrace);
	
	        }
            
        }

        private bool CheckRequest(byte[] buffer, int size)
        {
            return true;
        }


        public void SendData(byte[] buffer, int size, CommunicationManager comPortManager)
        {
            if (!isRunning)
                return;
            if (!CheckRequest(buffer, size))
                return;

            // Looks the device up first by the address in byte 0, then by the byte before
            // PortAddressByteNumber, which therefore must be at least 1.
            var deviceNumber = buffer[0];
            var clientsWithNumber = db.Find(deviceNumber);
            if (clientsWithNumber.Count == 0)
            {
                deviceNumber = buffer[comPortManager.PortAddressByteNumber - 1];
                clientsWithNumber = db.Find(deviceNumber);
            }
            if (clientsWithNumber.Count == 0)
            {
                Logger.ErrorFormat("[Network model] Device number not founded in DB " + buffer.ToString() + " ; " + size.ToString());
                return;
            }

            
            Client selectedClient = null;
            // When several clients share the number, the one on the same COM port is chosen; if
            // more than one matches, the last one wins.
            foreach (Client cl in clientsWithNumber)
            {
                if (cl.ComPortNumber == comPortManager.ComPortNumber)
                    selectedClient = cl;
            }

            if (selectedClient == null || selectedClient.ClientSocket == null) 
                return;

            // A socket reporting disconnected raises clientDisconnected, with no null check, and
            // the packet is dropped.
            if (!selectedClient.ClientSocket.Connected)
            {
                clientDisconnected(selectedClient, null);
                return;
            }
             
            // Predicted from the outgoing request plus one packet-number byte: a read of 10
            // registers expects 25 + 1 = 26 bytes, and an unknown function gives -1 + 1 = 0.
            this._waitResponseSize = packetInfo.GetResponsePacketSize(buffer,size)+PACKET_NUMBER_BYTE;
            // The caller places the packet number right after the size frame bytes, so buffer must
            // hold at least size + 1 bytes.
            var packetNumber = buffer[size];
             

            Logger.Info(string.Format("{0} - Sending bytes = {1}", DateTime.Now, string.Join(",", buffer.Take(size+1))));

            
            Send(selectedClient.ClientSocket, buffer, size + PACKET_NUMBER_BYTE, comPortManager.PortAddressByteNumber - 1);
            try
            {
                // The read is posted right after the send is started, without waiting for it. A
                // SocketException thrown while posting tears the client down and reports a timeout
                // to the port manager.
                Receive(selectedClient.ClientSocket,comPortManager,packetNumber);
            }
            catch (SocketException se)
            {
                Logger.Info(string.Format("{0} - {1}", DateTime.Now, se.Message));
                clientDisconnected(selectedClient, null);
                comPortManager.OnTimeOut();
                selectedClient.ClientSocket.Shutdown(SocketShutdown.Both);
                selectedClient.ClientSocket.Close();
            }

        }
    }
}
