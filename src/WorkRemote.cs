/*
 * Handles the remote-side actions over the FTP control connection: it fills the remote context
 * menu, changes the remote folder with CWD, and creates, renames, deletes and changes permissions
 * of remote entries. It also downloads files or whole folder trees. Commands go out through
 * SendToServer, and GetMessage then takes the numeric reply, so each command is paired with the
 * reads that follow it. Downloads open a passive data connection, send RETR and hand the socket to
 * WriteToLocal, and folder downloads walk directory listings recursively. IsInsideFolder checks
 * each local save path against the folder it should stay in.
 */
using System;
using System.Windows.Forms;
using System.IO;
using System.Text;
using System.Net;
using System.Net.Sockets;

namespace SyncFTP
{
    class WorkRemote : Work
    {
        /// <summary>
        /// Object returned by Data.Instance. It holds the remote and local paths, the selected
        /// remote item, DlFileSize, the encoding and overwrite options, and the last server
        /// message.
        /// </summary>
        Data data = Data.Instance;

        // リモート作業のコンストラクタ
        public WorkRemote()
        {
        }

        /// <summary>
        /// リモートで右クリックしたときのメニューポップアップ
        /// </summary>
        public void ContextMenuRemotePopup()
        {
            // いったん全てのメニューをクリアする
            Form1.form1.contextMenu_remote.MenuItems.Clear();

            // コンテクストメニュー指定したリストビューの要素を取得する
            data.RemotoSelectListViewItem = Form1.form1.listView_Remote.FocusedItem;

            // 右クリックで要素が取得できて親ディレクトリ以外のときメニューに「再DL」「再DL中止」「名前変更」「パーミッション変更」「削除」を追加する
            if (data.RemotoSelectListViewItem != null)
                if (data.RemotoSelectListViewItem.Selected && data.RemotoSelectListViewItem.Text != "..")
                {
                    Form1.form1.contextMenu_remote.MenuItems.Add(Form1.form1.menuItem_ReDlAuto);
                    Form1.form1.contextMenu_remote.MenuItems.Add(Form1.form1.menuItem_ReDownload);
                    Form1.form1.contextMenu_remote.MenuItems.Add(Form1.form1.menuItem_ReChangeName);
                    Form1.form1.contextMenu_remote.MenuItems.Add(Form1.form1.menuItem_RePermissionChange);
                    Form1.form1.contextMenu_remote.MenuItems.Add(Form1.form1.menuItem_ReDel);
                }

            // フォルダ作成のメニュー追加
            Form1.form1.contextMenu_remote.MenuItems.Add(Form1.form1.menuItem_ReMakeDir);
        }

        /// <summary>
        /// ディレクトリが変われば変更後のディレクトリのファイル一覧をリモートリストに追加する
        /// </summary>
        public void ListViewRemoteDirChange()
        {
            try
            {
                // Column 4 gives the entry kind. "2" ends the method here, before SavePath. A null
                // FocusedItem throws, and the catch below logs it.
                string DirOrFile = Form1.form1.listView_Remote.FocusedItem.SubItems[4].Text;

                // ディレクトリ以外では処理を行わない
                if (DirOrFile == "2")
                    return;

                // The item's own text is sent to CWD as a relative name, so ".." moves to the
                // parent on the server.
                string RePath = Form1.form1.listView_Remote.FocusedItem.Text;

                // If the command cannot be sent, the method returns without reading a reply or
                // saving the path.
                if (!SendToServer("CWD " + RePath, true))
                    return;

                // 250 is the success reply for CWD. Only then is the remote list reloaded.
                if (GetMessage(true) != 250)
                {
                    Form1.form1.Append_tbox_Show("カレントディレクトリの移動に失敗しました" + "\r\n");
                    return;
                }
                else
                    // リモートファイル一覧取得処理
                    RemoteFileList();
            }
            catch
            {
                Form1.form1.Append_tbox_Show("カレントディレクトリの移動に失敗しました" + "\r\n");
            }

            // Reached after a successful change or a caught exception; the early returns above
            // skip it.
            if (data.SavePath)
                SavePath();
        }

