/*
 * Handles the local-side actions of the two-pane FTP window: it fills the local context menu,
 * changes the local folder, creates, renames and deletes local entries, and uploads files or whole
 * folder trees. The menu actions act on the item that ContextMenuLocalPopup stores in
 * data.LocalSelectListViewItem, and they build their paths from data.LocalPath and
 * data.RemotePath. Uploads go through UploadFile, which opens a passive data connection, sends
 * STOR and hands the socket to SendFormLocal. Folder uploads walk the local tree through
 * UploadDirProcess. Each change ends by reloading the local or remote list.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace SyncFTP
{
    class WorkLocal : Work
    {
        /// <summary>
        /// Object returned by Data.Instance. These methods read paths, options such as FileEnc and
        /// IsOverWtrite, and the current selection from it, and they write LocalPath and the
        /// selection back.
        /// </summary>
        Data data = Data.Instance;

        public WorkLocal()
        {
        }

        /// <summary>
        /// ローカルで右クリックしたときのメニューポップアップ
        /// </summary>
        public void ContextMenuLocalPopup()
        {
            // いったん全てのメニューをクリアする
            Form1.form1.contextMenu_Local.MenuItems.Clear();

            // 右クリックで要素が取得できて親ディレクトリ以外のとき
            data.LocalSelectListViewItem = Form1.form1.listView_Local.FocusedItem;

            // Item entries are added only for a focused item that is also selected and is not the
            // ".." parent entry. The make-folder entry is added in every case, so a right click on
            // an empty area offers just that one item.
            if (data.LocalSelectListViewItem != null)
                if (data.LocalSelectListViewItem.Selected && data.LocalSelectListViewItem.Text != "..")
                {
                    Form1.form1.contextMenu_Local.MenuItems.Add(Form1.form1.menuItem_LoUpAuto);
                    Form1.form1.contextMenu_Local.MenuItems.Add(Form1.form1.menuItem_LoUpload);
                    Form1.form1.contextMenu_Local.MenuItems.Add(Form1.form1.menuItem_LoChangeName);
                    Form1.form1.contextMenu_Local.MenuItems.Add(Form1.form1.menuItem_LoDelete);
                }

            // フォルダ作成のメニュー追加
            Form1.form1.contextMenu_Local.MenuItems.Add(Form1.form1.menuItem_LoMakeDir);
        }

        /// <summary>
        /// ディレクトリが変われば変更後のディレクトリのファイル一覧をローカルリストに追加する
        /// </summary>
        public void ListViewLocalDirChange()
        {
            // Works on a copy so that data.LocalPath changes only after the new folder has been
            // listed. On any failure the stored path and the list stay as they were.
            string LoPath = data.LocalPath;
            try
            {
                // A null FocusedItem throws here, and the outer catch ends the change silently.
                string SubFolderPath = Form1.form1.listView_Local.FocusedItem.Text;
                // Example for "..": from "C:\\work\\src" the last backslash is at 7 and ":\\" is
                // at 1, so the path is cut to "C:\\work". From "C:\\work" the last backslash is at
                // 2, which equals 1 + 1, so the root "C:\\" is used. From "C:\\" the path stays at
                // that root.
                if (SubFolderPath.Equals(".."))
                {
                    // When the last backslash is the root's, as in "\\dir" or "C:\\dir", going up
                    // moves to the drive root instead of cutting down to "" or to "C:" (the
                    // drive's current folder).
                    if (LoPath.LastIndexOf("\\") == 0 || LoPath.LastIndexOf("\\") == LoPath.IndexOf(":\\") + 1)
                        LoPath = Directory.GetDirectoryRoot(LoPath);
                    else
                        LoPath = LoPath.Substring(0, LoPath.LastIndexOf("\\"));
                }
                else if (LoPath.Equals("\\"))
                    LoPath += SubFolderPath;
                else
                    LoPath = LoPath + "\\" + SubFolderPath;

                // An entry that is not a folder, such as a file, fails this test, so activating it
                // changes nothing.
                if (Directory.Exists(LoPath))
                {
                    try
                    {
                        // ローカルファイル一覧取得処理
                        LocalFileList(LoPath);

                        // The log line names only the clicked entry, not the full new path.
                        Form1.form1.Append_tbox_Show("-->>> CD " + SubFolderPath + "\r\n");
                        data.LocalPath = LoPath;
                    }
                    catch
                    {
                    }
                }
            }
            catch
            {
            }

            // SavePath runs whether or not the folder actually changed.
            if (data.SavePath)
                SavePath();
        }

        /// <summary>
        /// データのアップロードメソッド
        /// </summary>
        public void Upload()
        {
            // Column 3 gives the entry kind. "2" takes the single-file path and "1" the folder
            // path; any other value does nothing.
            if (data.LocalSelectListViewItem.SubItems[3].Text.Equals("2"))
            {
                // 上書き確認
                bool con = false;
                // Only names in the remote list already on screen are compared, as exact
                // case-sensitive text. A match asks before overwriting, and Cancel stops the
                // upload.
                foreach (ListViewItem item in Form1.form1.listView_Remote.Items)
                    if (item.SubItems[0].Text == data.LocalSelectListViewItem.Text)
                    {
                        con = true;
                        break;
                    }

                if (con)
                    if (MessageBox.Show("上書きしてもよろしいですか？", data.LocalSelectListViewItem.Text, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        return;

                // The local path is joined with "\\" and the remote path with "/". After the
                // transfer the remote list is reloaded so the new file shows.
                UploadFile(data.LocalPath + "\\" + data.LocalSelectListViewItem.Text, data.RemotePath + "/" + data.LocalSelectListViewItem.Text);
                RemoteFileList();
            }
            else if (data.LocalSelectListViewItem.SubItems[3].Text.Equals("1"))
            {
                UploadDir();
            }
        }

        /// <summary>
        /// ローカル上のデータ削除
        /// </summary>
        public void LocalDelete()
        {
            string deleteData = data.LocalSelectListViewItem.Text;
            string deletePath = data.LocalPath + "\\" + deleteData;

            // Nothing is deleted unless this confirmation returns OK.
            if (MessageBox.Show(deletePath + "を削除してよろしいですか？", "削除確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                if (data.LocalSelectListViewItem.SubItems[3].Text.Equals("2"))
                {
                    try
                    {
                        File.Delete(deletePath);
                    }
                    catch
                    {
                        Form1.form1.Append_tbox_Show("削除処理に失敗しました\r\n");
                    }
                }
                else if (data.LocalSelectListViewItem.SubItems[3].Text.Equals("1"))
                {
                    // The tree is emptied first because Directory.Delete without the recursive
                    // flag removes only an empty folder. If the user declines inside
                    // LoDirDeleteProcess, the folder stays non-empty, this delete fails into the
                    // catch, and the failure is logged.
                    DirectoryInfo directoryInfo = new DirectoryInfo(deletePath);

                    // Starts false so that LoDirDeleteProcess asks once before the first entry it
                    // would delete.
                    bool all = false;
                    LoDirDeleteProcess(directoryInfo, deletePath, all);

                    try
                    {
                        Directory.Delete(deletePath);
                    }
                    catch
                    {
                        Form1.form1.Append_tbox_Show("削除処理に失敗しました\r\n");
                    }
                }

                // The local list is reloaded even after a failed delete, so it shows what is
                // actually left.
                LocalFileList(data.LocalPath);
            }
        }

        /// <summary>
        /// ローカル上の作業ディレクトリ作成 
        /// </summary>
        public void LocalMakeDir()
        {
            // The entered name is read back from data.InputDialogRes after the dialog closes, so
            // it is cleared first. Only DialogResult.No aborts; any other result goes on to create
            // the folder.
            data.InputDialogRes = "";
            InputDialog inputDialog = new InputDialog(0, "");
            DialogResult res = inputDialog.ShowDialog();

            if (res == DialogResult.No)
                return;

            string path = data.LocalPath + "\\" + data.InputDialogRes;
            // CreateDirectory also creates any missing parent folders and leaves an existing
            // folder as it is.
            Directory.CreateDirectory(path);

            LocalFileList(data.LocalPath);
        }

        /// <summary>
        /// ローカル上のファイル名変更
        /// </summary>
        public void LocalChangeName()
        {
            data.InputDialogRes = "";
            int imageIndex = data.LocalSelectListViewItem.ImageIndex;
            InputDialog inputDialog = new InputDialog(imageIndex, data.LocalSelectListViewItem.Text);
            DialogResult res = inputDialog.ShowDialog();

            // A No result or an unchanged name ends the rename before anything on disk is touched.
            if (res == DialogResult.No || data.InputDialogRes == data.LocalSelectListViewItem.Text)
                return;

            // Both names are in the same folder, so the move acts as a rename in place.
            string oldName = data.LocalPath + "\\" + data.LocalSelectListViewItem.Text;
            string newName = data.LocalPath + "\\" + data.InputDialogRes;

            try
            {
                // Directory.Move also renames files, which is why the same call serves both kinds.
                Directory.Move(oldName, newName);
            }
            catch
            {
                Form1.form1.Append_tbox_Show("名前変更処理に失敗しました\r\n");
            }

            LocalFileList(data.LocalPath);
        }

        /// <summary>
        /// バッファ送信処理
        /// </summary>
        /// <param name="socket">送信を行うソケット</param>
        /// <param name="uploadLocalPath">ローカルファイルパス</param>
        private void SendFormLocal(ref Socket socket, string uploadLocalPath)
        {
            // Streams one local file over an already connected data socket and closes that socket
            // when the file has been sent, since for STOR the closing of the data connection marks
            // the end of the file. If the file cannot be opened, the socket is closed without
            // sending anything.
            FileStream fstream = null;
            try
            { fstream = new FileStream(uploadLocalPath, FileMode.Open, FileAccess.Read); }
            catch
            {
                Form1.form1.Append_tbox_Show("アップロードファイルを開く処理でエラーが発生しました" + "(" + uploadLocalPath + ")" + "\r\n");
                if (fstream != null)
                    fstream.Close();
                socket.Close();
                return;
            }
            // The file is converted as text only when ExtensionJudgment accepts the path and
            // FileEnc is non-zero. Otherwise its bytes go out unchanged in 1 KB blocks.
            if (ExtensionJudgment(uploadLocalPath))
            {
                if (data.FileEnc != 0)
                {
                    Encoding EncodingType;

                    // FileEnc picks the target encoding: 1 is Shift_JIS, 2 is EUC-JP, and any
                    // other non-zero value is UTF-8.
                    if (data.FileEnc == 1)
                        // シフトJIS
                        EncodingType = Encoding.GetEncoding("shift_jis");
                    else if (data.FileEnc == 2)
                        // EUC
                        EncodingType = Encoding.GetEncoding("EUC-JP");
                    else
                        // unicode
                        EncodingType = Encoding.UTF8;

                    Encoding FoundCode;

                    FileInfo Fil = new FileInfo(uploadLocalPath);

                    BinaryReader binaryReader = new BinaryReader(fstream);

                    byte[] tempbuffer;
                    try
                    {
                        // The whole file is read into one array, cast to an Int32 length, and the
                        // Encoding that GetCode returns for those bytes then decodes it.
                        tempbuffer = binaryReader.ReadBytes((Int32)Fil.Length);

                        FoundCode = GetCode(tempbuffer);
                    }
                    catch
                    {
                        Form1.form1.Append_tbox_Show(uploadLocalPath + "のアップロード処理に失敗しました" + "\r\n");
                        if (fstream != null)
                            fstream.Close();
                        socket.Close();
                        return;
                    }

                    // The decoded text is re-encoded line by line. ReadLine splits on "\r", "\n"
                    // or "\r\n", and each line is sent with "\r\n" added, so "a\nb" goes out as
                    // "a\r\nb\r\n" in the target encoding, with a break after the last line too.
                    string str = FoundCode.GetString(tempbuffer, 0, tempbuffer.Length);

                    StringReader stringReader = new StringReader(str);

                    byte[] buffer;
                    string strTemp = "";

                    // Peek returns -1 at the end of the string, which ends the loop; an empty file
                    // sends nothing.
                    while (stringReader.Peek() >= 0)
                    {
                        strTemp = stringReader.ReadLine() + "\r\n";

                        buffer = EncodingType.GetBytes(strTemp);

                        try
                        { socket.Send(buffer); }
                        catch
                        {
                            Form1.form1.Append_tbox_Show("サーバーへのバッファ送信処理でエラーが発生しました" + "\r\n");
                            // A send failure stops the loop, but the file and the socket are still
                            // closed below.
                            break;
                        }
                    }
                }
                else
                {
                    BinaryReader binaryReader = new BinaryReader(fstream);

                    byte[] buffer;

                    while (true)
                    {
                        // ローカルファイルから1KB分読み込む
                        try
                        { buffer = binaryReader.ReadBytes(1024); }
                        catch
                        { break; }

                        // ReadBytes returns an empty array only at end of file, which ends the
                        // loop. The last block may be shorter than 1024 bytes.
                        if (buffer.Length == 0)
                            break;

                        // サーバーへデータ送信
                        try
                        { socket.Send(buffer); }
                        catch
                        {
                            Form1.form1.Append_tbox_Show("サーバーへのバッファ送信処理でエラーが発生しました" + "\r\n");
                            break;
                        }
                    }
                }
            }
            else
            {
                // Files that ExtensionJudgment rejects are copied the same way, byte for byte in 1
                // KB blocks.
                BinaryReader binaryReader = new BinaryReader(fstream);

                byte[] buffer;

                while (true)
                {
                    // ローカルファイルから1KB分読み込む
                    try
                    { buffer = binaryReader.ReadBytes(1024); }
                    catch
                    { break; }

                    if (buffer.Length == 0)
                        break;

                    // サーバーへデータ送信
                    try
                    { socket.Send(buffer); }
                    catch
                    {
                        Form1.form1.Append_tbox_Show("サーバーへのバッファ送信処理でエラーが発生しました" + "\r\n");
                        break;
                    }
                }
            }

            // Shutdown throws on a socket that is no longer connected, so it is wrapped, and Close
            // runs in finally either way.
            fstream.Close();
            try { socket.Shutdown(SocketShutdown.Both); }
            catch { }
            finally
            {
                if (socket != null)
                    socket.Close();
            }
        }

        /// <summary>
        /// ファイルアップロード
        /// </summary>
        /// <param name="uploadLocalFilePath">ローカル上のアップロードファイルパス</param>
        /// <param name="uploadRemoteFilePath">リモート上のアップロード先ファイルパス</param>
        private void UploadFile(string uploadLocalFilePath, string uploadRemoteFilePath)
        {
            // 送受信モード指定
            SetFileTransMode(uploadLocalFilePath);

            // The order matters here: the transfer mode is set, PASV gives the data endpoint, and
            // the data socket connects before STOR is sent, as passive mode requires.
            IPEndPoint endPoint = null;

            // false keeps the PASV command and its reply out of the log; null means no usable
            // data endpoint was obtained.
            endPoint = PasvServerInfo(false);

            if (endPoint == null)
                return;

            Socket socket = new Socket(AddressFamily.InterNetwork, SocketType.Stream, ProtocolType.Tcp);

            try
            { socket.Connect(endPoint); }
            catch
            {
                Form1.form1.Append_tbox_Show("データコネクションを確立できません");
                socket.Close();
                return;
            }

            SendToServer("STOR " + uploadRemoteFilePath, true);
            // 125 and 150 are the preliminary replies that let the transfer start. After
            // SendFormLocal closes the data connection, the second GetMessage reads the completion
            // reply. Any other reply skips the transfer, and the unused data socket is shut down
            // and closed below.
            switch (GetMessage(true))
            {
                case 125:
                case 150:
                    SendFormLocal(ref socket, uploadLocalFilePath);
                    GetMessage(true);
                    return;
            }

            try { socket.Shutdown(SocketShutdown.Both); }
            catch { }
            finally
            {
                if (socket != null)
                    socket.Close();
            }
        }

        /// <summary>
        /// 指定ディレクトリからすべてをアップロードする
        /// </summary>
        private void UploadDir()
        {
            // Paths of the selected folder on both sides. The remote one is built from
            // data.RemotePath, so the tree lands under the remote folder currently shown.
            string loPath = data.LocalPath + "\\" + data.LocalSelectListViewItem.Text;
            string rePath = data.RemotePath + "/" + data.LocalSelectListViewItem.Text;

            // The remote listing is fetched again rather than taken from the list view. If the
            // name is already there and IsOverWtrite is clear, one prompt covers the whole tree.
            // Otherwise MKD must answer 257 or the upload stops.
            string[] list = GetListArray(data.RemotePath);
            if (CheckList(data.LocalSelectListViewItem.Text, list))
            {
                if (!data.IsOverWtrite)
                    if (MessageBox.Show("同名フォルダが存在します" + "\r\n" + "同名ファイルは全て上書きされますがよろしいですか？", "上書き確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        return;
            }
            else
            {
                SendToServer("MKD " + rePath, true);
                if (GetMessage(true) != 257)
                {
                    Form1.form1.Append_tbox_Show("フォルダ作成に失敗しました" + "\r\n");
                    return;
                }
            }

            DirectoryInfo RootDI = new DirectoryInfo(loPath);

            UploadDirProcess(RootDI, loPath, rePath);

            RemoteFileList();
        }

        /// <summary>
        /// 指定ディレクトリ内を全てアップロードする処理
        /// </summary>
        /// <param name="DI">ディレクトリ情報</param>
        /// <param name="loPath">ローカル上の相対パス</param>
        /// <param name="rePath">リモート上の相対パス</param>
        private void UploadDirProcess(DirectoryInfo DI, string loPath, string rePath)
        {
            // The remote listing is fetched once per folder and reused for both the file check and
            // the subfolder check. Files are sent before any subfolder is visited.
            string[] reList = GetListArray(rePath);

            FileInfo[] FI = DI.GetFiles();
            foreach (FileInfo info in FI)
            {
                // Per-file prompts appear only when IsOverWtrite is set and the name is already in
                // this remote folder's listing. Cancel skips that file and moves on to the next.
                if (data.IsOverWtrite && CheckList(info.Name, reList))
                    if (MessageBox.Show(rePath + "/" + info.Name + "\r\n" + "上書きしてもよろしいですか？", "上書き確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                        continue;

                UploadFile(loPath + "\\" + info.Name, rePath + "/" + info.Name);
            }

            DirectoryInfo[] DIArray = DI.GetDirectories();

            foreach (DirectoryInfo info in DIArray)
            {
                // A subfolder missing on the server is created first. A failed send or a reply
                // other than 257 skips that whole subtree.
                if (!CheckList(info.Name, reList))
                {
                    if (!SendToServer("MKD " + rePath + "/" + info.Name, true))
                    {
                        Form1.form1.Append_tbox_Show("フォルダ作成に失敗しました");
                        continue;
                    }

                    if (GetMessage(true) != 257)
                    {
                        Form1.form1.Append_tbox_Show("フォルダ作成に失敗しました");
                        continue;
                    }
                }

                UploadDirProcess(info, loPath + "\\" + info.Name, rePath + "/" + info.Name);
            }
        }

        /// <summary>
        /// リモート上の一覧ファイルをString型配列で返す
        /// </summary>
        /// <param name="RePath">リモート上の相対パス</param>
        /// <returns>リストに書き出されたファイル名一覧の配列</returns>
        private string[] GetListArray(string RePath)
        {
            // Each name is appended after a comma, so the result always starts with an empty
            // element. Names "a" and "b" give ",a,b", which splits into "", "a" and "b", and an
            // empty listing yields just "".
            string line = "";
            string Rereturn = "";
            string[] list = null;

            string item = GetList(RePath);

            StringReader stringReader = new StringReader(item);

            if (stringReader.Peek() > 0)
            {
                while ((line = stringReader.ReadLine()) != null)
                {
                    // 取得データ行を" "で区切って配列に入れる
                    list = line.Split(' ');
                    // Lines with fewer than six space-separated fields are not treated as entries.
                    // A line that makes InputLineExtraction throw is dropped by the catch.
                    if (list.Length >= 6)
                    {
                        try
                        {
                            Rereturn = Rereturn + ',' + InputLineExtraction(line, "filename");
                        }
                        catch
                        {
                        }
                    }
                }
            }
            string[] listArray = Rereturn.Split(',');
            return listArray;
        }

        /// <summary>
        /// リモート上の指定ファイルが指定ファイル一覧に存在するか判断する
        /// </summary>
        /// <param name="loItemName">ローカル上の指定ファイル名</param>
        /// <param name="reItemNameArray">リモート上の指定ファイル一覧</param>
        private bool CheckList(string loItemName, string[] reItemNameArray)
        {
            // Exact, case-sensitive comparison; the first match returns true.
            for (int i = 0; i < reItemNameArray.Length; i++)
            {
                if (reItemNameArray[i].Equals(loItemName))
                    return true;
            }
            return false;
        }


        /// <summary>
        /// Empties a local folder tree bottom-up: files first, then each subfolder is emptied by
        /// recursion and removed. The first time an entry is reached with all false, the user is
        /// asked. OK sets all for this call and the calls it makes. Cancel returns before any file
        /// here is deleted, or stops visiting the remaining subfolders. Each failed delete is
        /// logged and the walk goes on.
        /// </summary>
        private void LoDirDeleteProcess(DirectoryInfo DI, string LoPath, bool all)
        {
            FileInfo[] FI = DI.GetFiles();
            foreach (FileInfo info in FI)
            {
                if (!all)
                    if (MessageBox.Show("選択したフォルダ内全てのデータを削除してもよろしいですか？", "フォルダ内データの削除確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        all = true;
                    else
                        return;

                try
                {
                    File.Delete(LoPath + "\\" + info.Name);
                }
                catch
                {
                    Form1.form1.Append_tbox_Show("削除処理に失敗しました\r\n");
                }
            }

            DirectoryInfo[] DIArray = DI.GetDirectories();

            foreach (DirectoryInfo info in DIArray)
            {
                if (!all)
                    if (MessageBox.Show("選択したフォルダ内全てのデータを削除してもよろしいですか？", "フォルダ内データの削除確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                        all = true;
                    else
                        break;

                LoDirDeleteProcess(info, LoPath + "\\" + info.Name, all);

                try
                {
                    Directory.Delete(LoPath + "\\" + info.Name);
                }
                catch
                {
                    Form1.form1.Append_tbox_Show("削除処理に失敗しました\r\n");
                }
            }
        }
    }
}
