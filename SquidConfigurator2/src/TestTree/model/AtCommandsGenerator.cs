/*
 * Turns modem settings into lists of newline-terminated AT command strings, one command per entry,
 * to be sent in order. GenerateAtCommands picks the server list or a short client list by the
 * selected modem's role. Both read the server from the first list entry, so the list must not be
 * empty. The public GenerateClientCommands builds a longer client setup from an explicit server
 * and client. Several helpers pass string settings through checkString and write the result back
 * into the modem objects, so generating commands changes empty settings in the model to a pair of
 * quote characters.
 */
using System;
using System.IO.Ports;
using System.Collections.Generic;
using System.Text;
using TalveVio;

namespace TestTree.model
{
    /// <summary>
    /// Builds the ordered AT command lists sent to a modem: a full server set for the server
    /// modem, or a shorter set for a client.
    /// </summary>
    class AtCommandsGenerator
    {
        /// <summary>
        /// Server modems get the server command set; any other role gets the client set, both read
        /// the server from modemList[0].
        /// </summary>
        public List<String> GenerateAtCommands(Modem selectedModem, List<Modem> modemList)
        {
            // Any role value other than Role.Server takes the client branch.
            if(selectedModem.Role == Role.Server)
            {
                return GenerateServerCommands(modemList);
            }
            else
            {
                return GenerateClientCommands(modemList, selectedModem);
            }
        }
     
        private List<String> GenerateServerCommands(List<Modem> modemsList)
        {
            List<string> commandList = new List<string>();
            // The server list runs: own number, role, network settings, server number and port,
            // server IP, bus address, eight slot clears, one line per client, then reboot.
            Modem server = modemsList[0];
            commandList.Add(GenerateCurrentNumberCommand(server.SimCardSettings.TelNumber));
            commandList.Add(GenerateModemRole(server.Role));
            commandList.Add(GenerateNetworkSettingsCommand(server.NetworkSettings));           
            commandList.Add(GenerateServerInfo(modemsList[0]));
            commandList.Add(GenerateServerIp(server));
            commandList.Add(GenerateModemAddress(modemsList[0].ModemSettings.Address));
            GenerateClientsInfo(modemsList, commandList);
            commandList.Add(GenerateRebootCommand());
            return commandList;
        }

        /// <summary>
        /// Returns the single-letter parity code used in AT+MCOMM; a value outside the enum throws.
        /// </summary>
        private String ConvertParity(Parity parity)
        {          
            switch (parity)
            {
                case Parity.Even:
                    return "E";                    
                case Parity.Mark:
                    return "M";
                case Parity.None:
                    return "N";                 
                case Parity.Odd:
                    return "O";
                case Parity.Space:
                    return "S";                    
                default:
                    throw new ArgumentException("parity");
            }
        }

        /// <summary>
        /// None and One both map to 0, Two to 1 and OnePointFive to 2, so the code sent is not the
        /// bit count.
        /// </summary>
        private int ConvertStopBits(StopBits stopBits)
        {
            switch (stopBits)
            {                
                case StopBits.None:
                    return 0;
                case StopBits.One:
                    return 0;
                case StopBits.OnePointFive:
                    return 2;
                case StopBits.Two:
                    return 1;
                default:
                    throw new ArgumentException("stopBits");
            }
        }