        /// <summary>
        /// データのダウンロードメソッド
        /// </summary>
        public void Download()
        {
            // ファイルの処理
            if (data.RemotoSelectListViewItem.SubItems[4].Text.Equals("2"))
            {
                // The save path is refused when the listed name would resolve outside
                // data.LocalPath, for example "..\\x". Otherwise the server's name is used
                // unchanged as the local file name.
                if (!IsInsideFolder(data.LocalPath, data.LocalPath + "\\" + data.RemotoSelectListViewItem.Text))
                {
                    Form1.form1.Append_tbox_Show("保存先のファイル名が不正です" + "(" + data.RemotoSelectListViewItem.Text + ")" + "\r\n");
                    return;
                }

                // 上書き確認
                if (File.Exists(data.LocalPath + "\\" + data.RemotoSelectListViewItem.Text))
                    if (MessageBox.Show(data.RemotoSelectListViewItem.Text + "\r\n" + "上書きしてもよろしいですか？", data.LocalPath, MessageBoxButtons.OKCancel, MessageBoxIcon.Question) == DialogResult.Cancel)
                        return;

                // ファイルサイズ取得
                data.DlFileSize = Int64.Parse(data.RemotoSelectListViewItem.SubItems[1].Text);

                // The size from column 1 is passed on so WriteToLocal can choose its buffer and
                // its text read length. Int64.Parse above throws on text that is not a number.
                DownloadFile(data.RemotePath + "/" + data.RemotoSelectListViewItem.Text, data.LocalPath + "\\" + data.RemotoSelectListViewItem.Text, data.DlFileSize);
                LocalFileList(data.LocalPath);
            }
            else if (data.RemotoSelectListViewItem.SubItems[4].Text.Equals("1"))
            {   // フォルダの処理
                // DownloadDirectory creates and fills the local folder, and the list is reloaded
                // afterwards.
                DownloadDirectory();
                LocalFileList(data.LocalPath);
            }
        }

