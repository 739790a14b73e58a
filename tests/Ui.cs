using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Net;
using System.Net.Sockets;
using System.Reflection;
using System.Threading;
using System.Windows.Forms;
using System.Xml.Linq;
using SyncFTP;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

namespace SyncFTP.Tests
{
    /// <summary>pyftpdlib on a free loopback port, serving a temporary folder.</summary>
    public sealed class FtpServer : IDisposable
    {
        public const string User = "user", Pass = "12345";
        public readonly string Root = Ui.TempDir();
        public readonly int Port;
        private readonly Process process;

        public FtpServer() : this(null) { }

        /// <summary>With a banner (a Python string literal's text) the server greets with it.</summary>
        internal FtpServer(string banner)
        {
            var listener = new TcpListener(IPAddress.Loopback, 0);
            listener.Start();
            Port = ((IPEndPoint)listener.LocalEndpoint).Port;
            listener.Stop();
            string run = banner == null ? "-m pyftpdlib" : "-c \"import runpy; from pyftpdlib.handlers import FTPHandler; " +
                $"FTPHandler.banner = '{banner}'; runpy.run_module('pyftpdlib', run_name='__main__')\"";
            process = Process.Start(new ProcessStartInfo("/usr/bin/python3",
                $"{run} -i 127.0.0.1 -p {Port} -w -d {Root} -u {User} -P {Pass}")
            { UseShellExecute = false, RedirectStandardError = true, RedirectStandardOutput = true });
            process.BeginErrorReadLine();
            process.BeginOutputReadLine();
            for (int i = 0; ; i++)
            {
                try { using (new TcpClient("127.0.0.1", Port)) return; }
                catch (SocketException) when (i < 100) { Thread.Sleep(100); }
            }
        }

        public void Dispose()
        {
            try { process.Kill(); process.WaitForExit(5000); } catch { }
            Directory.Delete(Root, true);
        }
    }

    /// <summary>
    /// The window connected through tab 接続 with a profile whose local folder and server folder
    /// are new, holding what setup puts there; disposing it disconnects and closes the window.
    /// </summary>
    public sealed class Connected : IDisposable
    {
        public readonly Form1 Form;
        public readonly string Local = Ui.TempDir(), Remote;

        public Connected(FtpServer server, Action<Connected> setup = null, string savePath = "0")
        {
            string folder = "t" + Guid.NewGuid().ToString("N");
            Remote = Path.Combine(server.Root, folder);
            Directory.CreateDirectory(Remote);
            setup?.Invoke(this);
            Form = Ui.Start(Ui.Profile("test", server.Port, local: Local, server: "/" + folder, savePath: savePath));
            Form.cBox_SetName.SelectedItem = "test";
            Ui.Raise(Form, "btn_Connect_Click");
            Assert.True(Data.Instance.IsConnect);
        }

        public string L(string name) => Path.Combine(Local, name);
        public string R(string name) => Path.Combine(Remote, name);

        public void Dispose()
        {
            Ui.Raise(Form, "btn_Dis_connect_Click");
            Form.Dispose();
        }
    }

    /// <summary>Drives Form1 and answers its modal dialogs as a user would.</summary>
    public static class Ui
    {
        public static readonly byte[] Binary = Enumerable.Range(0, 30000).Select(i => (byte)(i * 13)).ToArray();
        public const string Japanese = "日本語のテキストファイルです。文字コードを変換して転送します。";

        public static string TempDir()
        {
            string dir = Path.Combine(Path.GetTempPath(), "syncftp-" + Guid.NewGuid().ToString("N"));
            Directory.CreateDirectory(dir);
            return dir;
        }

        /// <summary>One profile table, rows in the order HostSetDialog writes them.</summary>
        public static string Profile(string name, int port, string pass = FtpServer.Pass, string local = "",
            string server = "/", string savePath = "0", string enc = "UTF8")
        {
            string[][] rows = {
                new[] { "Host", "127.0.0.1" }, new[] { "User", FtpServer.User }, new[] { "Pass", pass },
                new[] { "SavePath", savePath }, new[] { "LocalPath", local }, new[] { "ServerPath", server },
                new[] { "Enc", enc }, new[] { "PortNum", port.ToString() } };
            return string.Concat(rows.Select(r => $"<{name}><ItemName>{r[0]}</ItemName><Value>{r[1]}</Value></{name}>"));
        }

        /// <summary>Writes the settings file (null: none) and opens the main window on it.</summary>
        public static Form1 Start(params string[] profiles)
        {
            string file = Path.Combine(TempDir(), "connectSetFile.xml");
            if (profiles != null)
                File.WriteAllText(file, "<HostSet>" + string.Concat(profiles) + "</HostSet>");
            Data.Instance.ConnectSetFilePath = file;
            var form = new Form1();
            form.Show();
            Application.DoEvents();
            return form;
        }

