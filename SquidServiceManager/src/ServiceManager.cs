/*
 * Drives one named Windows service through ServiceController, starting, pausing or stopping it and
 * then polling until the matching status is reached. The constructor binds the controller and
 * reads the first status. An exception there or in Run, Pause or Stop stores its message in
 * lastError_ and marks the wrapper UnAvailable, after which those three methods do nothing. Each
 * assignment to Status raises ServiceStateChanged.
 */
using System;
using System.ServiceProcess;

namespace SquidServiceManager
{
    public class ServiceStateChangedArgs : EventArgs
    {
        /// <summary>
        /// Holds a ServiceControllerStatus cast to int.
        /// </summary>
        public int Status { get; set; }
    }

    /*
    Windows Service Controller wrapper class
    */
    public class ServiceManager
    {
        private string serviceName_;
        private ServiceController serviceController_ = new ServiceController();
        private ServiceControllerStatus status_;
        private string lastError_;
        /// <summary>
        /// Milliseconds, compared against the sleep time summed in WaitForStatus.
        /// </summary>
        private const int timeOut = 10000;

        public event EventHandler<ServiceStateChangedArgs> ServiceStateChanged;
        
        public enum ServiceManagerState
        {
            Available,
            UnAvailable
        }

        public ServiceManagerState State { get; set; }
        
        public ServiceControllerStatus Status
        {
            get
            {
                // An UnAvailable wrapper reports ContinuePending without querying the controller.
                if (State == ServiceManagerState.UnAvailable)
                    return ServiceControllerStatus.ContinuePending;

                // Read service state
                serviceController_.Refresh();
                // Refresh is needed because ServiceController caches status between reads.
                status_ = serviceController_.Status;
                return status_;
            }

            set
            {
                status_ = value;
                // Passes the getter's result, so subscribers get a freshly refreshed status (or
                // ContinuePending when UnAvailable), not the value just assigned.
                OnStatusChanged(Status);
            }
        }

        private void OnStatusChanged(ServiceControllerStatus status)
        {
            // With no subscribers the event is skipped rather than invoked on null.
            if (ServiceStateChanged == null) 
                return;

            ServiceStateChangedArgs args = new ServiceStateChangedArgs { Status = (int)status };
            ServiceStateChanged(this, args);
        }

        public ServiceManager(string serviceName)
        {
            try
            {
                // Connect to service
                serviceName_ = serviceName;
                // An unknown service name surfaces when Status is read below, sending control to
                // the catch.
                serviceController_.ServiceName = serviceName;

                // Service is available
                State = ServiceManagerState.Available;

                // Initialize status
                Status = serviceController_.Status;
            }
            catch (Exception ex)
            {
                lastError_ = ex.Message;

                // Service is unavailable
                State = ServiceManagerState.UnAvailable;
            }
        }

        /// <summary>
        /// Polls once a second. The loop throws once the summed wait exceeds timeOut: after ten
        /// sleeps tout is 10000, which is not over the limit, so the throw comes on the eleventh
        /// sleep at 11000.
        /// </summary>
        private void WaitForStatus(ServiceControllerStatus status)
        {
            int tout = 0;
            while (serviceController_.Status != status)
            {
                System.Threading.Thread.Sleep(1000);
                tout += 1000;
                serviceController_.Refresh();

                if (tout > timeOut)
                {
                    // Callers catch this, so a timeout also leaves the wrapper UnAvailable.
                    throw new Exception(String.Format("Time out during  operation {0}", status.ToString()));
                }
            }

            // Update Status
            Status = status;
        }
        public void Run()
        {
            // Once UnAvailable, no later call reaches the controller again.
            if (State == ServiceManagerState.Available)
            {
                try
                {
                    // Start service
                    serviceController_.Start();
                    // Blocks the caller until Running or the timeout.
                    WaitForStatus(ServiceControllerStatus.Running);
                }
                catch (Exception ex)
                {
                    lastError_ = ex.Message;

                    // Service is unavailable
                    State = ServiceManagerState.UnAvailable;
                }
            }
        }


        public void Pause()
        {
            if (State == ServiceManagerState.Available)
            {
                try
                {                
                    // Pause service
                    serviceController_.Pause();
                    // Blocks the caller until Paused or the timeout.
                    WaitForStatus(ServiceControllerStatus.Paused);
                }
                catch (Exception ex)
                {
                    lastError_ = ex.Message;

                    // Service is unavailable
                    State = ServiceManagerState.UnAvailable;
                }
            }

        }

        public void Stop()
        {
            if (State == ServiceManagerState.Available)
            {
                try
                {
                    // Stop service
                    serviceController_.Stop();
                    // Blocks the caller until Stopped or the timeout.
                    WaitForStatus(ServiceControllerStatus.Stopped);
                }
                catch (Exception ex)
                {
                    lastError_ = ex.Message;

                    // Service is unavailable
                    State = ServiceManagerState.UnAvailable;
                }
            }
        }
    }
}
