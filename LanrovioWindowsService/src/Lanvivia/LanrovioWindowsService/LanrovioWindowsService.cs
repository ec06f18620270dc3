/*
 * Hosts the runtime as a Windows service named LanrovioService. OnStart and the console path in
 * Program both go through StartService, which creates and initializes a fresh runtime and then
 * runs it. StopService only writes a log line.
 */
using log4net;
using QuasaVex;
using System;
using System.ComponentModel;
using System.Reflection;
using System.Security.AccessControl;
using System.Security.Principal;
using System.ServiceProcess;

namespace Lanvivia.LanrovioWindowsService
{
    public class LanrovioWindowsService : ServiceBase
    {
        private global::LanrovioWindowsService.CommunicationServiceRuntime runtimeService_;
        private ILog Logger
        {
            get
            {
                return log4net.LogManager.GetLogger("ServiceLogger");
            }
        }
        public LanrovioWindowsService()
        {
            InitializeComponent();
        }

        protected override void OnStart(string[] args)
        {
            StartService(args);
        }

        protected override void OnStop()
        {
            StopService();
        }

        internal void StartService(string[] args)
        {
            Logger.InfoFormat("Starting Windows service.");
            Logger.InfoFormat("Service version {0}",this.GetType().Assembly.GetName().Version.ToString());
            // If Init throws, ConfigureEnvironment logs it and passes it on, so the start fails.
            ConfigureEnvironment();
            // Reached only after Init returned without throwing, so the router exists.
            runtimeService_.Run();
        }

        internal void StopService()
        {
            Logger.InfoFormat("Service stopped");
        }

        private void ConfigureEnvironment()
        {
            runtimeService_ = new global::LanrovioWindowsService.CommunicationServiceRuntime();
            try
            {
                runtimeService_.Init();
            }
            catch(Exception ex)
            {
                // Passing ex as well as the message puts the stack trace in the log; throw;
                // rethrows with the original trace.
                Logger.Error(ex.Message, ex);
                // Only logs that the service stopped; no runtime cleanup takes place.
                StopService();
                throw;
            }
        }

        private void CreateTempFolder()
        {
            
        }

        private void UnhandledExceptionHandler(object sender, System.UnhandledExceptionEventArgs e)
        {
            
        }
        
        private IContainer components = null;
        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Sets the name that ServiceBase reports to the service control manager.
        /// </summary>
        private void InitializeComponent()
        {
            this.ServiceName = "LanrovioService";
        }
    }
}
