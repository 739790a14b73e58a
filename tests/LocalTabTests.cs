/*
 * Drives the local-file tab over a live connection. Each test builds a Connected whose setup fills
 * a new local folder (L) and a new server folder (R) before the window connects, so both lists
 * already show those entries. Actions go through the list's right-click menu with Ui.Menu or a
 * double-click with Ui.Open, and each modal question is answered in order with Box or Fill.
 * Results are checked on disk on both sides and in the list rows and the log.
 */
using System.IO;
using System.Linq;
using System.Text;
using System.Windows.Forms;
using Xunit;
using static SyncFTP.Tests.Ui;

namespace SyncFTP.Tests
{
    public class LocalTabTests : IClassFixture<FtpServer>
    {
        private readonly FtpServer server;
        public LocalTabTests(FtpServer server) { this.server = server; }

        /// <summary>
        /// Builds a folder with one text file and one binary file in a subfolder, so a folder
        /// transfer covers both kinds of file and nesting.
        /// </summary>
        private static void Folder(Connected c)
        {
            Directory.CreateDirectory(c.L("up/deep"));
            File.WriteAllText(c.L("up/x.txt"), "local x");
            File.WriteAllBytes(c.L("up/deep/y.bin"), Binary);
        }

        [Fact]
        public void BrowseIntoFolderAndBack()
        {
            using (var c = new Connected(server, s => { Directory.CreateDirectory(s.L("dir")); File.WriteAllText(s.L("dir/inner.txt"), "x"); }))
            {
                Open(c.Form, c.Form.listView_Local, "dir");
                Assert.Equal(new[] { "..", "inner.txt" }, Rows(c.Form.listView_Local));
                // Changing the local folder is logged like a command, with the "-->>>" marker.
                Assert.Contains("-->>> CD dir", Log(c.Form));
                Open(c.Form, c.Form.listView_Local, "..");
                Assert.Equal(new[] { "..", "dir" }, Rows(c.Form.listView_Local));
                // The path box may hold backslashes, so they are replaced before comparing it with
                // the forward-slash path of the temporary folder.
                Assert.Equal(c.Local, c.Form.tbox_LocalPath_L.Text.Replace('\\', '/'));
            }
        }

        [Fact]
        public void UploadFileAndFolderWithSubfolder()
        {
            using (var c = new Connected(server, s => { File.WriteAllBytes(s.L("a.bin"), Binary); Folder(s); }))
            {
                // Binary holds 30000 bytes of i*13 (0, 13, 26, …). Since 13 is odd, every byte
                // value occurs, so a transfer that changed any byte fails this check.
                Menu(c.Form.listView_Local, "a.bin", c.Form.menuItem_LoUpAuto);
                Assert.Equal(Binary, File.ReadAllBytes(c.R("a.bin")));
                Menu(c.Form.listView_Local, "up", c.Form.menuItem_LoUpAuto);
                Assert.Equal("local x", File.ReadAllText(c.R("up/x.txt")));
                Assert.Equal(Binary, File.ReadAllBytes(c.R("up/deep/y.bin")));
                // After a folder upload the remote list is refreshed and shows the new folder.
                Assert.Contains("up", Rows(c.Form.listView_Remote));
            }
        }

        [Fact]
        public void UploadThatCannotReadItsFileStillEndsTheTransfer()
        {
            using (var c = new Connected(server, s =>
            {
                // gone.bin only has to be listed; its content does not matter.
                File.WriteAllText(s.L("gone.bin"), "g");
                // Sparse, over 2 GB: too long to read whole for the code conversion.
                using (var f = File.Create(s.L("big.txt"))) f.SetLength(1L << 31);
            }))
            {
                // It goes after the list shows it; the server then accepts STOR.
                File.Delete(c.L("gone.bin"));
                // The file is deleted after the list has shown it. The upload therefore opens the
                // transfer and then fails to read the file.
                Menu(c.Form.listView_Local, "gone.bin", c.Form.menuItem_LoUpAuto);
                // The open error, with the file's path, is logged directly before the server's
                // 226. This shows the data connection was still closed so the transfer could end.
                Assert.Matches("アップロードファイルを開く処理でエラーが発生しました\\(.*gone.bin\\)\r\n226 ", Log(c.Form));

                // The sparse file holds 1<<31 = 2147483648 bytes, one more than int.MaxValue.
                // Upload with conversion to UTF8 cannot read it whole, so it logs a failure and
                // the transfer still ends with 226.
                Menu(c.Form.listView_Local, "big.txt", c.Form.menuItem_LoUpload, "UTF8");
                // Removes the 2 GB sparse file once the upload has been tried.
                File.Delete(c.L("big.txt"));
                Assert.Matches("big.txtのアップロード処理に失敗しました\r\n226 ", Log(c.Form));
            }
        }

        [Fact]
        public void UploadWithCodeConvertsShiftJisTextToUtf8()
        {
            // The file is written in Shift_JIS with a CRLF line end; the upload must turn it into
            // UTF-8.
            using (var c = new Connected(server, s => File.WriteAllBytes(s.L("sj.txt"), Encoding.GetEncoding("shift_jis").GetBytes(Japanese + "\r\n"))))
            {
                Menu(c.Form.listView_Local, "sj.txt", c.Form.menuItem_LoUpload, "UTF8");
                // The line end is trimmed, so the check covers only the converted text and not
                // which line end was written.
                Assert.Equal(Japanese, Encoding.UTF8.GetString(File.ReadAllBytes(c.R("sj.txt"))).TrimEnd('\r', '\n'));
            }
        }

