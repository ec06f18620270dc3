/*
 * Drives the configurator form through its toolbar handlers and drives the modem settings print
 * document by hand. Proxy tests fill the proxy dialog, save and reopen a project file, and start a
 * second form to see the values persist. Print tests call the document's begin and page handlers
 * directly and record the row it has reached after each page.
 */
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
        /// <summary>
        /// Returns a dialog handler that fills the name, port and use-proxy fields and confirms
        /// with OK.
        /// </summary>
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
            // The dialog is closed without OK, so reading the values leaves them unchanged; the
            // check box adds True or False, as in proxy.local:3128:True.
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
            // Overwriting the values after saving means only the later open can bring the saved
            // ones back.
            Gui.Answer(() => Gui.Click(form, "toolStripButton2_Click"), SetProxy("other", "1", false));
            Gui.Answer(() => Gui.Click(form, "OpenFileButton_Click"), file);
            Assert.Equal("proxy.local:3128:True", ShownProxy(form));

            form.Close();
            // A new form from Start must show the values saved by the closed one.
            Assert.Equal("proxy.local:3128:True", ShownProxy(Start()));
        }

        /// <summary>
        /// Prints a document of the given number of modems; gives the row reached after each page.
        /// </summary>
        private static List<int> Print(int count, Action<PrinterSettings> settings, out CNetworkPrinting document)
        {
            // Modem 0 is the server and the rest are clients, named m0, m1 and so on.
            var modems = Enumerable.Range(0, count).Select(i => new Modem { Name = "m" + i, Role = i == 0 ? Role.Server : Role.Client }).ToList();
            document = new CNetworkPrinting(modems);
            settings(document.PrinterSettings);
            var rows = new List<int>();
            using (var page = new Bitmap(850, 1100))
            using (var graphics = Graphics.FromImage(page))
            {
                // OnBeginPrint runs once before the page loop, then OnPrintPage runs until it
                // leaves HasMorePages false.
                Gui.Call(document, "OnBeginPrint", new PrintEventArgs());
                PrintPageEventArgs args;
                do
                {
                    // Each page gets fresh arguments: margin bounds of 650 by 900 at 100,100
                    // inside an 850 by 1100 page that matches the bitmap.
                    args = new PrintPageEventArgs(graphics, new Rectangle(100, 100, 650, 900), new Rectangle(0, 0, 850, 1100), new PageSettings());
                    Gui.Call(document, "OnPrintPage", args);
                    rows.Add(Gui.Get<int>(document, "mCurrentRow"));
                }
                while (args.HasMorePages);
            }
            return rows;
        }

        [Fact]
        public void ModemSettingsPrintFourModemsAPage()
        {
            CNetworkPrinting document;
            Assert.Equal(new[] { 4, 4 }, Print(6, s => { }, out document));
            Assert.Equal(2, Gui.Get<int>(document, "m_nTotalPages"));

            // Page 2 of 3 alone: modems 4 to 7.
            Assert.Equal(new[] { 8 }, Print(9, s => { s.PrintRange = PrintRange.SomePages; s.FromPage = 2; s.ToPage = 2; }, out document));
            // Only one page is rendered, ending at row 8, and the document reports page 2 as
            // current.
            Assert.Equal(2, Gui.Get<int>(document, "mCurrentPage"));
        }
    }
}
