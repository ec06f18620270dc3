/*
 * Chooses how the service runs. With a debugger attached or a /app argument, Main opens a console,
 * switches it to UTF-8, starts the service in-process and stops it when Esc is pressed. Otherwise
 * it hands the service to the service control manager. On both paths log4net is configured from
 * the application config before the service starts.
 */
using log4net.Config;
using System;
using System.Diagnostics;
using System.Linq;
using System.Runtime.InteropServices;
using System.ServiceProcess;
using System.Text;

namespace Lanvivia.LanrovioWindowsService
{
    internal static class Program
    {
        // http://msdn.microsoft.com/en-us/library/windows/desktop/ms681944(v=vs.85).aspx
        [DllImport("kernel32.dll",
        EntryPoint = "AllocConsole",
        SetLastError = true,
        CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool AllocConsole();


        [DllImport("kernel32.dll",
        EntryPoint = "FreeConsole",
        SetLastError = true,
        CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool FreeConsole();


        [DllImport("kernel32.dll",
        EntryPoint = "SetConsoleCP",
        SetLastError = true,
        CharSet = CharSet.Auto,
        CallingConvention = CallingConvention.StdCall)]
        [return: MarshalAs(UnmanagedType.Bool)]
        static extern bool SetConsoleCP(int wCodePageID);


        static void Main(string[] args)
        {
            LanrovioWindowsService service = new LanrovioWindowsService();
            // Contains is an exact, case-sensitive match, so /APP or -app fall through to service
            // mode.
            if (Debugger.IsAttached || args.Contains("/app"))
            {
                // If the console or the code page cannot be set, the method returns without
                // starting the service.
                if (AllocConsole())
                {
                    // 65001 is the UTF-8 code page; SetConsoleCP changes only the input code page,
                    // and the output encoding is set below.
                    if (SetConsoleCP(Encoding.UTF8.CodePage))
                    {
                        // Since the code page is set after the standard C++ streams were
                        // initialized, set the encoding for the Console.In\Out\Error streams too  
                        Console.OutputEncoding = Encoding.UTF8;
                       
                        try
                        {
                            Console.Title = "Lanvivia Service Console:Starting...";

                            XmlConfigurator.Configure();
                            service.StartService(args);

                            Console.Title = "Lanvivia Service Console:Running. Press ESC to stop the service.";
                            
                            ConsoleKeyInfo key;
                            do
                            {
                                // ReadKey(true) does not echo the key; any key other than Esc is
                                // ignored.
                                key = Console.ReadKey(true);
                            }
                            while (key.Key != ConsoleKey.Escape);

                            Console.Title = "Lanvivia Service Console:Shutting down...";

                            service.StopService();

                        }
                        finally
                        {
                            // Detaches the console even when StartService throws; the exception
                            // then leaves Main.
                            FreeConsole();
                        }
                    }
                }

                return;
            }
            XmlConfigurator.Configure();
            log4net.LogManager.GetLogger("ServiceLogger").Info("Before runing service");
            // Blocks until the service control manager stops the service.
            ServiceBase.Run(service);
        }
    }
}
