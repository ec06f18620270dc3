/*
 * Builds a demo window with a three-column grid and a status label, and drives the grid through
 * GridView, which forwards each INetworkView call to a GridMediator. Main fills a ClientsDatabase
 * with two clients and adds a row for each. It then updates one row and deletes the other, in that
 * order. Finally it looks up the external address, starts a ServerNetworkRouter and shows both in
 * the label before the form's message loop runs.
 */
using System;
using System.Windows.Forms;
using ClientsStatus;
using ClientsStatus.DB;
using ClientsStatus.Network.server;

namespace ClientsStatusExample
{
    /// <summary>
    /// Example of the ClientsStatus jobs: a client grid filled through GridMediator from a
    /// ClientsDatabase, the external address, and the router accepting one connection on 8080.
    /// </summary>
    internal class GridView : INetworkView
    {
        private readonly GridMediator mediator;

        public GridView(DataGridView grid)
        {
            mediator = new GridMediator(grid);
        }

        public void AddClient(string clientName, string clientNumber, bool value)
        {
            mediator.AddRow(clientName, clientNumber, value);
        }

        public void UpdateClient(string clientName, string clientNumber, bool value)
        {
            mediator.UpdateRow(clientNumber, value);
        }

        public void DeleteClient(string name, string number)
        {
            mediator.DeleteRow(name, number);
        }
    }

    internal static class Program
    {
        [STAThread]
        private static void Main()
        {
            var form = new Form { Text = "ClientsStatus", Width = 420, Height = 260 };
            var grid = new DataGridView { Dock = DockStyle.Fill, AllowUserToAddRows = false };
            grid.Columns.Add("name", "Имя");
            grid.Columns.Add("number", "Номер");
            grid.Columns.Add(new DataGridViewImageColumn { HeaderText = "Состояние" });
            // Mono's image cells draw bitmaps only: the status icons are shown as bitmaps.
            grid.CellFormatting += (s, e) =>
            {
                var icon = e.Value as System.Drawing.Icon;
                if (icon != null)
                {
                    e.Value = icon.ToBitmap();
                    // Marks the converted bitmap as the final display value, so the grid does not
                    // try to convert it again.
                    e.FormattingApplied = true;
                }
            };
            var status = new Label { Dock = DockStyle.Bottom, Height = 40 };
            form.Controls.Add(grid);
            form.Controls.Add(status);

            var db = new ClientsDatabase();
            db.AddClient(new Client { Name = "Насосная", TelNumber = "380501111111" });
            db.AddClient(new Client { Name = "Котельная", TelNumber = "380502222222" });
            INetworkView view = new GridView(grid);
            // Every client starts with state true; the update and delete below act on rows added
            // here.
            foreach (var client in db.ClientsDB)
            {
                view.AddClient(client.Name, client.TelNumber, true);
            }
            view.UpdateClient("Насосная", db.Find("380501111111").TelNumber, false);
            view.DeleteClient("Котельная", "380502222222");

            string address;
            // A failed lookup puts the exception message in the label instead, so the window still
            // opens.
            try
            {
                address = ExternalIp.GetExternalIp(null).ToString();
            }
            catch (Exception ex)
            {
                address = ex.Message;
            }
            var router = new ServerNetworkRouter();
            router.Run();
            status.Text = "Внешний адрес: " + address + "\nПорт 8080 ожидает подключения";

            // Blocks until the form is closed.
            Application.Run(form);
        }
    }
}