        [Fact]
        public void UploadAsksBeforeOverwritingExistingRemoteName()
        {
            // An existing remote file named like the upload triggers the overwrite question.
            using (var c = new Connected(server, s => { File.WriteAllBytes(s.L("a.bin"), Binary); File.WriteAllText(s.R("a.bin"), "old"); }))
            {
                // Cancel leaves the remote file as "old"; the second run answers OK and the upload
                // replaces it.
                var texts = Answer(() => Menu(c.Form.listView_Local, "a.bin", c.Form.menuItem_LoUpAuto), Box(DialogResult.Cancel));
                Assert.Equal(new[] { "上書きしてもよろしいですか？" }, texts);
                Assert.Equal("old", File.ReadAllText(c.R("a.bin")));
                Answer(() => Menu(c.Form.listView_Local, "a.bin", c.Form.menuItem_LoUpAuto), Box(DialogResult.OK));
                Assert.Equal(Binary, File.ReadAllBytes(c.R("a.bin")));
            }
        }

        [Fact]
        public void FolderUploadOverExistingFolderAsksOnceOrForEachFileWithCheckBox()
        {
            using (var c = new Connected(server, s => { Folder(s); Directory.CreateDirectory(s.R("up")); File.WriteAllText(s.R("up/x.txt"), "old"); }))
            {
                // Without the check box: one question for the folder, then every file is overwritten.
                var texts = Answer(() => Menu(c.Form.listView_Local, "up", c.Form.menuItem_LoUpAuto), Box(DialogResult.OK));
                // Without the check box, an existing remote folder draws exactly one question,
                // after which its files are overwritten without asking.
                Assert.Contains("同名フォルダが存在します", texts.Single());
                Assert.Equal("local x", File.ReadAllText(c.R("up/x.txt")));

                // With it (job 8): a question for each file that exists; Cancel keeps that file.
                File.WriteAllText(c.R("up/x.txt"), "old");
                // Calls Control.OnClick through reflection, so the check box toggles as a user
                // click would and raises its change event.
                typeof(Control).GetMethod("OnClick", System.Reflection.BindingFlags.Instance | System.Reflection.BindingFlags.NonPublic)
                    .Invoke(c.Form.c_Box_Overwrite, new object[] { System.EventArgs.Empty });
                Assert.True(c.Form.c_Box_Overwrite.Checked);
                // The first upload put both up/x.txt and up/deep/y.bin on the server, so there are
                // two questions. x.txt is asked first, and Cancel keeps it "old"; OK then lets
                // y.bin be replaced.
                texts = Answer(() => Menu(c.Form.listView_Local, "up", c.Form.menuItem_LoUpAuto),
                    Box(DialogResult.Cancel), Box(DialogResult.OK));
                Assert.Equal(2, texts.Count);
                Assert.All(texts, t => Assert.EndsWith("上書きしてもよろしいですか？", t));
                Assert.Equal("old", File.ReadAllText(c.R("up/x.txt")));
            }
        }

        [Fact]
        public void RenameDeleteAndMakeFolder()
        {
            using (var c = new Connected(server, s => { File.WriteAllText(s.L("a.txt"), "a"); Folder(s); }))
            {
                // Renaming uses the program's name input dialog: the new name is typed into
                // tBox_InputName and btn_ok is clicked.
                Answer(() => Menu(c.Form.listView_Local, "a.txt", c.Form.menuItem_LoChangeName),
                    Fill("btn_ok", "tBox_InputName", "b.txt"));
                Assert.True(File.Exists(c.L("b.txt")) && !File.Exists(c.L("a.txt")));

                Answer(() => Menu(c.Form.listView_Local, "b.txt", c.Form.menuItem_LoDelete), Box(DialogResult.OK));
                Assert.False(File.Exists(c.L("b.txt")));

                // A folder with contents: the delete question, then the one for its contents.
                var texts = Answer(() => Menu(c.Form.listView_Local, "up", c.Form.menuItem_LoDelete),
                    Box(DialogResult.OK), Box(DialogResult.OK));
                // The second question, about deleting everything inside the folder, only appears
                // because "up" is not empty.
                Assert.Equal("選択したフォルダ内全てのデータを削除してもよろしいですか？", texts[1]);
                Assert.False(Directory.Exists(c.L("up")));

                // MakeDir is opened with no row selected; the new folder is then the only entry
                // besides "..".
                Answer(() => Menu(c.Form.listView_Local, null, c.Form.menuItem_LoMakeDir),
                    Fill("btn_ok", "tBox_InputName", "made"));
                Assert.True(Directory.Exists(c.L("made")));
                Assert.Equal(new[] { "..", "made" }, Rows(c.Form.listView_Local));
            }
        }

        [Fact]
        public void PopupOffersOnlyMakeFolderWithoutRowOrOnParent()
        {
            using (var c = new Connected(server, s => File.WriteAllText(s.L("a.txt"), "a")))
            {
                // With no row selected, or on the parent row "..", the menu offers only the
                // make-folder item.
                foreach (string row in new[] { null, ".." })
                    Assert.Equal(new[] { c.Form.menuItem_LoMakeDir }, Popup(c.Form.listView_Local, row));
                // On a file row the menu has five items.
                Assert.Equal(5, Popup(c.Form.listView_Local, "a.txt").Length);
            }
        }
    }
}
