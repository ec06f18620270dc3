/*
 * Drives the configurator's main window through its handlers and checks the device tree, the
 * status bar, the property grid, the project file and the files kept between starts. FormTests
 * gives each test a fresh temporary working folder, opens forms in it, and renders the tree as
 * text for whole-tree comparisons. ConfiguratorTests seeds that folder with the auto-save and
 * port-settings files before Start, so the window starts from them. What the window writes is read
 * back with CommonSerializer and from the registry.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing.Design;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using System.Windows.Forms.Design;
using Microsoft.Win32;
using SquidConfigurator2.ConfigurationView;
using TalveVio;
using TestTree;
using Xunit;

namespace Squid.Tests
{
    /// <summary>
    /// The configurator's main window in a folder of its own (it keeps its files in the working
    /// folder), driven through its own handlers.
    /// </summary>
    public abstract class FormTests : IDisposable
    {
        /// <summary>
        /// A unique folder under the system temp path, created while the field initializes, so it
        /// exists before the constructor makes it the working folder.
        /// </summary>
        protected readonly string dir = Directory.CreateDirectory(Path.Combine(Path.GetTempPath(), Guid.NewGuid().ToString())).FullName;
        /// <summary>
        /// Captured before the constructor moves the working folder, so Dispose can move it back.
        /// </summary>
        private readonly string oldDir = Environment.CurrentDirectory;
        private readonly List<Form> forms = new List<Form>();

        protected FormTests()
        {
            Environment.CurrentDirectory = dir;
        }

        public virtual void Dispose()
        {
            // The working folder is restored before the recursive delete, so the folder being
            // removed is no longer the process's current directory.
            forms.ForEach(f => f.Dispose());
            Environment.CurrentDirectory = oldDir;
            Directory.Delete(dir, true);
        }

        internal SquidConfiguratorForm Start()
        {
            var form = new SquidConfiguratorForm();
            // Every started form is kept so Dispose releases it, including any the test already
            // closed.
            forms.Add(form);
            form.Show();
            // Lets the messages queued by Show run, so the window has loaded before the test reads
            // it.
            Application.DoEvents();
            return form;
        }

        internal static TreeView Tree(SquidConfiguratorForm form)
        {
            return Gui.Get<BufferedTreeView>(form, "configurationView");
        }

        /// <summary>
        /// The tree as text: a node a line, "-" for each level down.
        /// </summary>
        internal static string Shown(SquidConfiguratorForm form)
        {
            // For example, a root Сервер with child COM1 and grandchild Клиент 1 gives
            // "Сервер|-COM1|--Клиент 1".
            return string.Join("|", Nodes(Tree(form).Nodes).Select(n => new string('-', n.Level) + n.Text));
        }

        internal static IEnumerable<TreeNode> Nodes(TreeNodeCollection nodes)
        {
            // Depth-first, each node before its children, which is the order Shown joins them in.
            return nodes.Cast<TreeNode>().SelectMany(n => new[] { n }.Concat(Nodes(n.Nodes)));
        }

        internal static void Select(SquidConfiguratorForm form, string text)
        {
            // Takes the first node anywhere in the tree with exactly this text. First throws if
            // there is none, so the texts tests select must exist and should be unique.
            Tree(form).SelectedNode = Nodes(Tree(form).Nodes).First(n => n.Text == text);
        }

    }

    public class ConfiguratorTests : FormTests
    {
        internal static string Status(SquidConfiguratorForm form)
        {
            return Gui.Get<ToolStripStatusLabel>(form, "stripInfoLabel").Text;
        }

        internal static object LastPath()
        {
            // Reads the last project path from the current user's registry, where the save test
            // expects the saved file's path.
            return Registry.GetValue("HKEY_CURRENT_USER\\Software\\Lanvivia\\SquidConfigurator2", "lastPath", null);
        }

        internal static List<object> Load(string file)
        {
            List<object> list = null;
            ProxySettings proxy = null;
            // LoadData fills both values by reference, but only the device list is returned.
            CommonSerializer.LoadData(file, ref list, ref proxy);
            return list;
        }

        [Fact]
        public void StartShowsDefaultOrSavedDevicesAndPortState()
        {
            // A fresh folder has no saved files, so the window starts with its default of one
            // server, one port and one client.
            Assert.Equal("Сервер|-COM1|--Клиент 1", Shown(Start()));

            // The window reads these two file names at start. The port path names a device that
            // doesn't exist, so the status reports it as unavailable.
            CommonSerializer.SaveData("auto_save.tmp.xml", SerializerTests.DeviceList(), new ProxySettings());
            CommonSerializer.SaveCommunicationSettings("com_settigns.tmp", new CommunicationManager { PortName = "/tmp/squid-none/ttyS1" });
            var form = Start();
            Assert.Equal("server|-COM7|--client", Shown(form));
            Assert.Contains("/tmp/squid-none/ttyS1 - НЕ ДОСТУПЕН", Status(form));
            form.Close();

            // pty.Port names a port that does exist, so the same status line then reports it as
            // available.
            using (var pty = new PtyPair(5))
            {
                CommonSerializer.SaveCommunicationSettings("com_settigns.tmp", new CommunicationManager { PortName = pty.Port });
                form = Start();
                Assert.Contains(pty.Port + " - ДОСТУПЕН", Status(form));
                form.Close();
            }
        }

        [Fact]
        public void ClientsAreAddedToTheirPortAndRemovedButNeverTheServer()
        {
            var devices = SerializerTests.DeviceList();
            // A second port after the shared list gives two ports to add clients under.
            devices.Add(new SerialPortModel { PortName = "COM9" });
            CommonSerializer.SaveData("auto_save.tmp.xml", devices, new ProxySettings());
            var form = Start();

            Select(form, "COM7");
            Gui.Click(form, "AddClient_Click");
            Select(form, "COM9");
            Gui.Click(form, "AddClient_Click");
            Gui.Click(form, "AddClient_Click");
            Select(form, "server");
            // Adding with the server selected still adds a client, to the last port: Клиент 4
            // lands under COM9. The three added clients come out as Клиент 2, 3 and 4.
            Gui.Click(form, "AddClient_Click");
            Assert.Equal("server|-COM7|--client|--Клиент 2|-COM9|--Клиент 3|--Клиент 4", Shown(form));
            var order = Gui.Get<ConfigViewController>(form, "configurationController_").Devices;
            // The controller's flat list keeps each client right after its port, in the tree's
            // order. That order is what ties clients to ports in the converters.
            Assert.Equal(new[] { "Modem", "SerialPortModel", "Modem", "Modem", "SerialPortModel", "Modem", "Modem" }, order.Select(d => d.GetType().Name));

            Select(form, "client");
            Gui.Click(form, "Remove_Click");
            Select(form, "COM9");
            Gui.Click(form, "Remove_Click");
            Select(form, "server");
            // Removing the server does nothing, while removing COM9 also takes its two clients.
            Gui.Click(form, "Remove_Click");
            Assert.Equal("server|-COM7|--Клиент 2", Shown(form));
        }

        /// <summary>
        /// Answers any service request with itself, so a type editor uses it as its editor service.
        /// A drop-down control it is handed receives the typed text as if the user entered it, and
        /// any dialog returns OK.
        /// </summary>
        private class EditorService : IServiceProvider, IWindowsFormsEditorService
        {
            private readonly string typed;

            public EditorService(string typed)
            {
                this.typed = typed;
            }

            public object GetService(Type serviceType)
            {
                return this;
            }

            public void DropDownControl(Control control)
            {
                control.Text = typed;
            }

            public void CloseDropDown()
            {
            }

            public DialogResult ShowDialog(Form dialog)
            {
                return DialogResult.OK;
            }
        }

        private static void Edit(PropertyGrid grid, string property, object value)
        {
            // Sets the value through the property descriptor as the grid would. The grid's
            // PropertyValueChanged handler is then called by hand with the old value, because
            // SetValue alone doesn't raise that event.
            var descriptor = TypeDescriptor.GetProperties(grid.SelectedObject)[property];
            var old = descriptor.GetValue(grid.SelectedObject);
            descriptor.SetValue(grid.SelectedObject, value);
            Gui.Call(grid, "OnPropertyValueChanged", new PropertyValueChangedEventArgs(grid.SelectedGridItem, old));
        }

        [Fact]
        public void PropertyGridEditsLandInTheDevices()
        {
            var form = Start();
            var grid = Gui.Get<PropertyGrid>(form, "objectProperty");
            Select(form, "Сервер");
            // The server node is shown through a wrapper, yet the edits below land in the server
            // Modem, as the checks at the end show.
            Assert.IsType<ServerObjectWrapper>(grid.SelectedObject);
            Edit(grid, "Name", "Главный");
            Edit(grid, "ServerPort", "6000");
            Edit(grid, "TelNumber", "380501112233");
            Edit(grid, "Login", "adm");

            Select(form, "Клиент 1");
            var client = (Modem)grid.SelectedObject;
            var editor = (UITypeEditor)TypeDescriptor.GetProperties(client)["ConnectedDevices"].GetEditor(typeof(UITypeEditor));
            // The property's own editor parses the typed text: "5, 7;9" splits at the comma and
            // semicolon and trims the spaces, giving 5, 7 and 9.
            Edit(grid, "ConnectedDevices", editor.EditValue(null, new EditorService("5, 7;9"), client.ConnectedDevices));

            var devices = Gui.Get<ConfigViewController>(form, "configurationController_").Devices;
            // devices[0] is the server and devices[2] the first client, since its port sits at
            // index 1.
            var server = (Modem)devices[0];
            Assert.Equal(new[] { "Главный", "6000", "380501112233", "adm" },
                new[] { server.Name, server.ServerPort, server.SimCardSettings.TelNumber, server.NetworkSettings.Login });
            Assert.Equal(new[] { "5", "7", "9" }, ((Modem)devices[2]).ConnectedDevices);
            // The rename shows in the tree at once.
            Assert.Equal("Главный|-COM1|--Клиент 1", Shown(form));
        }

        [Fact]
        public void SaveAsOpenAndSaveKeepTheDocument()
        {
            var form = Start();
            var file = Path.Combine(dir, "project.xml");
            // The save dialog is answered with the path. The default document is three devices,
            // and the path lands in the registry.
            Gui.Answer(() => Gui.Click(form, "SaveAsToolStripMenuItem_Click"), file);
            Assert.Equal(3, Load(file).Count);
            Assert.Equal(file, LastPath());

            Gui.Click(form, "NewProjectButton_Click");
            Select(form, "COM1");
            Gui.Click(form, "AddClient_Click");
            // Opening the saved file replaces the new project and its added client with the three
            // saved devices.
            Gui.Answer(() => Gui.Click(form, "OpenFileButton_Click"), file);
            Assert.Equal("Сервер|-COM1|--Клиент 1", Shown(form));

            Select(form, "COM1");
            Gui.Click(form, "AddClient_Click");
            // A plain save goes to the opened path without a dialog, and no auto-save file
            // appears.
            Gui.Click(form, "SaveSplitButton_ButtonClick");
            Assert.Equal(4, Load(file).Count);
            Assert.False(File.Exists("auto_save.tmp.xml"));

            // Cancelling the open dialog and picking a file that isn't a project both leave the
            // document as it was.
            Gui.Answer(() => Gui.Click(form, "OpenFileButton_Click"), "Cancel");
            Assert.Equal("Сервер|-COM1|--Клиент 1|--Клиент 2", Shown(form));
            File.WriteAllText(Path.Combine(dir, "broken.xml"), "not a project");
            Gui.Answer(() => Gui.Click(form, "OpenFileButton_Click"), Path.Combine(dir, "broken.xml"));
            Assert.Equal("Сервер|-COM1|--Клиент 1|--Клиент 2", Shown(form));
        }

        [Fact]
        public void ClosingSavesDevicesAndPortForTheNextStart()
        {
            var form = Start();
            Select(form, "COM1");
            Gui.Click(form, "AddClient_Click");
            // Closing writes the four devices to the auto-save file and the port to the
            // port-settings file, and the next Start reads both back.
            form.Close();
            Assert.Equal(4, Load("auto_save.tmp.xml").Count);
            CommunicationManager port;
            CommonSerializer.LoadCommunicationSettings("com_settigns.tmp", out port);
            Assert.Equal("COM1", port.PortName);

            form = Start();
            Assert.Equal("Сервер|-COM1|--Клиент 1|--Клиент 2", Shown(form));
        }
    }
}
