/*
 * Drives the configurator form against a Python GSM-router script on the far end of a socat pty
 * pair, and checks the AT command lines the script logs. StartWithRouter builds the pair without
 * opening its peer and starts the script on the peer path. It then saves the device list and COM
 * settings naming the pty port, and starts the form. Commands are issued through a client node's
 * context menu, and the dialogs they open are answered through Gui.Answer. Dispose closes leftover
 * forms, kills the script and frees the pty.
 */
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Threading;
using System.Windows.Forms;
using SquidConfigurator2;
using SquidConfigurator2.ConfigurationView;
using TalveVio;
using TestTree;
using Xunit;

namespace Squid.Tests
{
    /// <summary>
    /// Commands to the GSM router on the configurator's COM port: a pty pair with the device
    /// stand-in (stubs/gsm_router.py) on its other end.
    /// </summary>
    public class RouterTests : FormTests
    {
        private PtyPair pty;
        private Process device;
        private string log;

        private SquidConfiguratorForm StartWithRouter(int number, string options = "")
        {
            // The peer is left unopened because the router script opens it.
            pty = new PtyPair(number, false);
            log = Path.Combine(dir, "router.log");
            device = Process.Start(new ProcessStartInfo("python3", "\"" + Path.Combine(ServiceTests.Stubs, "gsm_router.py") + "\" " + pty.PeerPath + " \"" + log + "\" " + options) { UseShellExecute = false });
            CommonSerializer.SaveData("auto_save.tmp.xml", SerializerTests.DeviceList(), new ProxySettings());
            CommonSerializer.SaveCommunicationSettings("com_settigns.tmp", new CommunicationManager { PortName = pty.Port });
            return Start();
        }

        public override void Dispose()
        {
            foreach (var form in Application.OpenForms.Cast<Form>().ToList())
                form.Close();
            device?.Kill();
            pty?.Dispose();
            base.Dispose();
        }

        /// <summary>
        /// Gives an empty list until the script has created its log, so polling predicates never
        /// throw.
        /// </summary>
        private List<string> Logged()
        {
            return File.Exists(log) ? File.ReadAllLines(log).ToList() : new List<string>();
        }

        /// <summary>
        /// Right-clicks a client in the tree and picks an item of its menu.
        /// </summary>
        private static void ClientCommand(SquidConfiguratorForm form, string client, int item)
        {
            var node = ConfiguratorTests.Nodes(ConfiguratorTests.Tree(form).Nodes).First(n => n.Text == client);
            var controller = Gui.Get<ConfigViewController>(form, "configurationController_");
            // The right-click lands 2 pixels inside the node's bounds, so it falls on that node.
            controller.HandleMouseUp(null, new MouseEventArgs(MouseButtons.Right, 1, node.Bounds.X + 2, node.Bounds.Y + 2, 0));
            var menu = Gui.Get<ContextMenuStrip>(controller, "clientMenu");
            // Closing the menu before PerformClick leaves no popup open. In these tests, item 0
            // writes settings, 1 opens calibration and 2 opens the file upload.
            menu.Close();
            menu.Items[item].PerformClick();
        }

        [Fact]
        public void WriteSettingsSendsTheClientCommandList()
        {
            var form = StartWithRouter(6);
            ClientCommand(form, "client", 0);
            // The schedule command is the last one sent, so waiting for it means the whole list is
            // logged.
            Assert.True(ServiceTests.WaitFor(() => Logged().Any(l => l.StartsWith("AT+schdl"))));
            Assert.Equal(new[] { "AT+MCMN = 380671234567", "AT+MMR = 2", "AT+MICS = internet,user,pw", "AT+MSI=380501112233,5000",
                "AT+MSIP=0", "AT+MPIN = \"1234\"", "AT+RTCD=6, 5, 2020", "AT+RTCT=7, 8, 9", "AT+MBDA =5", "AT+MCOMM=19200, 7, O, 1",
                "AT+NTM =1", "AT+SFS =2", "AT+NTPP =3", "AT+NTPS =pool.ntp.org", "AT+EML = \"a@b.c\"", "AT+schdl =1" }, Logged());

            var modems = SerializerTests.DeviceList().OfType<Modem>().ToList();
            modems[1].ModemSettings.Parity = System.IO.Ports.Parity.Mark;
            // Index 0 is the server and 1 the client, as DeviceList orders them. Mark parity must
            // come out as "M", and each command is preceded by a space and ended by a newline.
            Assert.Contains(" AT+MCOMM=19200, 7, M, 1\n", new TestTree.model.AtCommandsGenerator().GenerateClientCommands(modems[0], modems[1]));
        }

