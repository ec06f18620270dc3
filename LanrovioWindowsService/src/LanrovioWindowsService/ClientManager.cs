/*
 * Keeps an in-memory list of connected clients and mirrors it to an XML file beside the entry
 * assembly. Connect and disconnect events change the list under syncRoot and then queue
 * UpdateClientsFile on a thread-pool thread, which rewrites the whole file. A clear event empties
 * the list and deletes the file. A named mutex guards the file, and every path that touches the
 * file takes the mutex before syncRoot, so the writer and the clear never wait on each other in
 * opposite order.
 */
using log4net;
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.Threading;
using System.Xml.Linq;

namespace LanrovioWindowsService
{
    class ClientManager
    {
        internal static string RootFolder
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }
        private ILog Logger
        {
            get
            {
                return log4net.LogManager.GetLogger("ServiceLogger");
            }
        }
        private readonly string fileName_ = "clients.xml";
        private List<ClientDB.Client> connectedClients_ = new List<ClientDB.Client>();
        /// <summary>
        /// Created unowned, with the name from mutexId; static initializers run before any instance
        /// exists, so the name is already set here.
        /// </summary>
        private Mutex fileMutex_ = new Mutex(false, mutexId); 
        private object syncRoot = new Object();

        private delegate void FileWriteDelegate();
        private FileWriteDelegate dlgt_;
        public ClientManager()
        {
            dlgt_ = new FileWriteDelegate(UpdateClientsFile);
            // Lets processes under other accounts open, wait on and release the mutex, but not
            // change its rights.
            MutexAccessRule allowEveryoneRule = new MutexAccessRule(new SecurityIdentifier(WellKnownSidType.WorldSid, null), MutexRights.Synchronize | MutexRights.Modify, AccessControlType.Allow);
            MutexSecurity mSec = new MutexSecurity();
            mSec.AddAccessRule(allowEveryoneRule);
            try
            {
                fileMutex_.SetAccessControl(mSec);
            }
            catch (PlatformNotSupportedException)
            {
                // No Windows access rights (Mono): the mutex stays open to this process only.
            }
        }

        public void ClientConnectedHandler(object sender, EventArgs e)
        {
            ClientDB.Client client = sender as ClientDB.Client;
            lock (syncRoot)
            {
                connectedClients_.Add(client);
            }
            // Queued after the lock is released; the write saves the whole list as it stands when
            // the thread-pool thread gets the lock, not a snapshot from this call.
            dlgt_.BeginInvoke(new AsyncCallback(FileWriteCompleted), null);
        }
        public void ClientDisconnectedHandler(object sender, EventArgs e)
        {
            ClientDB.Client client = sender as ClientDB.Client;
            int indexToRemove = 0;
            // Every entry with the number is removed; the index steps back after a removal, so the
            // element that moves into index i is checked too.
            lock (syncRoot)
            {
                for(int i = 0; i < connectedClients_.Count;i++)
                {
                    if(connectedClients_[i].TelNumber == client.TelNumber)
                    {
                        indexToRemove = i--;
                        connectedClients_.RemoveAt(indexToRemove);
                        // Each removed entry queues its own full rewrite; the queued writes wait
                        // for syncRoot, which this loop still holds.
                        dlgt_.BeginInvoke(new AsyncCallback(FileWriteCompleted), null);
                    }
                }
            }
        }

        public void ClientsClearHandler(object sender, EventArgs e)
        {
            try
            {
                // The list and the file are cleared while the mutex is held, so no write restores
                // the old clients.
                fileMutex_.WaitOne();
                lock (syncRoot)
                {
                    connectedClients_.Clear();
                }
                // File.Delete does not throw when the file is missing, so a clear before any write
                // still succeeds.
                File.Delete(RootFolder + "\\" + fileName_);
            }
            finally
            {
                fileMutex_.ReleaseMutex();
            }
        }
        private void FileWriteCompleted(IAsyncResult ar)
        {
            // EndInvoke completes the asynchronous call and rethrows here any exception the
            // delegate let escape.
            dlgt_.EndInvoke(ar);
        }


        /// <summary>
        /// Doubled braces are literal in string.Format, giving Global\{LanrovioMutex}; the Global
        /// prefix puts the name in the machine-wide namespace, so every session sees the same
        /// mutex.
        /// </summary>
        static string mutexId = string.Format("Global\\{{{0}}}", "LanrovioMutex");
        private void UpdateClientsFile()
        {
            try
            {
                
                fileMutex_.WaitOne();
                lock (syncRoot)
                {
                    // Builds List/Clients with one Client element per entry, each with a tel
                    // attribute: clients 100 and 200 give two Client elements, and an empty list
                    // gives an empty Clients element.
                    XDocument doc = new XDocument(
                    new XElement("List",
                        new XElement("Clients",
                        from client in connectedClients_
                        select new XElement("Client",
                               new XAttribute("tel", client.TelNumber)))
                        ));
                    doc.Save(RootFolder + "\\" + fileName_);
                }
            }
            catch (Exception ex)
            {
                // Only the message is logged; the error does not reach EndInvoke, and the list
                // stays as it is.
                Logger.Error(ex.Message);
            }
            finally
            {
                fileMutex_.ReleaseMutex();
            }
        }
    }
}