        /// <summary>
        /// Builds the full client setup; this overload sets client.Role to Client before sending
        /// it, so the passed modem object is changed.
        /// </summary>
        public List<String> GenerateClientCommands(Modem server, Modem client)
        {
            List<string> commandList = new List<string>() { GenerateCurrentNumberCommand(client.SimCardSettings.TelNumber) };
            // The role is assigned before it is formatted, so the MMR line carries the Client
            // value whatever the modem held before.
            client.Role = Role.Client;
            commandList.Add(GenerateModemRole(client.Role));
            commandList.Add(GenerateNetworkSettingsCommand(client.NetworkSettings));
            commandList.Add(GenerateServerInfo(server));
            commandList.Add(GenerateServerIp(server));

            commandList.Add(GeneratePinCode(client));

            // Date and time are both taken from ModemDateTime but sent as two separate commands,
            // day-month-year and hour-minute-second.
            commandList.Add(GenerateDate(client.ModemDateTime));
            commandList.Add(GenerateTime(client.ModemDateTime));

            commandList.Add(GenerateModemAddress(client.ModemSettings.Address));
            commandList.Add(GenerateRs485Settings(client.ModemSettings.Speed, client.ModemSettings.DataBit,client.ModemSettings.Parity,client.ModemSettings.StopBit));
            commandList.Add(GenerateNetworkMode((int)client.NetworkMode));
            commandList.Add(GenerateDOState((int)client.DOState));

            commandList.Add(GenerateNTPP(client.TimeSettings.NTPP));
            commandList.Add(GenerateNTPS(client.TimeSettings.NTPS));

            commandList.Add(GenerateEmailAddressBook(client.EmailSettings.emailAddressBook));
            commandList.Add(GenerateEmailSchedule(client.EmailSettings.EmailSchedule));

            // Unlike the list built for GenerateAtCommands, this one ends without a reboot
            // command.
            return commandList;
        }

        private string GeneratePinCode(Modem client)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AT+MPIN = ");
            // The PIN is always quoted, so an empty PIN gives AT+MPIN = "" without needing
            // checkString.
            sb.Append(String.Format("\"{0}\"",client.SimCardSettings.PinCode));
            sb.Append("\n");
            return sb.ToString();
        }

        private List<String> GenerateClientCommands(List<Modem> modemsList, Modem selectedModem)
        {
           
            // The short client list holds the selected modem's number, role and network settings,
            // then the server's number, port and IP from modemsList[0], then reboot.
            return new List<string>() { GenerateCurrentNumberCommand(selectedModem.SimCardSettings.TelNumber),
                                         GenerateModemRole(selectedModem.Role),
                                         GenerateNetworkSettingsCommand(selectedModem.NetworkSettings),
                                         GenerateServerInfo(modemsList[0]),
                                         GenerateServerIp(modemsList[0]),
                                         GenerateRebootCommand()};
        }



        private string GenerateServerInfo(Modem server)
        {
            // The checked values are written back into the server modem, so an empty number or
            // port stays as "" after this call.
            server.SimCardSettings.TelNumber = checkString(server.SimCardSettings.TelNumber);
            server.ServerPort = checkString(server.ServerPort);

            StringBuilder sb = new StringBuilder();
            sb.Append("AT+MSI=");
            sb.Append(server.SimCardSettings.TelNumber);
            sb.Append(",");
            sb.Append(server.ServerPort);
            sb.Append("\n");
            return sb.ToString();
        }

        private string GenerateServerIp(Modem server)
        {
            server.IpAddress = checkString(server.IpAddress);
            return "AT+MSIP=" + server.IpAddress + "\n";
        }

        private void GenerateClientsInfo(List<Modem> clientsList, List<string> commandList)
        {
            // Slots 0 to 7 are cleared first, so any slot with no client in the list ends up
            // empty.
            for (int i = 0; i < 8; i++)
            {
                commandList.Add(String.Format("AT+MCLINFO = {0}, \"\", \"\" \n",i));
            }
            // List entry i goes to slot i - 1. With a server and two clients, slots 0 and 1 get
            // client lines after being cleared.
            for (int i = 1; i < clientsList.Count; i++) //под номером 0 в clientsList лежит ведущий
            {
                commandList.Add(GenerateClientInfo(i-1, clientsList[i]));
            }
        }