        [Fact]
        public void CalibrationSendsChannelCommandsAndRefusesABadScale()
        {
            var form = StartWithRouter(7);
            var culture = Thread.CurrentThread.CurrentCulture;
            // In uk-UA the decimal separator is a comma, so "0,5" is read as 0.5 and must still be
            // sent as "0.5". The old culture is put back after the dialogs.
            Thread.CurrentThread.CurrentCulture = new System.Globalization.CultureInfo("uk-UA");
            // The action fills in the calibration form. The bad scale "много" raises a message
            // box, which the trailing "OK" answers, so two dialogs are seen.
            var seen = Gui.Answer(() => ClientCommand(form, "client", 1), (Action<Form>)(calibration =>
            {
                Gui.Get<NumericUpDown>(calibration, "aiId").Value = 3;
                Gui.Click(calibration, "minButton_Click");
                Gui.Click(calibration, "maxButton_Click");
                Gui.Get<TextBox>(calibration, "minScaleTextBox").Text = "0,5";
                Gui.Get<TextBox>(calibration, "maxScaleTextBox").Text = "100";
                Gui.Click(calibration, "SetupScaleButtonClick");
                Gui.Get<TextBox>(calibration, "maxScaleTextBox").Text = "много";
                Gui.Click(calibration, "SetupScaleButtonClick");
                calibration.Close();
            }), "OK");
            Thread.CurrentThread.CurrentCulture = culture;
            Assert.Equal(2, seen.Count);
            Assert.True(ServiceTests.WaitFor(() => Logged().Count == 3));
            // The pause lets any late command show up, so the check proves the bad scale sent
            // nothing.
            Thread.Sleep(500);
            Assert.Equal(new[] { "AT+AICMIN = 3", "AT+AICMAX = 3", "AT+AIS = 3, 0.5, 100" }, Logged());
        }

        /// <summary>
        /// Picks a file in the upload dialog and writes it; gives the error the upload ended with.
        /// </summary>
        private string Upload(SquidConfiguratorForm form, string file, params object[] more)
        {
            string error = null;
            // Answers the upload form with the action, its file dialog with the file name, and any
            // further dialogs with the extra answers.
            Gui.Answer(() => ClientCommand(form, "client", 2), new object[] { (Action<Form>)(upload =>
            {
                Gui.Click(upload, "buttonFileBrowse_Click");
                try
                {
                    Gui.Click(upload, "buttonWrite_Click");
                }
                catch (System.Reflection.TargetInvocationException e)
                {
                    // Gui.Click invokes by reflection, so a handler's exception arrives wrapped,
                    // and its inner message is the upload's error.
                    error = e.InnerException.Message;
                }
                upload.Close();
            }), file }.Concat(more).ToArray());
            return error;
        }

        [Fact]
        public void FileUploadSendsBlocksAndResendsANakedOne()
        {
            var form = StartWithRouter(8, "--nak 2 --noise 3");
            var file = Path.Combine(dir, "data.bin");
            var data = Enumerable.Range(0, 300).Select(i => (byte)i).ToArray();
            File.WriteAllBytes(file, data);
            Assert.Null(Upload(form, file));
            Assert.True(ServiceTests.WaitFor(() => Logged().Any(l => l.StartsWith("EOT"))));
            // The script refuses block 2 once, and the block is sent again.
            Assert.Equal(new[] { "AT+MFUPL=data.bin", "block 1 ACK", "block 2 NAK", "block 2 ACK", "block 3 ACK", "EOT 384 bytes" }, Logged());
            // 300 bytes fill three 128-byte blocks, 384 bytes in all, so the last 84 are padded
            // with 0x1A.
            Assert.Equal(data.Concat(Enumerable.Repeat((byte)0x1A, 84)), File.ReadAllBytes(log + ".data.bin"));

            var longName = Path.Combine(dir, "longername.bin");
            File.WriteAllBytes(longName, data);
            // The longer name brings up a message box, answered "OK". The log stays at 6 lines, so
            // nothing more was sent.
            Assert.Null(Upload(form, longName, "OK"));
            Assert.Equal(6, Logged().Count);
        }

        [Fact]
        public void FileUploadWithoutDeviceStopsOnCancelOrEndsWithTimeout()
        {
            // Only the pty pair is made, with no script on its peer, so nothing answers the
            // upload.
            pty = new PtyPair(9, false);
            CommonSerializer.SaveData("auto_save.tmp.xml", SerializerTests.DeviceList(), new ProxySettings());
            CommonSerializer.SaveCommunicationSettings("com_settigns.tmp", new CommunicationManager { PortName = pty.Port });
            var form = Start();
            var file = Path.Combine(dir, "data.bin");
            File.WriteAllBytes(file, new byte[10]);
            // Cancels once the upload waits for the device.
            var cancel = new System.Windows.Forms.Timer { Interval = 500 };
            cancel.Tick += (s, e) =>
            {
                var upload = Application.OpenForms.OfType<FileUploadForm>().SingleOrDefault();
                if (upload != null && Gui.Get<GroupBox>(upload, "groupBoxProgres").Text == "Синхронизация..")
                {
                    cancel.Stop();
                    Gui.Click(upload, "buttonCancel_Click");
                }
            };
            cancel.Start();
            var watch = Stopwatch.StartNew();
            Assert.Null(Upload(form, file));
            // Cancelling must end the upload in under 10 seconds with no error.
            Assert.True(watch.Elapsed.TotalSeconds < 10);

            // The timer has stopped, so the second upload runs until it gives up with "Wait
            // timeout".
            Assert.Equal("Wait timeout", Upload(form, file));
        }

        [Fact]
        public void ClockDialogSendsDateAndTime()
        {
            var form = StartWithRouter(10);
            Gui.Click(form, "dateTimeBtn_Click");
            var dialog = Application.OpenForms.OfType<DateTimeDialog>().Single();
            Gui.Get<DateTimePicker>(dialog, "dateTimePicker1").Value = new DateTime(2026, 12, 13, 9, 5, 7);
            Gui.Click(dialog, "setupTimeButton_Click");
            Assert.True(ServiceTests.WaitFor(() => Logged().Count == 2));
            // The clock dialog sends day, month, year and then hour, minute, second, with no
            // spaces, unlike the write-settings commands.
            Assert.Equal(new[] { "AT+RTCD=13,12,2026", "AT+RTCT=9,5,7" }, Logged());
        }
    }
}