        /// <summary>
        /// 共有ディレクトリ内のファイル削除
        /// </summary>
        public void RemoteDelete()
        {
            // A file is deleted with DELE using its bare name, relative to the server's current
            // folder. A folder is emptied by ReDirDeleteProcess and then removed with RMD using
            // the full path. One reply is read at the end, for that DELE or RMD;
            // ReDirDeleteProcess reads the replies to its own commands.
            string deleteData = data.RemotoSelectListViewItem.Text;
            string deletePath = data.RemotePath + "/" + deleteData;

            if (MessageBox.Show(deletePath + "を削除してもよろしいですか?", "削除確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                if (data.RemotoSelectListViewItem.SubItems[4].Text.Equals("2"))
                {
                    if (!SendToServer("DELE " + deleteData, true))
                        Form1.form1.Append_tbox_Show("FTPコマンドDELEの送信に失敗しました");
                }
                else if (data.RemotoSelectListViewItem.SubItems[4].Text.Equals("1"))
                {
                    // Starts false so that ReDirDeleteProcess asks once before deleting inside a
                    // non-empty folder. If the user declines, RMD is still sent and its reply is
                    // read below.
                    bool all = false;
                    ReDirDeleteProcess(deletePath, all);
                    SendToServer("RMD " + deletePath, true);
                }
                else
                    return;

                GetMessage(true);
                RemoteFileList();
            }
        }

        /// <summary>
        /// 共有ディレクトリ内の作業ディレクトリ作成
        /// </summary>
        public void RemoteMakeDir()
        {
            // The name is read from data.InputDialogRes after the dialog closes, so it is cleared
            // first, and only No cancels. MKD gets the bare name, so the folder is made under the
            // server's current folder, and the reply is read whatever its code.
            data.InputDialogRes = "";
            InputDialog inputDialog = new InputDialog(0, "");
            DialogResult res = inputDialog.ShowDialog();

            if (res == DialogResult.No)
                return;

            SendToServer("MKD " + data.InputDialogRes, true);
            GetMessage(true);

            RemoteFileList();
        }

        /// <summary>
        /// 共有ディレクトリ内のファイル名変更
        /// </summary>
        public void RemoteChangeName()
        {
            data.InputDialogRes = "";
            int imageIndex = data.RemotoSelectListViewItem.ImageIndex;
            InputDialog inputDialog = new InputDialog(imageIndex, data.RemotoSelectListViewItem.Text);
            DialogResult res = inputDialog.ShowDialog();

            if (res == DialogResult.No || data.InputDialogRes == data.RemotoSelectListViewItem.Text)
                return;

            // A rename takes two commands. RNFR names the source, and RNTO is sent only on reply
            // 350, which asks for the new name. Any other reply ends the rename, and the list is
            // reloaded.
            SendToServer("RNFR " + data.RemotoSelectListViewItem.Text, true);

            if (GetMessage(true) == 350)
            {
                SendToServer("RNTO " + data.InputDialogRes, true);
                GetMessage(true);
            }

            RemoteFileList();
        }

        /// <summary>
        /// Opens the dialog with 3 and the current permission text from column 3, then sends SITE
        /// CHMOD with the entered value and an absolute path. At the root the path is "/name"
        /// rather than "//name"; under "/www" it is "/www/name". A reply is read only when the send
        /// succeeded.
        /// </summary>
        public void RemotePermissionChange()
        {
            data.InputDialogRes = "";
            InputDialog inputDialog = new InputDialog(3, data.RemotoSelectListViewItem.SubItems[3].Text);
            DialogResult res = inputDialog.ShowDialog();

            if (res == DialogResult.No)
                return;

            string perm = data.InputDialogRes;
            string path;

            if (data.RemotePath == "/")
                path = "/" + data.RemotoSelectListViewItem.Text;
            else
                path = data.RemotePath + "/" + data.RemotoSelectListViewItem.Text;
            if (SendToServer("SITE CHMOD " + perm + " " + path, true))
                GetMessage(true);
            else
                Form1.form1.Append_tbox_Show("コマンド送信処理に失敗しました");

            RemoteFileList();
        }

        /// <summary>
        /// ダウンロードファイルの読み込み
        /// </summary>
        /// <param name="socket">読み込みを行うソケット</param>
        /// <param name="downloadLoFilePath">保存ファイルパス</param>
        private void WriteToLocal(ref Socket socket, string downloadLoFilePath, long size)
        {
            // The block size follows the listed size: 2048 bytes above 10000, otherwise 1024. A
            // 5000-byte file is read in 1024-byte blocks.
            int BuffSize = 0;
            if (size > 10000)
                BuffSize = 2048;
            else
                BuffSize = 1024;

            // ファイルストリームを作成する
            FileStream fstream = null;
            try
            { fstream = new FileStream(downloadLoFilePath, FileMode.Create, FileAccess.Write); } // FileMode.Createはファイルを新規作成して開く。既に同名のファイルがあれば削除して新規作成する。
            catch
            {
                // If the file cannot be created, the data socket is shut down and closed, so
                // nothing is read from it.
                Form1.form1.Append_tbox_Show("受信データ書き込みファイルを開けません(" + downloadLoFilePath + "\n\n");
                if (fstream != null)
                    fstream.Close();
                try { socket.Shutdown(SocketShutdown.Both); }
                catch { }
                finally
                {
                    if (socket != null)
                        socket.Close();
                }
                return;
            }

            // As in uploads, data is converted as text only when ExtensionJudgment accepts the
            // path and FileEnc is non-zero. All other files are copied byte for byte.
            if (ExtensionJudgment(downloadLoFilePath))
            {
                NetworkStream networkStream = new NetworkStream(socket);

                if (data.FileEnc != 0)
                {
                    Encoding EncodingType;

                    // FileEnc: 1 is Shift_JIS, 2 is EUC-JP, and any other non-zero value is UTF-8.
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
                    byte[] tempbuffer;

                    // 受信データを取得
                    BinaryReader binaryReader = new BinaryReader(networkStream);

                    try
                    {
                        // The whole file is read in one call. size*2 allows for growth over the
                        // listed size, and ReadBytes returns early when the server closes the
                        // stream. For example, a 5000-byte file asks for up to 10000 bytes. Above
                        // about 1 GB, size*2 does not fit an int and the read fails.
                        tempbuffer = binaryReader.ReadBytes(checked((int)(size * 2)));
                        // The Encoding that GetCode returns for the received bytes is used to
                        // decode them. A read failure closes the file and the socket and returns,
                        // leaving the empty file that FileMode.Create made.
                        FoundCode = GetCode(tempbuffer);
                    }
                    catch
                    {
                        Form1.form1.Append_tbox_Show(downloadLoFilePath + "のダウンロード処理に失敗しました" + "\r\n");
                        if (fstream != null)
                            fstream.Close();
                        socket.Close();
                        return;
                    }

                    string str = "";
                    // If decoding fails, str stays empty, so no lines are written and the file
                    // stays empty.
                    try
                    { str = FoundCode.GetString(tempbuffer, 0, tempbuffer.Length); }
                    catch
                    { Form1.form1.Append_tbox_Show("バッファデータを文字列変換する処理でエラーが発生しました" + "\r\n"); }

                    StringReader stringReader = new StringReader(str);

                    string strTemp = "";

                    // Each line is rewritten in the target encoding with "\r\n", so "a\nb" is
                    // saved as "a\r\nb\r\n", with a break added after the final line.
                    while ((strTemp = stringReader.ReadLine()) != null)
                    {
                        strTemp = strTemp + "\r\n";

                        byte[] buffer = EncodingType.GetBytes(strTemp);

                        try
                        {
                            fstream.Write(buffer, 0, buffer.Length);
                            // Flushing after each write pushes the bytes to disk at once. A write
                            // failure is logged, and the next line is still tried.
                            fstream.Flush();
                        }
                        catch
                        { Form1.form1.Append_tbox_Show("ファイルストリーム書き込み処理でエラーが発生しました" + "\r\n"); }
                    }
                }
                else
                {
                    // 受信データを取得
                    BinaryReader binaryReader = new BinaryReader(networkStream);

                    byte[] buffer;

                    // Blocks are written as they arrive. ReadBytes returns an empty array once the
                    // server closes the data connection, which ends the loop.
                    while (true)
                    {
                        try
                        { buffer = binaryReader.ReadBytes(BuffSize); }
                        catch
                        {
                            Form1.form1.Append_tbox_Show(downloadLoFilePath + "のダウンロード処理に失敗しました" + "\r\n");
                            break;
                        }

                        // 取得したデータ量がなくなればループを抜ける
                        if (buffer.Length == 0)
                            break;

                        try
                        {
                            fstream.Write(buffer, 0, buffer.Length);
                            fstream.Flush();
                        }
                        catch
                        { Form1.form1.Append_tbox_Show("ファイルストリーム書き込み処理でエラーが発生しました" + "\r\n"); }
                    }
                }
            }
            else
            {
                NetworkStream networkStream = new NetworkStream(socket);

                // 受信データを取得
                BinaryReader binaryReader = new BinaryReader(networkStream);

                byte[] buffer;

                while (true)
                {
                    try
                    { buffer = binaryReader.ReadBytes(BuffSize); }
                    catch
                    {
                        Form1.form1.Append_tbox_Show(downloadLoFilePath + "のダウンロード処理に失敗しました" + "\r\n");
                        break;
                    }

                    // 取得したデータ量がなくなればループを抜ける
                    if (buffer.Length == 0)
                        break;

                    try
                    {
                        fstream.Write(buffer, 0, buffer.Length);
                        fstream.Flush();
                    }
                    catch
                    { Form1.form1.Append_tbox_Show("ファイルストリーム書き込み処理でエラーが発生しました" + "\r\n"); }
                }

            }

            // Whichever branch ran, the file is closed, then the data socket is shut down and
            // closed.
            if (fstream != null)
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
        /// ファイルダウンロード
        /// </summary>
        /// <param name="downloadReFilePath">リモート上でのダウンロードファイルパス</param>
        /// <param name="downloadLoFilePath">保存先ファイルパス</param>
        private void DownloadFile(string downloadReFilePath, string downloadLoFilePath, long size)
        {
            // Files over 1000000 bytes by their listed size need confirmation. Cancel logs the
            // choice and returns before any command is sent.
            if (size > 1000000)
                if (MessageBox.Show("大きなサイズのファイルをダウンロードします" + "\r\n"
                    + size + "バイト" + "\r\n"
                    + "よろしいですか？", downloadReFilePath, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                {
                    Form1.form1.Append_tbox_Show(downloadReFilePath + "のダウンロードを中止しました" + "\r\n");
                    return;
                }

            // 送受信モード指定
            SetFileTransMode(downloadReFilePath);

            IPEndPoint endPoint = null;

            // true lets the PASV exchange show in the log, unlike uploads, which pass false. null
            // means no data endpoint was obtained, and the download stops.
            endPoint = PasvServerInfo(true);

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

            // The data socket is already connected before RETR, as passive mode requires.
            if (!SendToServer("RETR " + downloadReFilePath, true))
            {
                Form1.form1.Append_tbox_Show("FTPコマンドRETRの送信に失敗しました");
                socket.Close();
                return;
            }
            // Consumes the 150/125 preliminary reply. The server may also have sent 226 along with
            // it, which is checked below. Any other reply refuses the file, so the local file is
            // left as it is.
            int num = GetMessage(true);
            if (num != 125 && num != 150)
            {
                socket.Close();
                return;
            }

            // From here WriteToLocal handles the socket and closes it.
            WriteToLocal(ref socket, downloadLoFilePath, size);

            // If the text kept in data.MsgFormServer lacks "226 ", the completion reply is still
            // pending. It is read here so the next command's GetMessage does not receive it.
            if (data.MsgFormServer.IndexOf("226 ") == -1)
            {
                GetMessage(true);
            }
        }

        /// <summary>
        /// 指定ディレクトリからすべてをダウンロードする
        /// </summary>
        private void DownloadDirectory()
        {
            // The paths are built so that no doubled separator appears at the root: remote "/"
            // gives "/name", and "/pub" gives "/pub/name".
            string path;
            if (data.RemotePath == "/")
                path = "/" + data.RemotoSelectListViewItem.Text;
            else
                path = data.RemotePath + "/" + data.RemotoSelectListViewItem.Text;

            string LoPath;
            if (data.LocalPath == "\\")
                LoPath = "\\" + data.RemotoSelectListViewItem.Text;
            else
                LoPath = data.LocalPath + "\\" + data.RemotoSelectListViewItem.Text;

            // The local folder must resolve inside data.LocalPath, so a folder listed as ".." is
            // refused before anything is created.
            if (!IsInsideFolder(data.LocalPath, LoPath))
            {
                Form1.form1.Append_tbox_Show("保存先のフォルダ名が不正です" + "(" + data.RemotoSelectListViewItem.Text + ")" + "\r\n");
                return;
            }

            // A missing folder is created. An existing one triggers a single prompt for the whole
            // tree, but only when IsOverWtrite is clear.
            if (!Directory.Exists(LoPath))
                try
                {
                    Directory.CreateDirectory(LoPath);
                }
                catch
                {
                    Form1.form1.Append_tbox_Show("フォルダ作成処理でエラーが発生しました" + "(" + LoPath + ")" + "\r\n");
                    return;
                }
            else
                if (!data.IsOverWtrite && MessageBox.Show("同名フォルダが存在します" + "\r\n" + "同名ファイルは全て上書きされますがよろしいですか？", "上書き確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                    return;

            DownloadDirProcess(path, LoPath);
        }

        /// <summary>
        /// 指定ディレクトリからすべてをダウンロードする処理
        /// </summary>
        private void DownloadDirProcess(string RePath, string LoPath)
        {
            // Walks one remote listing. Lines with at least six space-separated fields are taken
            // as entries, and the first character picks the action: "-" downloads a file, "l" logs
            // a skipped link, and anything else is treated as a folder, created locally and walked
            // recursively.
            string line = "";
            string[] list;

            string item = GetList(RePath);
            StringReader stringReader = new StringReader(item);

            while ((line = stringReader.ReadLine()) != null)
            {
                // 取得データ行を" "で区切って配列に入れる
                list = line.Split(' ');
                if (list.Length >= 6)
                {
                    string filename = InputLineExtraction(line, "filename");

                    // Each entry's local path is checked against LoPath, so a listed name such as
                    // "..\\x" is logged and skipped.
                    if (!IsInsideFolder(LoPath, LoPath + "\\" + filename))
                    {
                        Form1.form1.Append_tbox_Show("保存先のファイル名が不正です" + "(" + filename + ")" + "\r\n");
                        continue;
                    }

                    if (line.StartsWith("-"))
                    {
                        // ファイルサイズ取得(読み取れない行は飛ばす)
                        long size;
                        // A size that does not parse skips the file. The parsed size goes through
                        // data.DlFileSize to DownloadFile, which uses it for the large-file prompt
                        // and the block size.
                        if (!Int64.TryParse(InputLineExtraction(line, "size"), out size))
                            continue;
                        data.DlFileSize = size;

                        // A per-file prompt appears only when IsOverWtrite is set and the local
                        // file already exists; Cancel skips just that file.
                        if ((data.IsOverWtrite) && File.Exists(LoPath + "\\" + filename)) // 上書き確認
                            if (MessageBox.Show(filename + "\r\n" + "上書きしてもよろしいですか？", LoPath, MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.Cancel)
                                continue;

                        DownloadFile(RePath + "/" + filename, LoPath + "\\" + filename, data.DlFileSize);
                    }
                    else if (line.StartsWith("l"))
                    {
                        // シンボリックリンクはたどらない(自身や親フォルダを指すリンクでは再帰が終わらないため)
                        const int arrayFirst = 0;
                        // Example: for "... name -> target", index points at "->", and
                        // Substring(0, index - 1) also drops the space before it. That leaves "...
                        // name", from which the link's own name is taken.
                        int index = line.IndexOf("->");
                        line = line.Substring(arrayFirst, index - 1);           // " ->"より前の文字列(フォルダおよびファイル名)まで切り出す

                        Form1.form1.Append_tbox_Show("シンボリックリンクはダウンロードしません" + "(" + RePath + "/" + InputLineExtraction(line, "filename") + ")" + "\r\n");
                    }
                    else
                    {
                        // If the local folder cannot be created, the error is logged and that
                        // whole subtree is skipped.
                        if (!Directory.Exists(LoPath + "\\" + filename))
                            try
                            {
                                Directory.CreateDirectory(LoPath + "\\" + filename);
                            }
                            catch
                            {
                                Form1.form1.Append_tbox_Show("フォルダ作成処理でエラーが発生しました" + "(" + LoPath + "\\" + filename + ')' + "\r\n");
                                continue;
                            }

                        DownloadDirProcess(RePath + "/" + filename, LoPath + "\\" + filename);
                    }
                }
            }
        }

        /// <summary>
        /// 指定パスが基準フォルダの配下にあるか判断する
        /// </summary>
        private static bool IsInsideFolder(string baseFolder, string path)
        {
            // Example: the base "C:\\dl" becomes "C:\\dl\\". "C:\\dl\\x.txt" is inside,
            // "C:\\dl\\..\\x.txt" resolves to "C:\\x.txt" and is outside, and "C:\\dl" itself
            // lacks the trailing separator, so it counts as outside too. Case is ignored.
            try
            {
                // A trailing separator is forced so that "C:\\a" does not match "C:\\ab". The
                // separator is the one GetFullPath gives ("/" under Mono's path mapping).
                // GetFullPath resolves ".." before the prefix test, and any path error counts as
                // outside.
                string basePath = Path.GetFullPath(baseFolder).TrimEnd(Path.DirectorySeparatorChar) + Path.DirectorySeparatorChar;
                string fullPath = Path.GetFullPath(path);
                return fullPath.StartsWith(basePath, StringComparison.OrdinalIgnoreCase);
            }
            catch
            {
                return false;
            }
        }

        /// <summary>
        /// リモートの削除先をフォルダごと削除処理する
        /// </summary>
        private void ReDirDeleteProcess(string RePath, bool all)
        {
            // Empties a remote folder tree. An empty listing returns at once without a prompt.
            // Otherwise the user is asked once while all is false, and OK passes all = true to
            // every nested call. Files get DELE with their full path, and subfolders are emptied
            // by recursion before their RMD.
            string line = "";
            string[] list;
            string item = GetList(RePath);

            if (item == "")
                return;

            if (!all)
                if (MessageBox.Show("選択したフォルダ内全てのデータを削除してもよろしいですか？", "フォルダ内データの削除確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Question, MessageBoxDefaultButton.Button1) == DialogResult.OK)
                    all = true;
                else
                    return;


            StringReader stringReader = new StringReader(item);

            while ((line = stringReader.ReadLine()) != null)
            {
                // 取得データ行を" "で区切って配列に入れる
                list = line.Split(' ');
                if (list.Length >= 6)
                {
                    string filename = InputLineExtraction(line, "filename");

                    if (line.StartsWith("-"))
                    {
                        if (!SendToServer("DELE " + RePath + "/" + filename, true))
                            Form1.form1.Append_tbox_Show("FTPコマンドDELEの送信に失敗しました" + "\r\n");
                    }
                    else if (line.StartsWith("l"))
                    {
                        // シンボリックリンクはリンク先をたどらず、リンク自体を削除する
                        const int arrayFirst = 0;
                        int index = line.IndexOf("->");
                        // Same cut as in DownloadDirProcess: dropping " -> target" makes DELE name
                        // the link itself, not the entry it points to.
                        line = line.Substring(arrayFirst, index - 1);           // " ->"より前の文字列(フォルダおよびファイル名)まで切り出す

                        if (!SendToServer("DELE " + RePath + "/" + InputLineExtraction(line, "filename"), true))
                            Form1.form1.Append_tbox_Show("FTPコマンドDELEの送信に失敗しました" + "\r\n");
                    }
                    else
                    {
                        ReDirDeleteProcess(RePath + "/" + filename, all);

                        if (!SendToServer("RMD " + RePath + "/" + filename, true))
                            Form1.form1.Append_tbox_Show("FTPコマンドRMDの送信に失敗しました" + "\r\n");
                    }
                    // One reply is read for each DELE or RMD sent at this level, even after a
                    // failed send. A nested call reads the replies to its own commands before the
                    // reply to this level's RMD is read.
                    GetMessage(true);
                }
            }
        }

    }
}