        private string GenerateClientInfo(int id, Modem modem)
        {
            StringBuilder sb = new StringBuilder();
            sb.Append("AT+MCLINFO = ");
            sb.Append(id.ToString());
            sb.Append(",");
            modem.SimCardSettings.TelNumber = checkString(modem.SimCardSettings.TelNumber);
            sb.Append(modem.SimCardSettings.TelNumber);
            // Each connected device string is appended after the number, separated by commas, with
            // empty strings replaced by quotes. For id 0, number 123 and devices "A" and "", the
            // line is AT+MCLINFO = 0,123,A,"".
            foreach(string client in modem.ConnectedDevices)
            {
                string c = checkString(client);
                sb.Append(",");
                sb.Append(c);
            }
            sb.Append("\n");
            return sb.ToString();
        }

        private string GenerateCurrentNumberCommand(string number)
        {
            number = checkString(number);
            return "AT+MCMN = " + number + "\n";
        }

        private string GenerateNetworkSettingsCommand(ModemNetworkSettings settings)
        {
            settings.Apn = checkString(settings.Apn);
            settings.Login = checkString(settings.Login);
            settings.Password = checkString(settings.Password);

            // Values are joined with commas and no quoting; empty APN, login and password give
            // AT+MICS = "","","".
            return "AT+MICS = " + settings.Apn + "," + settings.Login + "," + settings.Password + "\n";
        }

        private string GenerateModemRole(Role role)
        {
            // The command carries the enum's integer value.
            int r = (int)(role);
            return "AT+MMR = " + r.ToString() + "\n";
        }

        private string GenerateServerIpAddressCommand(string ipAddress)
        {
            ipAddress = checkString(ipAddress);
            return "AT+MSIP =" + ipAddress + "\n";
        }

        private string GenerateServerInfo(string serverModemNumber, string serverPort)
        {
            serverModemNumber = checkString(serverModemNumber);
            serverPort = checkString(serverPort);
            return "AT+MSI = " + serverModemNumber + "," + serverPort + "\n";
        }

        private string GenerateModemAddress(int address)
        {
            return String.Format(" AT+MBDA ={0}\n", address);
        }

        private string GenerateRs485Settings(int speed, int dataBits, Parity parity, StopBits stopBits)
        {
            // With 9600, 8, Parity.None and StopBits.One the line is " AT+MCOMM=9600, 8, N, 0"
            // followed by a newline.
            return String.Format(" AT+MCOMM={0}, {1}, {2}, {3}\n",speed, dataBits, ConvertParity(parity), ConvertStopBits(stopBits));
        }

        private string GenerateNTPP(String NTPP)
        {
            return String.Format("AT+NTPP ={0}\n",NTPP);
        }

        private string GenerateNTPS(String NTPS)
        {
            return String.Format("AT+NTPS ={0}\n", NTPS);
        }

        private string GenerateDate(DateTime date)
        {           
            // Numbers are not padded and come as day, month, full year; GenerateTime likewise
            // turns 9:05:07 into AT+RTCT=9, 5, 7.
            return String.Format("AT+RTCD={0}, {1}, {2}\n",date.Day,date.Month,date.Year);
        }

        private string GenerateTime(DateTime time)
        {
            return String.Format("AT+RTCT={0}, {1}, {2}\n",time.Hour,time.Minute,time.Second);
        }

        private string GenerateNetworkMode(int mode)
        {
            return String.Format("AT+NTM ={0}\n",mode);
        }

        private string GenerateDOState(int state)
        {
            return String.Format("AT+SFS ={0}\n",state);
        }


        private string GenerateEmailAddressBook(String addressBook)
        {
            // The address book is always wrapped in quotes, while the schedule below is sent as
            // given.
            return String.Format("AT+EML = \"{0}\" \n", addressBook);
        }

        private string GenerateEmailSchedule(String schedule)
        {
            return String.Format("AT+schdl ={0}\n", schedule);
        }

        private string GenerateRebootCommand()
        {
            return "AT+CFUN=1\n";
        }
        /* устанавливает пустые кавычки, если str пустая */
        private string checkString(String str)
        {
            // Only the exact empty string is replaced. Null passes through unchanged and then adds
            // nothing to a concatenation or a StringBuilder.
            if (str == "")
            {
                str = "\"\"";
            }
            return str;
        }
    }
}
