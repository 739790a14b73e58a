using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static SyncFTP.Tests.Ui;

namespace SyncFTP.Tests
{
    public class ServerTabTests : IClassFixture<FtpServer>
    {
        private readonly FtpServer server;
        public ServerTabTests(FtpServer server) { this.server = server; }


        private static string Mode(string path)
        {
            var p = Process.Start(new ProcessStartInfo("stat", "-c %a " + path) { UseShellExecute = false, RedirectStandardOutput = true });
            string mode = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return mode;
        }

        [Fact]
        public void BrowseIntoFolderAndBackRemembersFolders()
        {
            using (var c = new Connected(server, s => { Directory.CreateDirectory(s.R("dir")); File.WriteAllText(s.R("dir/inner.txt"), "x"); }, savePath: "1"))
            {
                string top = c.Form.tbox_RemotePath_R.Text;
                Open(c.Form, c.Form.listView_Remote, "dir");
                Assert.Equal(new[] { "..", "inner.txt" }, Rows(c.Form.listView_Remote));
                Assert.Equal(top + "/dir", c.Form.tbox_RemotePath_R.Text);
                Assert.Equal(top + "/dir", Setting("test", "ServerPath"));
                Assert.Equal(c.Local, Setting("test", "LocalPath"));

                Open(c.Form, c.Form.listView_Remote, "..");
                Assert.Equal(new[] { "..", "dir" }, Rows(c.Form.listView_Remote));
                Assert.Equal(top, Setting("test", "ServerPath"));
            }
        }

        [Fact]
        public void DownloadFileByteForByteAndFolderWithSubfolder()
        {
            using (var c = new Connected(server, s =>
            {
                File.WriteAllBytes(s.R("a.bin"), Binary);
                Directory.CreateDirectory(s.R("down/deep"));
                File.WriteAllText(s.R("down/x.txt"), "remote x");
                File.WriteAllBytes(s.R("down/deep/y.bin"), Binary);
            }))
            {
                Menu(c.Form.listView_Remote, "a.bin", c.Form.menuItem_ReDlAuto);
                Assert.Equal(Binary, File.ReadAllBytes(c.L("a.bin")));
                Menu(c.Form.listView_Remote, "down", c.Form.menuItem_ReDlAuto);
                Assert.Equal("remote x", File.ReadAllText(c.L("down/x.txt")));
                Assert.Equal(Binary, File.ReadAllBytes(c.L("down/deep/y.bin")));
                Assert.Equal(new[] { "..", "down", "a.bin" }, Rows(c.Form.listView_Local));
            }
        }

        [Fact]
        public void DownloadWithCodeConvertsFromDetectedCode()
        {
            Encoding sjis = Encoding.GetEncoding("shift_jis"), euc = Encoding.GetEncoding("euc-jp");
            using (var c = new Connected(server, s =>
            {
                File.WriteAllBytes(s.R("sj.txt"), sjis.GetBytes(Japanese + "\n"));
                File.WriteAllBytes(s.R("euc.txt"), euc.GetBytes(Japanese + "\n"));
            }))
            {
                Menu(c.Form.listView_Remote, "sj.txt", c.Form.menuItem_ReDownload, "UTF8");
                Assert.Equal(Encoding.UTF8.GetBytes(Japanese + "\r\n"), File.ReadAllBytes(c.L("sj.txt")));
                Menu(c.Form.listView_Remote, "euc.txt", c.Form.menuItem_ReDownload, "SHIFT_JIS");
                Assert.Equal(sjis.GetBytes(Japanese + "\r\n"), File.ReadAllBytes(c.L("euc.txt")));
            }
        }

        [Fact]
        public void RenameChangePermissionDeleteAndMakeFolder()
        {
            using (var c = new Connected(server, s =>
            {
                File.WriteAllText(s.R("a.txt"), "a");
                Directory.CreateDirectory(s.R("gone/deep"));
                File.WriteAllText(s.R("gone/x.txt"), "x");
                File.WriteAllText(s.R("gone/deep/y.txt"), "y");
            }))
            {
                Answer(() => Menu(c.Form.listView_Remote, "a.txt", c.Form.menuItem_ReChangeName),
                    Fill("btn_ok", "tBox_InputName", "b.txt"));
                Assert.True(File.Exists(c.R("b.txt")) && !File.Exists(c.R("a.txt")));
                Assert.Contains("b.txt", Rows(c.Form.listView_Remote));

                Answer(() => Menu(c.Form.listView_Remote, "b.txt", c.Form.menuItem_RePermissionChange),
                    Fill("btn_ok", "tBox_InputName", "600"));
                Assert.Equal("600", Mode(c.R("b.txt")));

                Answer(() => Menu(c.Form.listView_Remote, "b.txt", c.Form.menuItem_ReDel), Box(DialogResult.OK));
                Assert.False(File.Exists(c.R("b.txt")));

                // A folder with contents: the delete question, then the one for its contents.
                var texts = Answer(() => Menu(c.Form.listView_Remote, "gone", c.Form.menuItem_ReDel),
                    Box(DialogResult.OK), Box(DialogResult.OK));
                Assert.Equal("選択したフォルダ内全てのデータを削除してもよろしいですか？", texts[1]);
                Assert.False(Directory.Exists(c.R("gone")));

                Answer(() => Menu(c.Form.listView_Remote, null, c.Form.menuItem_ReMakeDir),
                    Fill("btn_ok", "tBox_InputName", "made"));
                Assert.True(Directory.Exists(c.R("made")));
                Assert.Equal(new[] { "..", "made" }, Rows(c.Form.listView_Remote));
            }
        }
    }
}
