/*
 * Drives the service lifecycle. It opens every CommunicationManager port and the network server,
 * watches for inactivity, and after a stall stops everything and starts it again, endlessly. Run
 * loops Start then Stop. Start returns only when MonitorConnection decides a reconnect is needed,
 * and any exception is logged before the next round.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using TalveVio;
using QuasaVex;
using ILog = log4net.ILog;

namespace QuasaVex.Network
{
    public class Router
    {
        private byte[] bufferDummy = new byte[] { 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff, 0xff,0xff,0xff };
        private readonly List<CommunicationManager> comPortList = new List<CommunicationManager>(); 
        private NetworkModel _netModel;
        private System.Threading.Timer _timer;

        private ILog Logger
        {
            get
            {
                return log4net.LogManager.GetLogger("ServiceLogger");
            }
        }

        public Router(IEnumerable<CommunicationManager> comManagerList, NetworkModel networkModel)
        {
            this.comPortList.AddRange(comManagerList);
            _netModel = networkModel;

            // Each manager is linked to the shared NetworkModel before any port is opened.
            this.comPortList.ForEach(x => x.AttachNetwork(_netModel));
        }

        /// <summary>
        /// Being async void, Run cannot be awaited and its exceptions are not observable by
        /// callers, so failures are caught inside the loop.
        /// </summary>
        public async void Run()
        {
            while (true)
            {
                try
                {
                    await Start();
                    Stop();
                }
                catch (Exception ex)
                {
                    Logger.ErrorFormat("Router Exception caught{0} - {1}", ex.Message, ex.StackTrace);
                }
            }
         }

        public  async Task<bool> Start()
        {
            comPortList.ForEach(x => x.OpenPort());
            _netModel.StartServer();
            // MonitorConnection blocks a thread-pool thread, so Start's task completes only when
            // the monitor returns.
            await Task.Run(()=>MonitorConnection());
            return true;
        }

        public bool Stop()
        {
            comPortList.ForEach(x => x.ClosePort());
            _netModel.StopServer();
            _timer = null;
            return true;
        }

          /// <summary>
          /// Every 990000 ms (16.5 minutes) sets ReconnectNeeded on all managers. If every flag is
          /// still set at the next wake-up, none was cleared during the interval, so it clears them
          /// and returns to trigger a restart. With no managers, All is true and it returns after
          /// the first sleep.
          /// </summary>
          private void MonitorConnection()
        {
            while (true)
            {
                System.Threading.Thread.Sleep(990000);
                if (comPortList.All(x => x.ReconnectNeeded))
                {
                   comPortList.ForEach(x=>x.ReconnectNeeded=false);
                    return;
                }

                comPortList.ForEach(x => x.ReconnectNeeded = true);
                   
               
            }

        }


    }
}
