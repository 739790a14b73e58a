/*
 * Drives the connection tab of Form1 through its real handlers. Each test writes a settings file
 * with Ui.Start, raises button handlers with Ui.Raise, and answers the modal dialogs those
 * handlers open, in order, through Ui.Answer with Box and Fill steps. Profile tests read the
 * outcome back from the combo box and from the saved XML. Connection tests log into the FtpServer
 * fixture and check Data.Instance.IsConnect, both file lists and the log text box. The last test
 * briefly changes a private field of Screen.PrimaryScreen and restores it in a finally block.
 */
using System.Drawing;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using SyncFTP;
using Xunit;
using static SyncFTP.Tests.Ui;

namespace SyncFTP.Tests
{
    /// <summary>
    /// xUnit creates one FtpServer for the whole class, so all connection tests here log into the
    /// same pyftpdlib process and share its root folder.
    /// </summary>
    public class ConnectTabTests : IClassFixture<FtpServer>
    {
        private readonly FtpServer server;
        public ConnectTabTests(FtpServer server) { this.server = server; }

        /// <summary>
        /// Items are returned as object[] so Assert.Equal can compare them with an object[] of
        /// expected names.
        /// </summary>
        private static object[] Combo(Form1 form) => form.cBox_SetName.Items.Cast<object>().ToArray();
        /// <summary>
        /// Reads the file that Start pointed Data.Instance.ConnectSetFilePath at. Each profile is
        /// stored as elements named after it, so "&lt;two&gt;" in the text means profile two is
        /// still saved.
        /// </summary>
        private static string Saved() => File.ReadAllText(Data.Instance.ConnectSetFilePath);

        [Fact]
        public void StartFillsComboFromSettingsFileOrLogsItsAbsence()
        {
            // SetConnectComboBox adds one entry per DataSet table, so the two profiles appear in
            // the order they were written.
            using (Form1 form = Start(Profile("first", 21), Profile("second", 21)))
                Assert.Equal(new object[] { "first", "second" }, Combo(form));
            // Start(null) writes no settings file, so loading fails, the error is logged and the
            // combo box stays empty.
            using (Form1 form = Start(null))
            {
                Assert.Empty(Combo(form));
                Assert.Contains("設定読込み処理でエラーが発生しました", Log(form));
            }
        }

        [Fact]
        public void NewConnectSavesProfileAfterRefusingMissingFields()
        {
            using (Form1 form = Start(Profile("old", 21)))
            {
                // Each of the first three Fill steps leaves one required box empty, and its
                // MessageBox is answered by the Box step after it. The dialog stays open, so the
                // next Fill reuses it. The last Fill enters the port "2x", which is not a number.
                var texts = Answer(() => Raise(form, "btn_NewConnect_Click"),
                    Fill("btn_Set_Ok", "tBox_SetName", "", "tBox_Host", "h", "tBox_User", "u"), Box(DialogResult.OK),
                    Fill("btn_Set_Ok", "tBox_SetName", "new", "tBox_Host", "", "tBox_User", "u"), Box(DialogResult.OK),
                    Fill("btn_Set_Ok", "tBox_SetName", "new", "tBox_Host", "h", "tBox_User", ""), Box(DialogResult.OK),
                    Fill("btn_Set_Ok", "tBox_SetName", "new", "tBox_Host", "example", "tBox_User", "u", "tBox1_PortNum", "2x"));
                Assert.Equal(new[] { "接続名を入力してください", "ホスト名を入力してください", "ユーザー名を入力してください" }, texts);
                Assert.Equal(new object[] { "old", "new" }, Combo(form));
                // The test expects the unparsable port "2x" to be saved as port 21.
                Assert.Equal("21", Setting("new", "PortNum"));
                Assert.Equal("example", Setting("new", "Host"));

                // An existing name asks first: Cancel keeps the dialog open, OK replaces the profile.
                texts = Answer(() => Raise(form, "btn_NewConnect_Click"),
                    Fill("btn_Set_Ok", "tBox_SetName", "old", "tBox_Host", "other", "tBox_User", "u"), Box(DialogResult.Cancel),
                    Fill("btn_Set_Ok"), Box(DialogResult.OK));
                // Two MessageBoxes are expected: the duplicate-name question answered Cancel, then
                // the same question again after the bare Fill clicks OK once more.
                Assert.Equal(2, texts.Count);
                Assert.Contains("同じ接続名が存在します", texts[0]);
                // The combo box follows the DataSet's table order, so the replaced profile "old"
                // now comes after "new".
                Assert.Equal(new object[] { "new", "old" }, Combo(form));
                Assert.Equal("other", Setting("old", "Host"));

                // Cancel saves nothing.
                Answer(() => Raise(form, "btn_NewConnect_Click"),
                    Fill("btn_Set_Cancel", "tBox_SetName", "third", "tBox_Host", "h", "tBox_User", "u"));
                // The Cancel button makes ShowHostSetDialog return before SaveXmlFile, so "third"
                // never reaches the file.
                Assert.DoesNotContain("third", Saved());
            }
        }

