using System;
using System.Collections.Generic;
using System.Drawing;
using System.Drawing.Printing;
using System.IO;
using System.Linq;
using System.Windows.Forms;
using SquidConfigurator2;
using TalveVio;
using Xunit;

namespace Squid.Tests
{
    public class ToolbarTests : FormTests
    {
        private static Action<Form> SetProxy(string name, string port, bool use)
        {
            return dialog =>
            {
                Gui.Get<TextBox>(dialog, "nameTextBox").Text = name;
                Gui.Get<TextBox>(dialog, "portTextBox").Text = port;
                Gui.Get<CheckBox>(dialog, "useProxyCheckBox").Checked = use;
                Gui.Get<Button>(dialog, "okButton").PerformClick();
            };
        }

        private static string ShownProxy(TestTree.SquidConfiguratorForm form)
        {
            string shown = null;
            Gui.Answer(() => Gui.Click(form, "toolStripButton2_Click"), (Action<Form>)(dialog =>
            {
                shown = Gui.Get<TextBox>(dialog, "nameTextBox").Text + ":" + Gui.Get<TextBox>(dialog, "portTextBox").Text + ":" + Gui.Get<CheckBox>(dialog, "useProxyCheckBox").Checked;
                dialog.Close();
            }));
            return shown;
        }

        [Fact]
        public void ProxySettingsSurviveSaveOpenAndRestart()
        {
            var form = Start();
            Gui.Answer(() => Gui.Click(form, "toolStripButton2_Click"), SetProxy("proxy.local", "3128", true));
            var file = Path.Combine(Environment.CurrentDirectory, "project.xml");
            Gui.Answer(() => Gui.Click(form, "SaveAsToolStripMenuItem_Click"), file);
            Gui.Answer(() => Gui.Click(form, "toolStripButton2_Click"), SetProxy("other", "1", false));
            Gui.Answer(() => Gui.Click(form, "OpenFileButton_Click"), file);
            Assert.Equal("proxy.local:3128:True", ShownProxy(form));

            form.Close();
            Assert.Equal("proxy.local:3128:True", ShownProxy(Start()));
        }

        [Fact]
        public void ModemSettingsPrintFourModemsAPage()
        {
            var modems = Enumerable.Range(0, 6).Select(i => new Modem { Name = "m" + i, Role = i == 0 ? Role.Server : Role.Client }).ToList();
            var document = new CNetworkPrinting(modems);
            var rows = new List<int>();
            using (var page = new Bitmap(850, 1100))
            using (var graphics = Graphics.FromImage(page))
            {
                Gui.Call(document, "OnBeginPrint", new PrintEventArgs());
                PrintPageEventArgs args;
                do
                {
                    args = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    Gui.Call(document, "OnPrintPage", args);
                    rows.Add(Gui.Get<int>(document, "mCurrentRow"));
                }
                while (args.HasMorePages);
            }
            Assert.Equal(new[] { 4, 4 }, rows);
            Assert.Equal(2, Gui.Get<int>(document, "m_nTotalPages"));
        }
    }
}
