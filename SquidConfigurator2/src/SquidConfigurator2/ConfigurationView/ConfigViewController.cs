using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows.Forms;
using TalveVio;

namespace SquidConfigurator2.ConfigurationView
{
    /// <summary>
    /// Device tree and property grid. The tree follows the device list in its saved order:
    /// the server at the root, COM ports under it, under each port the clients after it in the list.
    /// </summary>
    public class ConfigViewController
    {
        private const int ServerImage = 0;
        private const int PortImage = 1;
        private const int ClientImage = 2;

        private readonly BufferedTreeView tree;
        private readonly PropertyGrid grid;
        private readonly ContextMenuStrip clientMenu = new ContextMenuStrip();
        private CommunicationManager commManager;

        public ConfigViewController(BufferedTreeView tree, PropertyGrid grid)
        {
            this.tree = tree;
            this.grid = grid;
            // Команды GSM-маршрутизатору клиента через подключенный COM-порт.
            clientMenu.Items.Add("Записать настройки в модем", null, (s, e) => Writer().WriteSettings((Modem)Devices[0], SelectedModem()));
            clientMenu.Items.Add("Калибровка", null, (s, e) => new CalibrationForm { Writer = Writer(), Modem = SelectedModem() }.ShowDialog());
            clientMenu.Items.Add("Загрузка файла", null, (s, e) => new FileUploadForm(Writer()).ShowDialog());
        }

        private CommandWriter Writer()
        {
            return new CommandWriter(commManager);
        }

        private Modem SelectedModem()
        {
            return (Modem)tree.SelectedNode.Tag;
        }

        /// <summary>
        /// Device list in tree order: server, port, its clients, next port...
        /// </summary>
        public List<object> Devices
        {
            get
            {
                var devices = new List<object>();
                AddDevices(tree.Nodes, devices);
                return devices;
            }
        }

        private static void AddDevices(TreeNodeCollection nodes, List<object> devices)
        {
            foreach (TreeNode node in nodes)
            {
                devices.Add(node.Tag);
                AddDevices(node.Nodes, devices);
            }
        }

        /// <summary>
        /// Default structure: a server, one port and one client.
        /// </summary>
        public void NewProject()
        {
            AttachModems(new List<object>
            {
                new Modem { Name = "Сервер", Role = Role.Server },
                new SerialPortModel(),
                new Modem { Name = "Клиент 1", Role = Role.Client }
            });
        }

        /// <summary>
        /// Shows a device list; null (a cancelled open) changes nothing.
        /// </summary>
        public void AttachModems(List<object> devices)
        {
            if (devices == null)
            {
                return;
            }
            tree.BeginUpdate();
            tree.Nodes.Clear();
            grid.SelectedObject = null;
            TreeNode server = null;
            TreeNode port = null;
            foreach (var device in devices)
            {
                if (server == null)
                {
                    server = AddNode(tree.Nodes, device, ServerImage);
                }
                else if (device is SerialPortModel)
                {
                    port = AddNode(server.Nodes, device, PortImage);
                }
                else
                {
                    AddNode((port ?? server).Nodes, device, ClientImage);
                }
            }
            tree.ExpandAll();
            tree.EndUpdate();
        }

        private static TreeNode AddNode(TreeNodeCollection nodes, object device, int image)
        {
            var node = new TreeNode(DeviceName(device), image, image) { Tag = device };
            nodes.Add(node);
            return node;
        }

        private static string DeviceName(object device)
        {
            var modem = device as Modem;
            return modem != null ? modem.Name : ((SerialPortModel)device).PortName;
        }

        /// <summary>
        /// Adds a client to the selected port or to the selected client's port.
        /// </summary>
        public void AddClick()
        {
            var selected = tree.SelectedNode;
            if (selected == null)
            {
                return;
            }
            var port = selected.Tag is SerialPortModel ? selected : selected.Parent;
            if (port == null || !(port.Tag is SerialPortModel))
            {
                return;
            }
            var client = new Modem { Name = "Клиент " + Devices.Count(d => d is Modem), Role = Role.Client };
            tree.SelectedNode = AddNode(port.Nodes, client, ClientImage);
            port.Expand();
        }

        /// <summary>
        /// Removes the selected client, or a port with its clients; the server is not removed.
        /// </summary>
        public void RemoveClick()
        {
            var selected = tree.SelectedNode;
            if (selected == null || selected.Parent == null)
            {
                return;
            }
            selected.Remove();
            SelectionChange(tree.SelectedNode);
        }

        /// <summary>
        /// Shows the selected device in the property grid, the server through ServerObjectWrapper.
        /// </summary>
        public void SelectionChange(TreeNode node)
        {
            if (node == null)
            {
                grid.SelectedObject = null;
            }
            else if (node.Parent == null)
            {
                grid.SelectedObject = new ServerObjectWrapper((Modem)node.Tag);
            }
            else
            {
                grid.SelectedObject = node.Tag;
            }
        }

        /// <summary>
        /// A right click selects the node under the pointer; on a client it opens the command menu.
        /// </summary>
        public void HandleMouseUp(object sender, MouseEventArgs e)
        {
            if (e.Button != MouseButtons.Right)
            {
                return;
            }
            var node = tree.GetNodeAt(e.X, e.Y);
            if (node != null)
            {
                tree.SelectedNode = node;
            }
            if (node != null && node.Parent != null && node.Tag is Modem)
            {
                foreach (ToolStripItem item in clientMenu.Items)
                {
                    item.Enabled = commManager != null;
                }
                clientMenu.Show(tree, e.Location);
            }
        }

        public void objectPropertyParentChanged(object sender, EventArgs e)
        {
            grid.Refresh();
        }

        /// <summary>
        /// A renamed device shows its new name in the tree.
        /// </summary>
        public void objectPropertyPropertyValueChanged(object sender, PropertyValueChangedEventArgs e)
        {
            if (tree.SelectedNode != null)
            {
                tree.SelectedNode.Text = DeviceName(tree.SelectedNode.Tag);
            }
        }

        /// <summary>
        /// Keeps the COM port manager for GSM router commands and opens the port.
        /// </summary>
        /// <returns>true if the port is open.</returns>
        public bool AttachCommManager(CommunicationManager manager)
        {
            commManager = manager;
            return commManager.OpenPort();
        }

        public void DetachCommManager()
        {
            if (commManager != null)
            {
                commManager.ClosePort();
                commManager = null;
            }
        }
    }
}