        [Fact]
        public void ChangeSetEditsSelectedProfileButRefusesAnotherExistingName()
        {
            using (Form1 form = Start(Profile("one", 21), Profile("two", 2121)))
            {
                // With nothing selected, the form shows a MessageBox instead of opening
                // HostSetDialog.
                var texts = Answer(() => Raise(form, "btn_ChangeSet_Click"), Box(DialogResult.OK));
                Assert.Equal(new[] { "接続設定が選択されていません" }, texts);

                form.cBox_SetName.SelectedItem = "two";
                string shownPort = null;
                // The first step reads the port box before filling it, to prove the dialog opens
                // with profile two's values. It then tries the existing name "one", which is
                // refused. The third step renames the profile to "renamed".
                texts = Answer(() => Raise(form, "btn_ChangeSet_Click"),
                    (f, t) => { shownPort = f.Controls.Find("tBox1_PortNum", true)[0].Text; Fill("btn_Set_Ok", "tBox_SetName", "one")(f, t); },
                    Box(DialogResult.OK),
                    Fill("btn_Set_Ok", "tBox_SetName", "renamed", "tBox_Host", "changed"));
                Assert.Equal("2121", shownPort);
                Assert.Equal(new[] { "同じ接続名が存在します" }, texts);
                Assert.Equal(new object[] { "one", "renamed" }, Combo(form));
                Assert.Equal("changed", Setting("renamed", "Host"));
                // The rename replaces profile two rather than adding a copy of it.
                Assert.DoesNotContain("<two>", Saved());
            }
        }

        [Fact]
        public void DeleteSetRemovesSelectedProfile()
        {
            using (Form1 form = Start(Profile("one", 21), Profile("two", 21)))
            {
                // Delete also refuses to run with no selection. After a profile is selected, the
                // Box(OK) answers DeleteSetClick's confirmation.
                var texts = Answer(() => Raise(form, "btn_DeletSet_Click"), Box(DialogResult.OK));
                Assert.Equal(new[] { "接続設定が選択されていません" }, texts);

                form.cBox_SetName.SelectedItem = "one";
                Answer(() => Raise(form, "btn_DeletSet_Click"), Box(DialogResult.OK));
                Assert.Equal(new object[] { "two" }, Combo(form));
                Assert.DoesNotContain("<one>", Saved());
            }
        }

        /// <summary>Starts the window on a profile of the test server and selects it.</summary>
        private Form1 StartOn(string pass = FtpServer.Pass, string serverPath = "/")
        {
            // The profile's local folder is the server's root, so the local list and the remote
            // list show the same entries.
            Form1 form = Start(Profile("test", server.Port, pass, server.Root, serverPath));
            form.cBox_SetName.SelectedItem = "test";
            return form;
        }

        [Fact]
        public void ConnectFillsBothListsAndOpensServerTabThenDisconnects()
        {
            // Both entries are created before connecting, so the first listing already holds them.
            File.WriteAllText(Path.Combine(server.Root, "remote.txt"), "r");
            Directory.CreateDirectory(Path.Combine(server.Root, "sub"));
            using (Form1 form = StartOn())
            {
                Raise(form, "btn_Connect_Click");
                Assert.True(Data.Instance.IsConnect);
                // A successful connection switches to the server tab, which has index 2.
                Assert.Equal(2, Get<TabControl>(form, "tabControl1").SelectedIndex);
                // The server's listing order is not fixed, so the remote rows are sorted
                // ordinally: '.' comes before 'r', and 'r' before 's'. The local list is compared
                // unsorted, and there folders come before files.
                Assert.Equal(new[] { "..", "remote.txt", "sub" }, Rows(form.listView_Remote).OrderBy(r => r, System.StringComparer.Ordinal));
                Assert.Equal(new[] { "..", "sub", "remote.txt" }, Rows(form.listView_Local));
                // The Connect button stays disabled for as long as the connection is open.
                Assert.False(form.btn_Connect.Enabled);

                Raise(form, "btn_Dis_connect_Click");
                Assert.False(Data.Instance.IsConnect);
                Assert.True(form.btn_Connect.Enabled);
                // 221 is the server's reply to QUIT, which Disconnect_Click sends before closing
                // the connection.
                Assert.Contains("221", Log(form));
                Assert.EndsWith("Connection closed\r\n", Log(form));
            }
        }

