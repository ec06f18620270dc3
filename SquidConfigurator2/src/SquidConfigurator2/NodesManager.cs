/*
 * Builds the modem tree shown in a TreeGX and converts it to and from a list of Modem objects. The
 * first top-level node is the server. Its children without a hosted control are treated as
 * clients, and each node's settings are read from the hosted controls of its direct children.
 * FillModemsModel walks the server and then the clients in that shape, and LoadModel rebuilds the
 * tree with the first modem as the server. Each node created here gets a context menu whose clicks
 * are passed to the form for the selected node.
 */
using System;
using System.Collections.Generic;
using System.Windows.Forms;
using DevComponents.Tree;
using TalveVio;
using TestTree;

namespace SquidConfigurator2
{
    public class NodesManager
    {
        private SquidConfiguratorForm _form;
        private TreeGX treeGX1;
        public NodesManager(SquidConfiguratorForm form, TreeGX treeGX1)
        {
            _form = form;
            this.treeGX1 = treeGX1;
        }
        public void AddClient()
        {
            Node rootNode;
            if (treeGX1.Nodes.Count > 0)
            {
                rootNode = treeGX1.Nodes[0];
            }
            else
            {
                return;
            }

            int cnt = rootNode.Nodes.Count;
            // The number is the root's child count minus 2, so it depends on how many settings
            // children the root has: with 3 children the new node is "Client 1", with 5 it is
            // "Client 3", and after a removal a number can repeat.
            string name = string.Format("Client {0}", cnt - 2);
            NodesFactory factory = new NodesFactory();
            Node crntNode = factory.CreateChildNode();

            AddContextMenu(crntNode);
            crntNode.Text = name;
            rootNode.Nodes.Add(crntNode);

            treeGX1.Refresh();
        }
        public void RemoveClient()
        {
            Node rootNode;
            if (treeGX1.Nodes.Count > 0)
            {
                rootNode = treeGX1.Nodes[0];
            }
            else
            {
                return;
            }

            Node selectedNode = treeGX1.SelectedNode;
            if (selectedNode != null)
            {
                int indx = rootNode.Nodes.IndexOf(selectedNode);
                if (indx >= 0)
                {
                    Node n = rootNode.Nodes[indx];
                    // Only a direct child of the root that has children of its own is removed, so
                    // childless children and the root itself (index -1) are left alone.
                    if (n.Nodes.Count > 0)
                    {
                        n.Nodes.Clear();
                        rootNode.Nodes.RemoveAt(indx);
                    }
                }
            }
        }
        public void AddServer()
        {
            // Any existing tree is discarded, so the new server node starts as the only top-level
            // node.
            ClearAllNodes();
            treeGX1.BeginUpdate();

            NodesFactory factory = new NodesFactory();
            Node srvNode = factory.CreateRootNode();

            AddContextMenu(srvNode);
            treeGX1.Nodes.Clear();
            treeGX1.Nodes.AddRange(new Node[] { srvNode });

            treeGX1.EndUpdate();
        }
        public void ClearAllNodes()
        {
            treeGX1.BeginUpdate();

            // Clears two levels below each top-level node before clearing the top level itself.
            foreach (Node rootNode in treeGX1.Nodes)
            {
                foreach (Node n in rootNode.Nodes)
                {
                    n.Nodes.Clear();
                }
                rootNode.Nodes.Clear();
            }
            treeGX1.Nodes.Clear();

            treeGX1.EndUpdate();
        }
        public void LoadModel(List<Modem> modemsModel)
        {
            treeGX1.BeginUpdate();

            Node rootNode;
            // Precondition: a root must already exist, as after AddServer; on an empty tree
            // nothing is loaded, and the batch update is closed before returning.
            if (treeGX1.Nodes.Count > 0)
            {
                rootNode = treeGX1.Nodes[0];
            }
            else
            {
                treeGX1.EndUpdate();
                return;
            }

            ClearAllNodes();

            NodesFactory factory = new NodesFactory();

            // The first modem becomes the server whatever its Role; an empty list leaves the tree
            // empty, and the loop below does not run.
            if (modemsModel.Count > 0)
            {
                Node srvNode = factory.CreateRootNode();
                AddContextMenu(srvNode);
                factory.FillNode(srvNode, modemsModel[0]);
                treeGX1.Nodes.Add(srvNode);
                rootNode = srvNode;
            }

            for (int i = 1; i < modemsModel.Count; ++i)
            {
                Node n = factory.CreateChildNode();
                factory.FillNode(n, modemsModel[i]);
                AddContextMenu(n);
                rootNode.Nodes.Add(n);
            }

            treeGX1.EndUpdate();
        }
        public void FillModemsModel(List<Modem> modemsModel)
        {
            // Throws if the tree has no top-level node; modems are appended to the given list,
            // which is not cleared first.
            Node rootNode = treeGX1.Nodes[0];
            Modem mdm = ConvertToModemType(rootNode);
            mdm.Role = Role.Server;
            modemsModel.Add(mdm);
            foreach (Node n in rootNode.Nodes)
            {
                // Children with a hosted control hold the server's own settings, so only the
                // others count as clients; Role comes from tree position, not from any stored
                // value.
                if (n.HostedControl == null)
                {
                    mdm = ConvertToModemType(n);
                    mdm.Role = Role.Client;
                    modemsModel.Add(mdm);
                }
            }

        }
        public Modem ConvertToModemType(Node rootNode)
        {
            Modem mdm = new Modem();
            mdm.Name = rootNode.Text;

            foreach (Node n in rootNode.Nodes)
            {
                if (n.HostedControl != null)
                {
                    // Matching is by exact runtime type, so a control derived from one of these
                    // classes is not read; settings with no matching child keep the new Modem's
                    // defaults.
                    Type tpValue = n.HostedControl.GetType();
                    if (tpValue == typeof(TestTree.NetworkSettings))
                    {
                        TestTree.NetworkSettings control = (n.HostedControl as TestTree.NetworkSettings);

                        mdm.NetworkSettings.Apn = control.APN;
                        mdm.NetworkSettings.Login = control.Login;
                        mdm.NetworkSettings.Password = control.Password;
                    }
                    if (tpValue == typeof(TestTree.SimCardSettings))
                    {
                        TestTree.SimCardSettings control = n.HostedControl as TestTree.SimCardSettings;

                        mdm.SimCardSettings.TelNumber = control.Number;
                        mdm.SimCardSettings.PinCode = control.PinCode;
                    }
                    if (tpValue == typeof(TestTree.DevicesControl))
                    {
                        TestTree.DevicesControl control = n.HostedControl as TestTree.DevicesControl;

                        mdm.ConnectedDevices = control.GetConnectedDevices();
                    }
                    if (tpValue == typeof(TestTree.ServerSettings))
                    {
                        TestTree.ServerSettings control = n.HostedControl as TestTree.ServerSettings;

                        mdm.IpAddress = control.IpAddress;
                        mdm.ServerPort = control.ServerPort;
                    }
                }
            }
            return mdm;
        }

