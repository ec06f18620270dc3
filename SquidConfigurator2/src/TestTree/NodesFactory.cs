/*
 * Builds nodes for the modem tree and fills them from TalveVio Modem objects. Each settings
 * control goes into its own child node. The server node gets server, network and SIM card
 * controls, and a client node gets network, SIM card and device controls. FillNode finds each
 * control by its type rather than its position, so it handles both node kinds and skips any
 * control a node lacks.
 */
using System.Windows.Forms;
using DevComponents.Tree;
using TalveVio;

namespace TestTree
{
    /// <summary>
    /// Creates tree nodes: a server's and a client's child nodes hold the settings controls.
    /// </summary>
    public class NodesFactory
    {
        public Node CreateRootNode()
        {
            return CreateNode("Сервер", new ServerSettings(), new NetworkSettings(), new SimCardSettings());
        }

        public Node CreateChildNode()
        {
            return CreateNode("Клиент", new NetworkSettings(), new SimCardSettings(), new DevicesControl());
        }

        /// <summary>
        /// Copies the modem's values into the node's settings controls; ConvertToModemType reads them back.
        /// </summary>
        public void FillNode(Node node, Modem modem)
        {
            node.Text = modem.Name;
            // Only direct children are visited, because CreateNode puts every settings control
            // exactly one level down.
            foreach (Node n in node.Nodes)
            {
                // Each child is tested against every control type; a child that matches none is
                // left unchanged.
                var server = n.HostedControl as ServerSettings;
                if (server != null)
                {
                    server.IpAddress = modem.IpAddress;
                    server.ServerPort = modem.ServerPort;
                }
                var network = n.HostedControl as NetworkSettings;
                if (network != null)
                {
                    // Throws NullReferenceException if modem.NetworkSettings is null on a node
                    // that has this control; the same holds for SimCardSettings below.
                    network.APN = modem.NetworkSettings.Apn;
                    network.Login = modem.NetworkSettings.Login;
                    network.Password = modem.NetworkSettings.Password;
                }
                var simCard = n.HostedControl as SimCardSettings;
                if (simCard != null)
                {
                    simCard.Number = modem.SimCardSettings.TelNumber;
                    simCard.PinCode = modem.SimCardSettings.PinCode;
                }
                var devices = n.HostedControl as DevicesControl;
                if (devices != null)
                {
                    // The list is joined into comma-separated text, so an empty list clears the
                    // box.
                    devices.SetConnectedDevices(modem.ConnectedDevices);
                }
            }
        }

        /// <summary>
        /// Through params, each caller passes its controls in display order. Every control gets its
        /// own child node, whose Text stays null.
        /// </summary>
        private static Node CreateNode(string text, params Control[] settings)
        {
            var node = new Node { Text = text };
            foreach (var control in settings)
            {
                node.Nodes.Add(new Node { HostedControl = control });
            }
            return node;
        }
    }
}
