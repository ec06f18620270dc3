/*
 * Turns the modem list into a ClientsDatabase, skipping the first entry as the server. It adds one
 * Client for each later modem, with that modem's phone number, name and device numbers. Problem
 * entries are reported to the user in a message box instead of stopping the conversion.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Text;
using ClientsStatus.DB;
using TalveVio;

namespace SquidConfigurator2
{
    public class ViewModelToServerModelConverter
    {
        public ClientsDatabase Convert(List<Modem> modemsModel)
        {
            ClientsDatabase db = new ClientsDatabase();

            Modem mdm = null;
            // Starting at 1 matches FillModemsModel, which puts the server first.
            for (int i = 1; i < modemsModel.Count; ++i)
            {
                Client cli = new Client();
                mdm = modemsModel[i];
                cli.TelNumber = mdm.SimCardSettings.TelNumber;

                // A client with an empty number is shown to the user and left out.
                if (cli.TelNumber == "" || cli.TelNumber == null)
                {
                    StringBuilder sb = new StringBuilder();
                    sb.Append("Номер телефона не задан\n");
                    sb.Append("Модем: ")
                      .Append(mdm.Name)
                      .Append("\n");
                    sb.Append("Номер телефона: ")
                      .Append(mdm.SimCardSettings.TelNumber)
                      .Append("\n");
                    System.Windows.Forms.MessageBox.Show(sb.ToString());
                    continue;
                }

                cli.Name = mdm.Name;

                foreach (string devNum in mdm.ConnectedDevices)
                {
                    try
                    {
                        // Convert.ToInt32 gives 42 for "42" and throws FormatException for "" or
                        // "4a"; a value beyond int range, such as "3000000000", throws
                        // OverflowException, which this catch does not take.
                        cli.DeviceNumbers.Add(System.Convert.ToInt32(devNum));
                    }
                    catch (FormatException ex)
                    {
                        // Numbers that fail to parse are shown to the user and skipped, and the
                        // client still keeps its valid numbers.
                        StringBuilder sb = new StringBuilder();
                        sb.Append("Неправильний формат номера устройства, или номер устройства не задан \n");
                        sb.Append("Модем: ")
                          .Append(mdm.Name)
                          .Append("\n");
                        sb.Append("Номер телефона: ")
                          .Append(mdm.SimCardSettings.TelNumber)
                          .Append("\n");
                        sb.Append(ex.Message);
                        System.Windows.Forms.MessageBox.Show(sb.ToString());
                    }

                }

                // A client is added even when every device number failed to parse, with those
                // numbers missing from DeviceNumbers.
                db.AddClient(cli);
            }
            return db;
        }
    }
}
