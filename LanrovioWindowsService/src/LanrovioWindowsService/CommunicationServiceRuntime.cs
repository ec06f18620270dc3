/*
 * Builds the service's running setup from the saved configuration and starts the router. Init
 * loads the communication settings and the proxy data, turns them into communication managers and
 * a clients database, and creates the network model with the server list. It then wires the
 * model's client events to a ClientManager. Run then starts the router, and it does nothing unless
 * Init has finished.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text;
using TalveVio;
using ClientDB;
using QuasaVex;
using QuasaVex.Network;
using log4net;


namespace LanrovioWindowsService
{
    class CommunicationServiceRuntime
    {
        private NetworkModel netModel_;
        private Router router_;
        
        private ILog Logger
        {
            get
            {
                return log4net.LogManager.GetLogger("ServiceLogger");
            }
        }
        internal static string RootFolder
        {
            get
            {
                return Path.GetDirectoryName(Assembly.GetEntryAssembly().Location);
            }
        }
        static string _autoSaveFileName = "auto_save.tmp.xml";
        ClientManager clientManager = new ClientManager();
        public CommunicationServiceRuntime() {
           
           
        }

        public void Init()
        {
            string settingsFile = RootFolder + "\\" + SimCardSettingsViewModel.autoSerializeFileName_;
            Logger.DebugFormat("Loading serial comm settings from : {0}", settingsFile);
            
            List<object> comManager = new List<object>();
            NetModelSerController controller = new ClientDB.NetModelSerController();
            ProxySettings proxy = new ProxySettings();
            _autoSaveFileName = RootFolder + "\\" + _autoSaveFileName;
            Logger.DebugFormat("Try to load configuration from : {0}", _autoSaveFileName);
            // Fills comManager and proxy from the saved file; an empty list afterwards counts as a
            // bad configuration.
            CommonSerializer.LoadData(_autoSaveFileName, ref comManager, ref proxy);

            if(comManager.Count == 0)
            {
                // The exception leaves Init before any model or router exists, so router_ stays
                // null.
                throw new Exception("Invalid network configuration or configuration file is empty");
            }

            Logger.Debug("configuration loaded.");

            var communicationManagers = CommonSerializer.CreateCommManagers(comManager);

            ClientsDatabase newDb = null;
            ViewModelToServerModelConverter converter = new ViewModelToServerModelConverter();
            if (comManager == null)
            {
                newDb = new ClientsDatabase();
            }
            else
            {
                newDb = converter.Convert(comManager);
            }

            ConnectionServerList serverList = new ConnectionServerList();
            serverList.LoadServerList();
            netModel_ = new NetworkModel(newDb, serverList);

            // Only the first entry, and only when it is a Modem, supplies the port, the own number
            // and the login details; otherwise these model properties are not set here.
            Modem modem = comManager[0] as Modem;
            if  (modem != null)
            {

                netModel_.ServerPort = modem.ServerPort;
                netModel_.ClientNumber = modem.SimCardSettings.TelNumber;
                netModel_.Login = modem.NetworkSettings.Login;
                netModel_.Password = modem.NetworkSettings.Password;
            }
            netModel_.proxySettings = proxy;

            // ToList hands the router a new list of the managers, together with the model.
            router_ = new Router(communicationManagers.ToList(), netModel_);
            // Subscribed after the router exists: connect and disconnect events keep the clients
            // file in step, and a server restart clears it.
            netModel_.clientConnected += clientManager.ClientConnectedHandler;
            netModel_.clientDisconnected += clientManager.ClientDisconnectedHandler;
            netModel_.restartServer += clientManager.ClientsClearHandler;
        }

        public void Run()
        {  
           if(router_ != null)
                router_.Run();
        }
    }
}