        /// <summary>
        /// The banner is written with "\\r\\n", so C# passes a backslash sequence that the Python
        /// literal then turns into CR LF. This gives a welcome of several lines that must be read
        /// through to its final "220 " line.
        /// </summary>
        [Fact]
        public void ConnectReadsWelcomeOfSeveralLinesToItsLastLine()
        {
            // Over 75 characters, pyftpdlib sends it as "220-Welcome…", " Please…", "220 ".
            using (var greeting = new FtpServer("Welcome to the test server.\\r\\n Please read the rules below before you upload anything."))
            using (Form1 form = Start(Profile("test", greeting.Port, local: greeting.Root)))
            {
                form.cBox_SetName.SelectedItem = "test";
                Raise(form, "btn_Connect_Click");
                Assert.True(Data.Instance.IsConnect);
                // The log must contain the continuation line and the login reply. This shows the
                // reader kept going past the "220-" line before it sent USER.
                Assert.Contains(" Please read the rules", Log(form));
                Assert.Contains("230 Login successful.", Log(form));
                // Disconnects while the greeting server is still running; the using block then
                // stops that server.
                Raise(form, "btn_Dis_connect_Click");
            }
        }

        [Fact]
        public void ExitDisconnectsAndClosesWindow()
        {
            using (Form1 form = StartOn())
            {
                Raise(form, "btn_Connect_Click");
                Assert.True(Data.Instance.IsConnect);
                // Btn_ExitClick runs Disconnect_Click before FormClose, so QUIT is sent and
                // logged, marked "-->>>", before the window closes.
                Raise(form, "btn_Exit_Click");
                Assert.False(Data.Instance.IsConnect);
                Assert.Contains("-->>> QUIT", Log(form));
                // Either a disposed form or a hidden one counts as closed.
                Assert.True(form.IsDisposed || !form.Visible);
            }
        }

        [Fact]
        public void ConnectRefusesWrongPasswordAndFallsBackFromMissingServerFolder()
        {
            // A wrong password leaves the program disconnected with the Connect button enabled,
            // and the window stays on tab 0.
            using (Form1 form = StartOn(pass: "wrong"))
            {
                Raise(form, "btn_Connect_Click");
                Assert.Contains("パスワード認証に失敗しました", Log(form));
                Assert.False(Data.Instance.IsConnect);
                Assert.True(form.btn_Connect.Enabled);
                Assert.Equal(0, Get<TabControl>(form, "tabControl1").SelectedIndex);
            }
            // The server folder "/missing" does not exist, so the remote path box falls back to
            // the root "/".
            using (Form1 form = StartOn(serverPath: "/missing"))
            {
                Raise(form, "btn_Connect_Click");
                Assert.Contains("指定されたサーバー側のパスは存在しません", Log(form));
                Assert.Equal("/", form.tbox_RemotePath_R.Text);
                Raise(form, "btn_Dis_connect_Click");
            }
        }

        [Fact]
        public void ScreenTallerThanWideSwitchesToUprightLayout()
        {
            // The screen's bounds as Mono holds them; the test turns the screen upright and back.
            var bounds = typeof(Screen).GetField("bounds", BindingFlags.Instance | BindingFlags.NonPublic);
            // The bounds field is read through reflection from the screen object itself, so the
            // real value can be put back afterwards.
            object wide = bounds.GetValue(Screen.PrimaryScreen);
            using (Form1 form = Start(null))
            using (var dialog = new HostSetDialog())
            {
                // The dialog has to be shown so that its resize layout runs while the screen is
                // changed.
                dialog.Show();
                // Mono shifts the dialog's buttons by a few pixels, so they are compared with each
                // other: OK above Cancel when wide, beside it when upright.
                Control ok = dialog.Controls.Find("btn_Set_Ok", true)[0], cancel = dialog.Controls.Find("btn_Set_Cancel", true)[0];
                try
                {
                    // Adding one pixel of height makes the dialog lay itself out again with the
                    // current screen bounds.
                    dialog.Height += 1;
                    Assert.True(ok.Top < cancel.Top);

                    // A 480×640 screen is taller than it is wide, so the next resizes should pick
                    // the upright layout.
                    bounds.SetValue(Screen.PrimaryScreen, new Rectangle(0, 0, 480, 640));
                    form.Height += 1;
                    dialog.Height += 1;
                    // Upright: the list is 167 pixels high and the log box sits below it at (3,
                    // 230). Wide, checked at the end: the list is 131 pixels high and the log box
                    // sits beside it at (239, 3).
                    Assert.Equal(167, form.listView_Local.Height);
                    Assert.Equal(new Point(3, 230), form.tbox_Show_L.Location);
                    // Upright, OK and Cancel share a row, so their tops differ by at most 2 pixels
                    // and OK is on the left.
                    Assert.InRange(ok.Top - cancel.Top, -2, 2);
                    Assert.True(ok.Left < cancel.Left);
                }
                finally
                {
                    // The bounds are restored even after a failed assertion, so later tests do not
                    // run on an upright screen.
                    bounds.SetValue(Screen.PrimaryScreen, wide);
                }
                // Resizing again after the restore has to bring back the wide layout.
                form.Height += 1;
                Assert.Equal(131, form.listView_Local.Height);
                Assert.Equal(new Point(239, 3), form.tbox_Show_L.Location);
            }
        }
    }
}
