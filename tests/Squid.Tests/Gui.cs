using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;

namespace Squid.Tests
{
    /// <summary>
    /// Test helpers for the WinForms parts: private members, and answers for the modal dialogs a
    /// handler opens (Mono's own file dialogs and message boxes), given in the order they come.
    /// </summary>
    internal static class Gui
    {
        public static T Get<T>(object owner, string name)
        {
            return (T)owner.GetType().GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(owner);
        }

        public static object Call(object owner, string name, params object[] args)
        {
            return owner.GetType().GetMethod(name, BindingFlags.NonPublic | BindingFlags.Public | BindingFlags.Instance).Invoke(owner, args);
        }

        /// <summary>
        /// Clicks a handler with empty event arguments.
        /// </summary>
        public static void Click(object owner, string handler)
        {
            Call(owner, handler, null, EventArgs.Empty);
        }

        /// <summary>
        /// Runs an action that opens modal dialogs, answering each with the next answer: a file
        /// name or "Cancel" for a file dialog, a button text, or an action on the dialog. Returns
        /// the texts of the dialogs answered.
        /// </summary>
        public static List<string> Answer(Action action, params object[] answers)
        {
            var pending = new Queue<object>(answers);
            var seen = new List<string>();
            var timer = new Timer { Interval = 100 };
            Form last = null;
            int ticks = 0;
            timer.Tick += (s, e) =>
            {
                var dialog = Application.OpenForms.Cast<Form>().ToList().LastOrDefault(f => f.Modal);
                // A dialog is answered once it has settled.
                ticks = dialog == last ? ticks + 1 : 0;
                last = dialog;
                if (dialog == null || pending.Count == 0 || ticks < 3)
                    return;
                var next = pending.Dequeue();
                var message = dialog.GetType().GetField("msgbox_text", BindingFlags.NonPublic | BindingFlags.Instance);
                seen.Add(dialog.Text + ": " + (message != null ? message.GetValue(dialog) : string.Join(" ", All(dialog).OfType<Label>().Select(l => l.Text))));
                if (next is Action<Form>)
                {
                    // Run after this tick, so the timer answers the dialogs the action opens.
                    dialog.BeginInvoke(new Action(() => ((Action<Form>)next)(dialog)));
                    return;
                }
                var answer = (string)next;
                var fileDialog = dialog.GetType().GetField("owner", BindingFlags.NonPublic | BindingFlags.Instance)?.GetValue(dialog) as FileDialog;
                if (fileDialog != null)
                {
                    // The dialog's own Open/Save path is Mono's; the answer goes in as its result
                    // (closing it any other way counts as Cancel unless told not to).
                    if (answer != "Cancel")
                    {
                        fileDialog.FileName = answer;
                        typeof(FileDialog).GetField("disable_form_closed_event", BindingFlags.NonPublic | BindingFlags.Instance).SetValue(fileDialog, true);
                    }
                    dialog.DialogResult = answer == "Cancel" ? DialogResult.Cancel : DialogResult.OK;
                    return;
                }
                All(dialog).OfType<Button>().First(b => b.Text.Replace("&", "") == answer).PerformClick();
            };
            timer.Start();
            try
            {
                action();
            }
            finally
            {
                timer.Dispose();
            }
            return seen;
        }

        private static IEnumerable<Control> All(Control control)
        {
            foreach (Control child in control.Controls)
            {
                yield return child;
                foreach (var inner in All(child))
                    yield return inner;
            }
        }
    }
}

namespace Squid.Tests
{
    /// <summary>
    /// A socat pty pair: /tmp/squidpty/ttyS{n} is the COM port, /tmp/squidpty/peer{n} the device
    /// end (opened here as a SerialPort; the ioctl shim must be preloaded).
    /// </summary>
    internal sealed class PtyPair : System.IDisposable
    {
        public readonly string Port;
        public readonly System.IO.Ports.SerialPort Peer;
        public readonly string PeerPath;
        private readonly System.Diagnostics.Process socat;

        public PtyPair(int number, bool openPeer = true)
        {
            System.IO.Directory.CreateDirectory("/tmp/squidpty");
            Port = "/tmp/squidpty/ttyS" + number;
            var peer = "/tmp/squidpty/peer" + number;
            System.IO.File.Delete(peer);
            System.IO.File.Delete(Port);
            socat = System.Diagnostics.Process.Start(new System.Diagnostics.ProcessStartInfo("socat",
                "pty,raw,echo=0,link=" + Port + " pty,raw,echo=0,link=" + peer) { UseShellExecute = false });
            Xunit.Assert.True(ServiceTests.WaitFor(() => System.IO.File.Exists(peer) && System.IO.File.Exists(Port)));
            PeerPath = peer;
            if (!openPeer)
                return;
            Peer = new System.IO.Ports.SerialPort(peer) { Handshake = System.IO.Ports.Handshake.None, ReadTimeout = 5000 };
            Peer.Open();
        }

        public void Dispose()
        {
            Peer?.Close();
            socat.Kill();
        }
    }
}
