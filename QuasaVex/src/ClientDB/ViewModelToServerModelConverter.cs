/*
 * Builds a fresh client database from a list of view-model objects. Serial port entries set the
 * COM port number, which is then given to every later modem until the next port entry; each modem
 * with a phone number becomes one client. Modems without a number and device numbers that are not
 * integers are logged and skipped rather than stopping the conversion.
 */
using System.Collections.Generic;
using System.Runtime.Serialization.Formatters.Binary;
using System.Text;
using System.Linq;
using System.Text.RegularExpressions;
using TalveVio;

namespace ClientDB
{
    public class ViewModelToServerModelConverter
    {
        public ClientsDatabase Convert(List<object> modemsModel)
        {
            var clientsDb = new ClientsDatabase();
            Modem modem = null;
            int comPortNumber = 0;
            // Counting starts at 1, so the element at index 0 is never converted.
            for (int i = 1; i < modemsModel.Count; i++)
            {
                var client = new Client();
                modem = modemsModel[i] as Modem;
                var portModem = modemsModel[i] as SerialPortModel;
                // The first run of digits in the name gives the port number: 'COM12' splits on
                // non-digits into '' and '12', the empty piece is dropped, giving 12.
                if (portModem != null)
                    comPortNumber =
                        int.Parse(
                            Regex.Split(portModem.PortName, @"\D+")
                                .Where(x => !string.IsNullOrEmpty(x))
                                .FirstOrDefault());

                if (modem != null)
                {
                    client.TelNumber = modem.SimCardSettings.TelNumber;

                    // A modem with no phone number yields no client, since clients are found by
                    // this number in ClientsDatabase.
                    if (client.TelNumber == "" || client.TelNumber == null)
                    {
                        var errString = new StringBuilder();
                        errString.Append("Номер телефона не задан\n");
                        errString.Append("Модем: ").Append(modem.Name).Append("\n");
                        errString.Append("Номер телефона: ").Append(modem.SimCardSettings.TelNumber).Append("\n");
                        log4net.LogManager.GetLogger("ServiceLogger").Error(errString.ToString());
                        continue;
                    }

                    client.Name = modem.Name;
                    client.ComPortNumber = comPortNumber;
                    foreach (string number in modem.ConnectedDevices)
                    {
                        try
                        {
                            // A bad entry is logged and skipped; the client is still added with
                            // its remaining device numbers.
                            client.DeviceNumbers.Add(System.Convert.ToInt32(number));
                        }
                        catch (System.FormatException ex)
                        {
                            var errString = new StringBuilder();
                            errString.Append("Неправильний формат номера устройства, или номер устройства не задан \n");
                            errString.Append("Модем: ").Append(modem.Name).Append("\n");
                            errString.Append("Номер телефона: ").Append(modem.SimCardSettings.TelNumber).Append("\n");
                            errString.Append(ex.Message);
                            log4net.LogManager.GetLogger("ServiceLogger").Error(errString.ToString());
                        }
                    }
                    clientsDb.AddClient(client);
                }
            }
            return clientsDb;
        }
    }
}