        void AddContextMenu(Node node)
        {
            if (node.ContextMenu == null)
            {//меню можно создавать только один раз
                MenuItem rightItem_1 = new System.Windows.Forms.MenuItem();
                rightItem_1.Text = "Загрузить";

                MenuItem rightItem_2 = new System.Windows.Forms.MenuItem();
                rightItem_2.Text = "Прочитать";

                MenuItem customItem = new System.Windows.Forms.MenuItem("Настроить");

                MenuItem removeItem = new System.Windows.Forms.MenuItem("Удалить");

                // All four items share one handler, which tells them apart by their Text, so these
                // strings and the ones compared in OnContextMenuClick must stay identical.
                rightItem_1.Click += OnContextMenuClick;
                rightItem_2.Click += OnContextMenuClick;
                customItem.Click += OnContextMenuClick;
                removeItem.Click += OnContextMenuClick;

                ContextMenu contextMenuNew = new System.Windows.Forms.ContextMenu();
                contextMenuNew.MenuItems.Add(rightItem_1);
                contextMenuNew.MenuItems.Add(rightItem_2);
                contextMenuNew.MenuItems.Add(customItem);
                contextMenuNew.MenuItems.Add(removeItem);
                node.ContextMenu = contextMenuNew;
            }
        }

        void OnContextMenuClick(object sender, EventArgs e)
        {
            MenuItem it = (MenuItem)sender;
            // The handler works on the tree's selected node, not on the node whose menu was
            // opened, and converts it before checking which item was clicked.
            Node n = treeGX1.SelectedNode;

            Modem mdm = ConvertToModemType(n);

            if (it.Text == "Загрузить")
            {
                _form.OnUploadSettings(mdm, null);
            }
            else if (it.Text == "Прочитать")
            {
                _form.OnDownloadSettings(mdm, null);
            }
            else if (it.Text == "Удалить")
            {
                // Removal goes through RemoveClient, so it happens only for a selected client node
                // that has children.
                RemoveClient();
            }
        }
    }
}
