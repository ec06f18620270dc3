/*
 * Sends text commands to a device through the CommunicationManager, turning each character into
 * one byte and pausing after every write. WriteSettings sends, in order, the whole command list
 * generated for a server and client pair.
 */
using System.Collections.Generic;

using TalveVio;
using TestTree.model;
using System.Threading;


namespace SquidConfigurator2
{
    public class CommandWriter
    {
        CommunicationManager _manager;
        

        public CommandWriter(CommunicationManager manager)
        {
            _manager = manager;
        }

        public CommunicationManager ComManager
        {
            get { return _manager; }
        }

        public void WriteSettings(Modem server, Modem client)
        {

            AtCommandsGenerator generator = new AtCommandsGenerator();
            List<string> listOfCommands = generator.GenerateClientCommands(server, client);
            foreach(var cmd in listOfCommands)
            {
                WriteCommand(cmd);
            }

        }

        public void WriteSingleCommand(string cmd)
        {
            // The buffer holds two zero bytes after the text; WriteData is given the text length
            // as its count, and the pause afterwards is 500 ms.
            byte[] byteCommand = new byte[cmd.Length + 2];
            for (int i = 0; i < cmd.Length; i++)
            {
                // Casting a char to byte keeps only its low 8 bits, so only characters below 256
                // go out unchanged.
                byteCommand[i] = (byte)cmd[i];
            }
            _manager.WriteData(byteCommand, cmd.Length);
            Thread.Sleep(500);
        }

        public void WriteCommand(string cmd)
        {
            byte[] byteCommand = new byte[cmd.Length];
            for (int i = 0; i < cmd.Length; i++)
            {
                byteCommand[i] = (byte)cmd[i];
            }
            _manager.WriteData(byteCommand, cmd.Length);
            Thread.Sleep(200);
        }

    }
}