        /// <summary>An item's value in a profile of the settings file.</summary>
        public static string Setting(string profile, string item) =>
            XDocument.Load(Data.Instance.ConnectSetFilePath).Root.Elements(profile)
                .Single(e => (string)e.Element("ItemName") == item).Element("Value").Value;

        public static T Get<T>(object owner, string field) =>
            (T)owner.GetType().GetField(field, BindingFlags.Instance | BindingFlags.NonPublic | BindingFlags.Public).GetValue(owner);

        /// <summary>Raises the handler that a button, list or check box of the form is wired to.</summary>
        public static void Raise(object owner, string handler) =>
            owner.GetType().GetMethod(handler, BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(owner, new object[] { owner, EventArgs.Empty });

        public static string Log(Form1 form) => form.tbox_Show_C.Text;

        /// <summary>
        /// Selects a row as a right-click does, opens the menu (its Popup) and clicks an item, or
        /// the named item of its submenu.
        /// </summary>
        public static void Menu(ListView list, string row, MenuItem item, string sub = null)
        {
            Assert.Contains(item, Popup(list, row));
            (sub == null ? item : item.MenuItems.Cast<MenuItem>().Single(m => m.Text == sub)).PerformClick();
        }

        /// <summary>Selects a row and opens the list's right-click menu; returns its items.</summary>
        public static MenuItem[] Popup(ListView list, string row)
        {
            Select(list, row);
            typeof(ContextMenu).GetMethod("OnPopup", BindingFlags.Instance | BindingFlags.NonPublic)
                .Invoke(list.ContextMenu, new object[] { EventArgs.Empty });
            return list.ContextMenu.MenuItems.Cast<MenuItem>().ToArray();
        }

        /// <summary>Opens the list's tab and selects a row (null: none) as a click does.</summary>
        public static void Select(ListView list, string row)
        {
            ((TabControl)list.Parent.Parent).SelectedTab = (TabPage)list.Parent;
            Application.DoEvents();
            list.SelectedItems.Clear();
            ListViewItem item = row == null ? null : list.Items.Cast<ListViewItem>().Single(i => i.Text == row);
            if (item != null) item.Selected = true;
            list.FocusedItem = item;
        }

        /// <summary>Double-clicks a row of a list.</summary>
        public static void Open(Form1 form, ListView list, string row)
        {
            Select(list, row);
            Raise(form, list == form.listView_Local ? "listView_Local_ItemActivate" : "listView_Remote_ItemActivate");
        }

        public static string[] Rows(ListView list) => list.Items.Cast<ListViewItem>().Select(i => i.Text).ToArray();

        /// <summary>A step answers one dialog: a MessageBox (its text is kept) or a form of the program.</summary>
        public static Action<Form, List<string>> Box(DialogResult answer) => (f, texts) =>
        {
            Assert.Equal("MessageBoxForm", f.GetType().Name);
            texts.Add((string)f.GetType().GetField("msgbox_text", BindingFlags.Instance | BindingFlags.NonPublic).GetValue(f));
            f.DialogResult = answer;
        };

        /// <summary>Fills the dialog's text boxes (name, text pairs) and clicks its button.</summary>
        public static Action<Form, List<string>> Fill(string button, params string[] boxes) => (f, texts) =>
        {
            for (int i = 0; i < boxes.Length; i += 2)
                ((TextBox)f.Controls.Find(boxes[i], true).Single()).Text = boxes[i + 1];
            var b = (Button)f.Controls.Find(button, true).Single();
            f.BeginInvoke(new Action(() => b.PerformClick()));
        };

        /// <summary>Runs an action and answers the dialogs it opens, in order; returns the MessageBox texts.</summary>
        public static List<string> Answer(Action action, params Action<Form, List<string>>[] steps)
        {
            var texts = new List<string>();
            int next = 0;
            Form last = null;
            Exception error = null;
            using (var timer = new System.Windows.Forms.Timer { Interval = 150 })
            {
                timer.Tick += (s, e) =>
                {
                    Form top = Application.OpenForms.Cast<Form>().ToList()
                        .LastOrDefault(f => !(f is Form1) && f.Visible && !f.IsDisposed);
                    if (top == null || top == last) return;
                    last = top;
                    try
                    {
                        if (next == steps.Length) throw new InvalidOperationException("unexpected dialog " + top.Text);
                        steps[next++](top, texts);
                    }
                    catch (Exception ex)
                    {
                        // A test never leaves a dialog open.
                        error = error ?? ex;
                        top.DialogResult = DialogResult.Cancel;
                    }
                };
                timer.Start();
                action();
            }
            if (error != null) throw new Xunit.Sdk.XunitException(error.ToString());
            Assert.Equal(steps.Length, next);
            return texts;
        }
    }
}
