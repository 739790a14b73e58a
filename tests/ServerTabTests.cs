/*
 * Drives the server tab over a live connection, like the local tab tests. Connected puts files
 * into the server folder through the file system before connecting. The tests then use the remote
 * list's menu and double-click, and check the results directly on disk. Two helpers start Unix
 * tools, stat for a file's octal mode and ln -s for symbolic links, so these tests need a Unix
 * host. The links show which actions follow a link and which only act on the link itself.
 */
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


        /// <summary>
        /// Runs "stat -c %a" and returns the octal permission as text, for example "600" after a
        /// chmod to 600.
        /// </summary>
        private static string Mode(string path)
        {
            var p = Process.Start(new ProcessStartInfo("stat", "-c %a " + path) { UseShellExecute = false, RedirectStandardOutput = true });
            string mode = p.StandardOutput.ReadToEnd().Trim();
            p.WaitForExit();
            return mode;
        }

        /// <summary>
        /// Creates a symbolic link; a relative target such as "dir" or ".." is resolved from the
        /// link's own folder.
        /// </summary>
        private static void Link(string target, string link) => Process.Start("ln", $"-s {target} {link}").WaitForExit();

        [Fact]
        public void BrowseIntoFolderAndBackRemembersFolders()
        {
            // SavePath "1" makes the program write the folders it browses into the settings file,
            // which Setting then reads back.
            using (var c = new Connected(server, s => { Directory.CreateDirectory(s.R("dir")); File.WriteAllText(s.R("dir/inner.txt"), "x"); Link("dir", s.R("lnk")); }, savePath: "1"))
            {
                string top = c.Form.tbox_RemotePath_R.Text;
                Open(c.Form, c.Form.listView_Remote, "dir");
                Assert.Equal(new[] { "..", "inner.txt" }, Rows(c.Form.listView_Remote));
                Assert.Equal(top + "/dir", c.Form.tbox_RemotePath_R.Text);
                // After opening "dir", the new server path is saved in profile test. The local
                // path is saved too, unchanged.
                Assert.Equal(top + "/dir", Setting("test", "ServerPath"));
                Assert.Equal(c.Local, Setting("test", "LocalPath"));

                Open(c.Form, c.Form.listView_Remote, "..");
                // Going back up shows the link "lnk" beside the real folder, and the saved path
                // returns to the top folder.
                Assert.Equal(new[] { "..", "dir", "lnk" }, Rows(c.Form.listView_Remote));
                Assert.Equal(top, Setting("test", "ServerPath"));

                // A folder that is a link opens under its own name.
                Open(c.Form, c.Form.listView_Remote, "lnk");
                // Opening the link lists the target's contents while the path box keeps the link's
                // name.
                Assert.Equal(new[] { "..", "inner.txt" }, Rows(c.Form.listView_Remote));
                Assert.Equal(top + "/lnk", c.Form.tbox_RemotePath_R.Text);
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
                // Adds a link inside "down" that points back to its parent. Following it while
                // downloading would loop, and the assertion after the download shows it is
                // skipped.
                Link("..", s.R("down/up"));
            }))
            {
                // Downloading a single file must reproduce all 30000 bytes of Binary exactly.
                Menu(c.Form.listView_Remote, "a.bin", c.Form.menuItem_ReDlAuto);
                Assert.Equal(Binary, File.ReadAllBytes(c.L("a.bin")));
                Menu(c.Form.listView_Remote, "down", c.Form.menuItem_ReDlAuto);
                Assert.Equal("remote x", File.ReadAllText(c.L("down/x.txt")));
                Assert.Equal(Binary, File.ReadAllBytes(c.L("down/deep/y.bin")));
                // A link (here to the folder above) is not followed.
                Assert.Equal(new[] { "deep", "x.txt" }, Directory.GetFileSystemEntries(c.L("down")).Select(Path.GetFileName).OrderBy(n => n));
                // The local list is refreshed after the downloads, with folders first.
                Assert.Equal(new[] { "..", "down", "a.bin" }, Rows(c.Form.listView_Local));
            }
        }

        [Fact]
        public void DownloadRefusedOrOverTwoGigabytesKeepsLocalFilesAndGoesOn()
        {
            using (var c = new Connected(server, s =>
            {
                File.WriteAllText(s.R("a.txt"), "new");
                File.WriteAllText(s.L("a.txt"), "keep");
                Directory.CreateDirectory(s.R("vanished"));
                Directory.CreateDirectory(s.R("big"));
                File.WriteAllText(s.R("big/small.txt"), "s");
                // Two sparse 1<<31-byte files: one alone and one inside a folder with a small
                // file.
                foreach (string huge in new[] { s.R("huge.bin"), s.R("big/huge.bin") })
                    using (var f = File.Create(huge)) f.SetLength(1L << 31);
            }))
            {
                // Both go after the list shows them, so the server refuses RETR and LIST.
                File.Delete(c.R("a.txt"));
                // Deleting these on disk after they were listed makes the server refuse RETR for
                // a.txt and LIST for "vanished".
                Directory.Delete(c.R("vanished"));
                // One MessageBox comes up for a.txt and is answered OK. The failed download must
                // still leave the existing local copy as "keep".
                Answer(() => Menu(c.Form.listView_Remote, "a.txt", c.Form.menuItem_ReDlAuto), Box(DialogResult.OK));
                Assert.Equal("keep", File.ReadAllText(c.L("a.txt")));
                Menu(c.Form.listView_Remote, "vanished", c.Form.menuItem_ReDlAuto);
                // The refused LIST is logged rather than stopping the program.
                Assert.Contains("ファイルリストを取得できません", Log(c.Form));

                // Over 2 GB, alone or in a folder: the size question; the rest of the folder comes.
                foreach (string row in new[] { "huge.bin", "big" })
                    Assert.Contains("2147483648バイト", Answer(() => Menu(c.Form.listView_Remote, row, c.Form.menuItem_ReDlAuto), Box(DialogResult.Cancel)).Single());
                // Cancel on the size question, which shows 2147483648 bytes, skips only the huge
                // file. The folder's small file is still downloaded.
                Assert.Equal("s", File.ReadAllText(c.L("big/small.txt")));
            }
        }

        [Fact]
        public void DownloadWithCodeConvertsFromDetectedCode()
        {
            // Two sources in different codes, so the detection in TxtEnc has to find each one.
            Encoding sjis = Encoding.GetEncoding("shift_jis"), euc = Encoding.GetEncoding("euc-jp");
            using (var c = new Connected(server, s =>
            {
                File.WriteAllBytes(s.R("sj.txt"), sjis.GetBytes(Japanese + "\n"));
                File.WriteAllBytes(s.R("euc.txt"), euc.GetBytes(Japanese + "\n"));
            }))
            {
                // The submenu names the target code. The source ends in LF and the local file is
                // expected to end in CRLF, so line ends are converted too.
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
                // The "-keep" folder sits beside Remote, outside the folder the test works in. A
                // link to it is placed deep inside "gone".
                Directory.CreateDirectory(s.Remote + "-keep");
                File.WriteAllText(s.Remote + "-keep/k.txt", "k");
                Link(s.Remote + "-keep", s.R("gone/deep/lk"));
            }))
            {
                Answer(() => Menu(c.Form.listView_Remote, "a.txt", c.Form.menuItem_ReChangeName),
                    Fill("btn_ok", "tBox_InputName", "b.txt"));
                Assert.True(File.Exists(c.R("b.txt")) && !File.Exists(c.R("a.txt")));
                Assert.Contains("b.txt", Rows(c.Form.listView_Remote));

                // The permission change takes an octal mode typed into the same input dialog that
                // renaming uses.
                Answer(() => Menu(c.Form.listView_Remote, "b.txt", c.Form.menuItem_RePermissionChange),
                    Fill("btn_ok", "tBox_InputName", "600"));
                Assert.Equal("600", Mode(c.R("b.txt")));

                Answer(() => Menu(c.Form.listView_Remote, "b.txt", c.Form.menuItem_ReDel), Box(DialogResult.OK));
                Assert.False(File.Exists(c.R("b.txt")));

                // A folder with contents: the delete question, then the one for its contents.
                var texts = Answer(() => Menu(c.Form.listView_Remote, "gone", c.Form.menuItem_ReDel),
                    Box(DialogResult.OK), Box(DialogResult.OK));
                // The second question, about deleting everything inside, appears because "gone"
                // has contents, including a subfolder and a link.
                Assert.Equal("選択したフォルダ内全てのデータを削除してもよろしいですか？", texts[1]);
                // The whole tree is removed from the server. The next check shows the link was
                // deleted without the folder it points to being emptied.
                Assert.False(Directory.Exists(c.R("gone")));
                // The link inside goes, not what it points to.
                Assert.True(File.Exists(c.Remote + "-keep/k.txt"));

                Answer(() => Menu(c.Form.listView_Remote, null, c.Form.menuItem_ReMakeDir),
                    Fill("btn_ok", "tBox_InputName", "made"));
                Assert.True(Directory.Exists(c.R("made")));
                // After the deletes only the new folder remains in the refreshed remote list.
                Assert.Equal(new[] { "..", "made" }, Rows(c.Form.listView_Remote));
            }
        }
    }
}
