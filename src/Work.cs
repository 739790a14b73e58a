/*
 * Runs an FTP session over one control connection kept in the object from Data.Instance, and
 * writes progress and errors to the main form's text box. login loads a saved connection set by
 * row position, opens the TCP connection, expects 220, sends USER and, when asked, PASS, then
 * changes to the configured remote directory. Commands are sent with SendToServer and their
 * replies read with GetMessage, in that order, so each reply is consumed before the next command
 * goes out. Remote listings use passive mode: PasvServerInfo turns the 227 reply into a data
 * endpoint, the data socket is connected before LIST is sent, ReadListFromServer reads until the
 * server closes that socket, and MakeViewIcon parses the lines into the remote list view.
 * Connection sets live in a DataSet that ReadXmlFile and SaveXmlFile load from and write to an XML
 * file.
 */
using System;
using System.Text;
using System.IO;
using System.Net.Sockets;
using System.Net;
using System.Text.RegularExpressions;
using System.Windows.Forms;
using System.Threading;
using System.Data;
using Microsoft.Win32;

namespace SyncFTP
{
    /// <summary>
    /// Keeps its session state in the Data.Instance object rather than in its own fields. The one
    /// exception is the static reader sr, which every Work instance shares.
    /// </summary>
    class Work
    {

        //メインクラス作成 
        Data data = Data.Instance;
        // コントロールコネクションの受信用
        private static StreamReader sr;
        #region FTPコマンド処理
        /**********************************/
        /*FTPサーバーに命令を与える処理    */
        /**********************************/


        /// <summary>
        /// FTPコマンドが処理される
        /// </summary>
        public Work()
        {

        }
        /// <summary>
        /// 文字コード変更
        /// </summary>
        /// <param name="i"></param>
        public void ChangeEnc(int i)
        {
            // Only records the value in data.FileEnc. No method in this class reads it, and the
            // control connection uses data.ServerEnc, which login sets.
            data.FileEnc = i;
        }

        /// <summary>
        /// FTPサーバーからの応答を受信
        /// </summary>
        /// <param name="show">レスポンスをテキストボックスに表示するならtrue</param>
        /// <returns>レスポンスコード</returns>
        protected int GetMessage(bool show)
        {
            // num stays 0 in several cases: the stream is not readable, the first line never
            // arrives, or the reply does not start with three digits. Callers that compare against
            // a specific code therefore treat all of these as failure.
            int num = 0;
            string msg = "";
            string tempMsg = "";

            try
            {
                // The caller's stream must already be set by login. This method only reads from
                // data.NetStream_Ctrl and never opens it.
                if (data.NetStream_Ctrl.CanRead)
                {
                    // One reader is kept for each control connection, so a reply that arrived in
                    // its buffer with the one before it is read by the next call.
                    if (sr == null || sr.BaseStream != data.NetStream_Ctrl)
                        sr = new StreamReader(data.NetStream_Ctrl, data.ServerEnc);
                    //メッセージを読み込む
                    do
                    {
                        // WaitMsg returns false after its wait limit. The loop then stops, and
                        // whatever lines were collected so far, possibly none, become the reply.
                        if (!WaitMsg(ref sr, out tempMsg))
                        {
                            break;
                        }
                        // Every line is kept with CRLF restored, so data.MsgFormServer holds the
                        // whole multi-line reply for callers that search it, such as
                        // PasvServerInfo and GetRemotePath.
                        msg += tempMsg + "\r\n";

                        //レスポンスコードを取得出来る場合保管
                        try
                        {
                            // Always parses the first three characters of the accumulated text,
                            // which is the code of the reply's first line. For example, "227
                            // Entering Passive Mode (...)" gives 227, and later lines never change
                            // it.
                            num = int.Parse(msg.Substring(0, 3));
                        }
                        catch
                        {

                        }

                        // A bare code line such as "254" that matches the reply's opening code
                        // ends the read. Such a line has no space after the code, so the loop
                        // condition could not detect it as the final line.
                        if (tempMsg.Length == 3 && msg.StartsWith(tempMsg))
                        {
                            //"254"のような番号のみの行の場合、ループ終了
                            break;
                        }
                    } while (msg.IndexOf("-") == 3 && !tempMsg.StartsWith(msg.Substring(0, 3) + " "));
                    //'254-'で始まる応答は、途中の行の形によらず'254 'で始まる最終行までループを続ける
                }
                else
                {
                    // Returns 0 without touching data.MsgFormServer, so the previous reply's text
                    // is still there afterwards.
                    Form1.form1.Append_tbox_Show("読み取り可能なNetworkStreamがありません\r\n");
                    return num;
                }
            }
            catch
            {
                // A read failure is only reported. Lines read before it still go to
                // data.MsgFormServer, and the code already parsed is returned.
                Form1.form1.Append_tbox_Show("レスポンス読み取り処理でエラーが発生しました\r\n");

            }

            if (show)
            {
                Form1.form1.Append_tbox_Show(msg);
            }
            // Overwritten on every call, including failed ones. Callers must inspect it right
            // after the GetMessage call that produced it.
            data.MsgFormServer = msg;
            return num;
        }

        /// <summary>
        /// FTPサーバーにコマンドを送信
        /// </summary>
        /// <param name="command"></param>
        /// <param name="show"></param>
        protected bool SendToServer(string command, bool show)
        {
           
            //サーバーに向けてコマンドを送信する

            //ネットワークストリームに読み込み可能なデータが存在していた場合
            if (data.NetStream_Ctrl.CanRead &&
                 data.NetStream_Ctrl.DataAvailable)
            {
                //クライアントとサーバーの接続がタイムアウトになっている
                if (GetMessage(false) == 421)
                {
                    //QUITコマンドで終了するなら、再接続を行わない
                    if (command.Equals("QUIT"))
                    {
                        // Unread data before a command means the server spoke unprompted. A 421
                        // there means it ended the session, and for QUIT nothing more is done. Any
                        // other unsolicited reply is consumed without display, and the command is
                        // then sent.
                        return false;
                    }
                    //readを行った分、未送信のレスポンス分が減っているので
                    //そのままsendToServerの処理に移ると、
                    //直後のPWDコマンドのレスポンス等と
                    //混じる恐れがあるため、再接続をすることにする
                    if (!login(false))
                    {
                        //再接続失敗なら、接続切断とする
                        return false;
                    }
                }
            }

            //改行を含む値で別のコマンドが送られないように
            if (command != null)
            {
                // Stripping CR and LF keeps a path or password from ending the line early and
                // starting a second command. A null command still goes out as an empty line,
                // because null concatenated with CRLF is just CRLF.
                command = command.Replace("\r", "").Replace("\n", "");
            }

            string newCommand = command + "\r\n";
            if (show)
            {
                //ユーザー認証時はパスワードが見えないように
                if (newCommand.StartsWith("PASS"))
                {
                    // Matches on the prefix only, so any command text beginning with PASS is
                    // masked in the log.
                    Form1.form1.Append_tbox_Show("-->>> PASS ********\r\n");
                }
                else
                {
                    Form1.form1.Append_tbox_Show("-->>> " + newCommand);
                }
            }
            // Encoded with the same ServerEnc the reader decodes with, so non-ASCII names in
            // commands use the server's configured character set.
            byte[] sendBytes = data.ServerEnc.GetBytes(newCommand);
            try
            {
                data.NetStream_Ctrl.Write(sendBytes, 0, sendBytes.Length);
                data.NetStream_Ctrl.Flush();
                // true only means the bytes were written. The server's reply still has to be read
                // with GetMessage.
                return true;
            }
            catch
            {
                Form1.form1.Append_tbox_Show("コマンド[" + newCommand + "]のバッファ送信処理中にエラーが発生しました\r\n");
                // Several callers ignore this result and read a reply anyway. In that case
                // GetMessage reports its own timeout or error.
                return false;

            }

        }

        /// <summary>
        /// With show true, this first loads the connection set selected in the form's combo box.
        /// With show false, as on the reconnect from SendToServer, it reuses the host, user,
        /// password, path, encoding and port already in data and logs nothing. Returns true once
        /// authenticated and in a working directory.
        /// </summary>
        protected bool login(bool show)
        {
            //サーバーに接続して、ログインする

            if (show)
            {
                //--設定ファイルから接続先設定と、指定ディレクトリを読み込む--

                data.DataTable = data.DataSet.Tables[Form1.form1.cBox_SetName.SelectedItem.ToString()];

                // Settings are read by row position: 0 host, 1 user, 2 password, 3 SavePath flag,
                // 4 local path, 5 remote path, 6 encoding, 7 port. Rows 0 to 2 have no fallback.
                data.Host = data.DataTable.Rows[0]["Value"].ToString();

                data.User = data.DataTable.Rows[1]["Value"].ToString();
                data.Pass = data.DataTable.Rows[2]["Value"].ToString();

                try
                {
                    // Only the exact text "1" turns SavePath on. Any other value, or a missing
                    // row, leaves it false.
                    if (data.DataTable.Rows[3]["Value"].ToString().Equals("1"))
                    {
                        data.SavePath = true;
                    }
                    else
                    {
                        data.SavePath = false;
                    }
                }
                catch
                {
                    data.SavePath = false;
                }

                //ローカル側のフォルダが設定されていない時はレジストリから取得を実行
                //--レジストリからローカル側ディレクトリパスを読み込む--
                //レジストリキー[HKEY_USERS\SyncFtp\]
                //VALUE名:"LocalPath / STRING値:(ex."c:\temp")
                try
                {
                    // An empty local path is not an existing directory, so it falls through to the
                    // registry lookup without a message. A non-empty missing path is reported
                    // first.
                    if (!Directory.Exists(data.DataTable.Rows[4]["Value"].ToString()))
                    {//パスが存在しない
                        if (data.DataTable.Rows[4]["Value"].ToString() != "")
                        {//空欄(未指定)以外の場合
                            Form1.form1.Append_tbox_Show("指定されたローカル側のパスは存在しません\r\n" +
                                     "接続設定を確認してください\r\n");
                        }
                        try
                        {
                            // Registry.Users.Name is "HKEY_USERS", so this reads the LocalPath
                            // value under HKEY_USERS\SyncFtp. If the key is absent, GetValue
                            // yields null, and ToString on it throws into the catch below.
                            string Uskey = Registry.Users.Name.ToString();

                            data.LocalPath = Registry.GetValue(Uskey +
                             "\\SyncFtp", "LocalPath", null).ToString();
                        }
                        catch
                        {
                            Form1.form1.Append_tbox_Show("レジストリデータ読み込み処理でエラーが発生しました\r\n");
                        }
                        // If the registry read fails, data.LocalPath keeps any value from an
                        // earlier login, and that value survives if the directory still exists.
                        // Otherwise "\\", the root of the current drive, is used.
                        if (data.LocalPath == null || !Directory.Exists(data.LocalPath))
                        {
                            //レジストリに指定がない場合や誤りがあった場合
                            data.LocalPath = "\\";
                        }
                    }
                    else
                    {
                        //パスが存在している場合
                        data.LocalPath = data.DataTable.Rows[4]["Value"].ToString();
                    }
                }
                catch
                {
                    //<<<"Value"のColumnが存在しない場合。通常は無いはず>>>

                    try
                    {
                        // The same registry fallback as above, reached when reading row 4 itself
                        // throws.
                        string Uskey = Registry.Users.Name.ToString();

                        data.LocalPath = Registry.GetValue(Uskey + 
                         "\\SyncFtp", "LocalPath", null).ToString();
                    }
                    catch
                    {
                        Form1.form1.Append_tbox_Show("レジストリデータ読み込み処理でエラーが発生しました\r\n");
                    }
                    if (data.LocalPath == null || !Directory.Exists(data.LocalPath))
                    {
                        //レジストリに指定がない場合や誤りがあった場合
                        data.LocalPath = "\\";
                    }
                }

                //保存ディレクトリ指定が無い場合や指定が無効な場合の初期値を設定
                try
                {
                    // Only a missing row falls back to "/". A present but wrong path is caught
                    // later by the 550 check after CWD.
                    data.RemotePath = data.DataTable.Rows[5]["Value"].ToString();
                }
                catch
                {
                    data.RemotePath = "/";
                }

                //レスポンスの文字コードを指定
                try
                {
                    // Any value other than "EUC" or "UTF8", including a missing row, uses
                    // Shift_JIS.
                    if (data.DataTable.Rows[6]["Value"].ToString().Equals("EUC"))
                    {
                        data.ServerEnc = Encoding.GetEncoding("EUC-JP");
                    }
                    else if (data.DataTable.Rows[6]["Value"].ToString().Equals("UTF8"))
                    {
                        data.ServerEnc = Encoding.UTF8;
                    }
                    else
                    {
                        data.ServerEnc = Encoding.GetEncoding("shift_jis");
                    }
                }
                catch
                {
                    // Reached when row 6 is missing or the named encoding cannot be loaded. Both
                    // cases fall back to Encoding.Default.
                    data.ServerEnc = Encoding.Default;
                }

                //ポート番号を取得する
                try
                {
                    // A missing or non-numeric row 7 gives the standard FTP port 21.
                    data.PortNum = int.Parse(data.DataTable.Rows[7]["Value"].ToString());
                }
                catch
                {
                    data.PortNum = 21;
                }

            }
            //リンクをつくる
            try
            {
                if (show)
                {
                    Form1.form1.Append_tbox_Show("Connected to  " + data.Host + "\r\n");
                }
                // The TcpClient constructor resolves and connects at once and throws on failure,
                // so reaching the next step means the control connection is up. A previous
                // control connection (as on reconnect after 421) is closed first.
                if (data.TcpClient_Ctrl != null) data.TcpClient_Ctrl.Close();
                data.TcpClient_Ctrl = new TcpClient(data.Host, data.PortNum);
            }
            catch
            {
                //ホストへの接続ができない場合

                try
                {
                    using (MainMachineConnect ip = new MainMachineConnect())
                    {
                        if (ip.TryConnect())
                        {
                            // The retry uses the same host and port, and only runs when
                            // MainMachineConnect.TryConnect returns true. A failure here ends in
                            // the outer catch with the host-or-port message.
                            data.TcpClient_Ctrl = new TcpClient(data.Host, data.PortNum);
                        }
                        else
                        {
                            Form1.form1.Append_tbox_Show("インターネットに接続できませんでした\r\n");
                            return false;
                        }
                    }

                }
                catch
                {

                    Form1.form1.Append_tbox_Show("接続できませんでした\r\n" +
                                          "インターネットに接続できない、又は、ホスト名・ポート番号設定に問題があります\r\n");
                    return false;
                }
            }

            // These two settings are applied as soon as TCP is up, before the greeting is checked.
            // Disconnect reverses both on the failure paths below.
            data.IsConnect = true;
            Form1.form1.btn_Connect.Enabled = false;

            //ネットワークを入手
            try
            {
                // All commands and replies share this stream. GetMessage builds a new reader when
                // it sees a different stream, so a reconnect never reads through the old
                // connection's buffer.
                data.NetStream_Ctrl = data.TcpClient_Ctrl.GetStream();
            }
            catch
            {
                Form1.form1.Append_tbox_Show("受信ストリームを取得できませんでした\r\n");
                return false;
            }

            //ネットワークストリームで受信処理を行う
            //220の応答であればログイン開始
            if (GetMessage(show) != 220)
            {
                //応答エラー
                Form1.form1.Append_tbox_Show("ログインに失敗しました\r\n");
                Disconnect();
                return false;
            }

            //USERコマンドをサーバーに送る
            //サーバーからの確認
            SendToServer("USER " + data.User, show);
            // The USER reply is read before deciding anything. 230 means the server needs no
            // password, so PASS is skipped entirely.
            int num = GetMessage(show);

            if (num != 331 && num != 230)
            {
                //ユーザー認証が通れば、331が、ユーザー認証のみでいいサーバーの場合、
                //ユーザー認証が通れば、230が返ってくる。
                //それ以外の場合は、設定をチェックしてくださいという事になる
                Form1.form1.Append_tbox_Show("USER認証に失敗しました\r\n");
                Disconnect();
                return false;
            }
            if (num == 331)
            {
                //数が331の場合、PASSワードを送信する
                SendToServer("PASS " + data.Pass, show);
                num = GetMessage(show);

                // Only 230 counts as success after PASS. Any other code, such as 530, disconnects
                // and returns false.
                switch (num)
                {
                    case 230:
                        //プロンプトが230であればすんなり認証OK
                        break;
                    default:
                        Form1.form1.Append_tbox_Show("パスワード認証に失敗しました\r\n");
                        Disconnect();
                        return false;
                }
            }

            //サーバー上の指定ディレクトリへ移動
            SendToServer("CWD " + data.RemotePath, show);
            // Only 550 triggers the fallback to "/". Other CWD replies leave RemotePath as
            // configured, and login still returns true.
            if (GetMessage(show) == 550)
            {
                //指定ファイルがない場合
                Form1.form1.Append_tbox_Show("指定されたサーバー側のパスは存在しません\r\n" +
                                              "接続設定を確認してください\r\n");
                data.RemotePath = "/";
                SendToServer("CWD " + data.RemotePath, show);
                // The reply to the fallback CWD is read to keep commands and replies in step, but
                // its code is not checked.
                GetMessage(show);
            }
            return true;
        }

        /// <summary>
        /// Closes the TCP client without sending QUIT. Any exception ends the method silently. With
        /// no client, for example, the Connect button is already re-enabled but IsConnect keeps its
        /// old value.
        /// </summary>
        protected void Disconnect()
        {
            try
            {
                Form1.form1.btn_Connect.Enabled = true;
                data.TcpClient_Ctrl.Close();
                data.IsConnect = false;
                Form1.form1.Append_tbox_Show("Connection closed\r\n");
            }
            catch
            {

            }
        }
        /*------------FTP接続設定用------------*/

        /// <summary>
        /// データセットをXMLファイルで保存
        /// </summary>
        protected void SaveXmlFile()
        {
            // FileMode.Create replaces any existing file with the whole DataSet. The finally block
            // closes the stream whether or not WriteXml succeeded.
            FileStream file = null;
            try
            {
                file = new FileStream(data.ConnectSetFilePath, FileMode.Create,
                    FileAccess.Write);
                data.DataSet.WriteXml(file);
            }
            catch
            {
                Form1.form1.Append_tbox_Show("設定保存処理でエラーが発生しました(" + data.ConnectSetFilePath + ")\r\n");
            }
            finally
            {
                if (file != null){ file.Close(); }
            }
        }

        /// <summary>
        /// XMLファイル読み込み
        /// </summary>
        protected void ReadXmlFile()
        {
            //設定ファイルを読み込む
            FileStream file = null;
            try
            {
                // OpenOrCreate creates an empty file when none exists. On a first run ReadXml then
                // throws and the error is reported, but data.DataSet has already been replaced by
                // an empty set named HostSet.
                file = new FileStream(data.ConnectSetFilePath, FileMode.OpenOrCreate,
                    FileAccess.Read);
                data.DataSet = new DataSet("HostSet");
                data.DataSet.ReadXml(file);
            }
            catch
            {
                Form1.form1.Append_tbox_Show("設定読込み処理でエラーが発生しました(" + data.ConnectSetFilePath + ")\r\n");
            }
            finally
            {
                if (file != null) { file.Close(); }
            }
        }
        /// <summary>
        /// 指定されたローカルパスとリモートパスを保存
        /// </summary>
        protected void SavePath()
        {
            try
            {
                // Writes back into the same rows 4 and 5 that login reads, in the table named
                // after the current connection set. Any error, such as no table being loaded yet,
                // is ignored and nothing is saved.
                data.DataSet.Tables[data.DataTable.TableName].Rows[4]["Value"] = data.LocalPath;
                data.DataSet.Tables[data.DataTable.TableName].Rows[5]["Value"] = data.RemotePath;
                SaveXmlFile();
            }
            catch
            {

            }
        }


        /*------------FTP共通------------*/


        /*----------ローカル側----------*/

        /// <summary>
        /// ローカルのファイルリストを表示させる
        /// </summary>
        /// <param name="path"></param>
        protected void LocalFileList(string path)
        {
            // Rebuilds the local view from scratch in this order: a ".." entry, then
            // subdirectories, then files. The last subitem is "1" for a directory and "2" for a
            // file, matching the image index and the kind values MakeNewItem uses for remote
            // entries.
            Form1.form1.listView_Local.Items.Clear();
            Form1.form1.T_box_LocalPathChange(path);
            try
            {
                ListViewItem lvi;
                lvi = new ListViewItem("..");
                lvi.ImageIndex = 1;
                //アイテムを追加
                Form1.form1.listView_Local.Items.Add(lvi);

                //指定したパス情報を取得し表示
                DirectoryInfo dir = new DirectoryInfo(path);
                // Directories show "[DIR]" in the size column and a blank date. Files show their
                // byte length and last write time.
                foreach (DirectoryInfo d in dir.GetDirectories())
                {
                    lvi = new ListViewItem(d.Name);
                    lvi.SubItems.Add("[DIR]");
                    lvi.SubItems.Add(" ");
                    lvi.SubItems.Add("1");
                    lvi.ImageIndex = 1;
                    Form1.form1.listView_Local.Items.Add(lvi);
                }
                foreach (FileInfo f in dir.GetFiles())
                {
                    lvi = new ListViewItem(f.Name);
                    lvi.SubItems.Add(f.Length.ToString());
                    lvi.SubItems.Add(f.LastWriteTime.ToString());
                    lvi.SubItems.Add("2");
                    lvi.ImageIndex = 2;
                    Form1.form1.listView_Local.Items.Add(lvi);
                }
            }
            catch
            {
                // If the path cannot be read, the view keeps whatever was added before the error,
                // which is at least the ".." entry.
                Form1.form1.Append_tbox_Show("ローカル側ファイルリスト作成中にエラーが発生しました\r\n");

            }
        }

        /*----------リモート側(Pasv)--------*/


        /// <summary>
        /// サーバー側での受信ソケットのIPアドレス情報
        /// </summary>
        /// <returns></returns>
        protected IPEndPoint PasvServerInfo(bool show)
        {
            // Sends PASV and turns a 227 reply into the endpoint of the server's data port.
            // Returns null if the send fails, the code is not 227, or the reply cannot be parsed,
            // so callers only need the null check.
            if (!SendToServer("PASV", show))
            {
                return null;
            }
            //Pasvモードでサーバー側の待ち受けポートを開く
            if (GetMessage(show) != 227)
            {
                Form1.form1.Append_tbox_Show("PASVモードで接続できません\r\n");
                return null;
            }
            //応答メッセージから括弧()内の文字列を抽出する
            //括弧自体は除く
            int sIndex = data.MsgFormServer.IndexOf('(');
            // The search for ')' starts after '(' so the pair is in order. When there is no '(',
            // the search is skipped.
            int eIndex = sIndex < 0 ? -1 : data.MsgFormServer.IndexOf(')', sIndex + 1);
            if (sIndex < 0 || eIndex < 0)
            {
                Form1.form1.Append_tbox_Show("PASVモードで接続できません\r\n");
                return null;
            }
            string results = data.MsgFormServer.Substring(sIndex + 1, eIndex - sIndex - 1);
            String[] msgs = results.Split(',');
            int[] nums = new int[6];
            if (msgs.Length != 6)
            {
                Form1.form1.Append_tbox_Show("PASVモードで接続できません\r\n");
                return null;
            }
            for (int i = 0; i < 6; i++)
            {
                // Each of the six fields must be a whole number from 0 to 255, because each one is
                // a single byte of the address or the port.
                if (!int.TryParse(msgs[i].Trim(), out nums[i]) || nums[i] < 0 || nums[i] > 255)
                {
                    Form1.form1.Append_tbox_Show("PASVモードで接続できません\r\n");
                    return null;
                }
            }

            //(203,0,113,2,24,100)のように返ってくる為、
            //0,1,2,3を「.」でつなげて、4,5で算出したポートナンバーを使返す
            //203.0.113.2:6244
            //接続先アドレスは制御コネクションの接続先アドレスを使用する
            string partnerIp = nums[0] + "." + nums[1] + "." + nums[2] + "." + nums[3];
            int portNum;
            // High byte times 256 plus low byte. For example, fields 4 and 1 give 4*256+1 = 1025.
            portNum = nums[4] * 256 + nums[5];
            IPAddress partnerAddress = IPAddress.Parse(partnerIp);
            IPEndPoint ctrlEp = data.TcpClient_Ctrl.Client.RemoteEndPoint as IPEndPoint;
            if (ctrlEp != null)
            {
                IPAddress ctrlAddress = ctrlEp.Address;
                if (ctrlAddress.IsIPv4MappedToIPv6)
                {
                    ctrlAddress = ctrlAddress.MapToIPv4();
                }
                if (ctrlAddress.AddressFamily == AddressFamily.InterNetwork)
                {
                    partnerAddress = ctrlAddress;
                }
            }
            IPEndPoint ep = new IPEndPoint(partnerAddress, portNum);
            return ep;
        }

        //正規表現を使用した受信データの解析
        /// <summary>
        /// ファイル情報の分解
        /// </summary>
        /// <param name="inputline"></param>
        /// <param name="kind"></param>
        /// <returns></returns>
        protected string InputLineExtraction(string inputline, string kind)
        {
            // Returns the text of the one named group selected by kind. If matching or expansion
            // throws, the error is logged and "" is returned.
            string extinput = "";
            // For example, "-rw-r--r--   1 owner group  1234 Jan  5 12:34 a b.txt" gives
            // permission rw-r--r--, size 1234, month Jan, day 5, yeartime 12:34 and filename "a
            // b.txt". The last group takes the rest of the line, spaces included.
            Regex r = new Regex(
            "(?<file_or_dir>^\\S{1})+" +         //ファイル:[-] ディレクトリ:[d] シンボリックリンク:[l]
            "(?<permission>\\S{9})\\s+" +        //パーミッション 
            "(?<number>[0-9]*)\\s+" +            //ハードリンクの数
            "(?<owner>\\S*)\\s+" +               //ファイルオーナー
            "(?<group>\\S*)\\s+" +               //グループユーザー
            "(?<size>[0-9]{1,20})\\s+" +         //ファイルサイズ
            "(?<month>[A-Z][a-z]{2})\\s+" +      //月
            "(?<day>[0-9]{1,2})\\s+" +           //日
            "(?<yeartime>\\S+)\\s+" +            //時間or年
            "(?<filename>.+)");                  //ファイル名
            try
            {
                Match m = r.Match(inputline);
                extinput = m.Result("${" + kind + "}");
            }
            catch
            {
                //<<<通常はエラー出ないはず>>>
                Form1.form1.Append_tbox_Show(
                   "\r\n正規表現変換でエラーが発生しました\r\n");

            }
            return extinput;
        }


        /// <summary>
        /// リストをサーバーから取り寄せる
        /// Pasvモード
        /// </summary>
        protected void RemoteFileList()
        {
            // Sets the wait cursor and lists the current remote directory. Only the passive-mode
            // path is used here.
            Cursor.Current = Cursors.WaitCursor;
            PasvFileList();

        }
        /// <summary>
        /// リストをサーバーから取り寄せる
        /// Pasvモード
        /// </summary>
        protected void PasvFileList()
        {

            //リストを表示
            //----------現在のリモートパスを取得する----------
            GetRemotePath();

            //PASV接続
            IPEndPoint partnerEp = PasvServerInfo(true);
            // A null endpoint means PASV already failed and was reported. No data socket is
            // created.
            if (partnerEp == null)
            {
                return;
            }
            // The data connection is opened before LIST is sent, because in passive mode the
            // client connects to the port named in the 227 reply.
            Socket socket = new Socket(AddressFamily.InterNetwork,
                                       SocketType.Stream,
                                       ProtocolType.Tcp);
            try
            {
                socket.Connect(partnerEp);
            }
            catch
            {
                Form1.form1.Append_tbox_Show("データコネクションを確立できません\r\n");
                socket.Close();
                return;
            }

            //LISTの送信
            SendToServer("LIST", true);
            // Reads the 150/125 opening reply. The 226 completion may arrive in the same read,
            // which the check below relies on. Any other reply refuses the listing, so no data
            // will come.
            int num = GetMessage(true);
            if (num != 125 && num != 150)
            {
                socket.Close();
                return;
            }

            //ファイルリスト作成
            MakeViewIcon(ReadListFromServer(ref socket));


            //応答メッセージが同一パケットに入っている場合GeteMessageを実行する必要がない
            if (data.MsgFormServer.IndexOf("226") == -1
                && GetMessage(true) != 226)
            {
                // Reached only when the text already read holds no "226" and the next reply is
                // some other code. The listing already drawn stays in the view.
                Form1.form1.Append_tbox_Show("応答メッセージの受信エラーが発生しました");
            }
        }

        /// <summary>
        /// リストをサーバーから取り寄せる
        /// Portモード
        /// </summary>
        private void PortFileList()
        {
            //----------現在のリモートパスを取得する----------
            GetRemotePath();

            //待ち受けポートを開く
            IPAddress localAddress = LocalIP();
            // Port 0 lets the system pick a free port. LocalInfo reads the chosen port back from
            // LocalEndpoint.
            TcpListener tcpListener = new TcpListener(localAddress, 0);
            tcpListener.Start();
            string localInfo = LocalInfo(localAddress, ref tcpListener);

            //PORTの送信
            if (!SendToServer("PORT " + localInfo, true))
            {
                tcpListener.Stop();
                return;
            }
            // A refused PORT command stops here, with the listener closed, before LIST is sent.
            if (GetMessage(true) != 200)
            {
                tcpListener.Stop();
                return;
            }

            //LISTの送信
            if (!SendToServer("LIST", true))
            {
                tcpListener.Stop();
                return;
            }
            // The reply to LIST is read but not checked. The server is then expected to connect to
            // the listener.
            GetMessage(true);

            //サーバーからの接続を待つ
            int wait = 1;
            // Polls with sleeps of 1, 2, 4 … ms that double each time. It gives up after the sleep
            // of 8192 ms, about 16.4 seconds in all (1+2+…+8192 = 16383 ms).
            while (!tcpListener.Pending())
            {
                Thread.Sleep(wait);
                if (wait >= 5000)
                {
                    Form1.form1.Append_tbox_Show("アクティブモードで接続できません\r\n");
                    tcpListener.Stop();
                    return;
                }
                wait *= 2;
            }

            Socket socket;
            try
            {
                socket = tcpListener.AcceptSocket();
            }
            catch
            {
                tcpListener.Stop();
                return;
            }

            //ファイルリスト作成
            MakeViewIcon(ReadListFromServer(ref socket));
            // The listener is stopped only after the listing has been read. ReadListFromServer
            // closes the accepted socket itself.
            tcpListener.Stop();

            //応答メッセージが同一パケットに入っている場合GeteMessageを実行する必要がない
            if (data.MsgFormServer.IndexOf("226") == -1
                && GetMessage(true) != 226)
            {
                Form1.form1.Append_tbox_Show("応答メッセージの受信エラーが発生しました");
            }
        }

        /// <summary>
        /// テキストとして転送する拡張子か判定
        /// </summary>
        /// <param name="filename"></param>
        /// <returns></returns>
        protected bool ExtensionJudgment(string filename)
        {
            // Tests the bare suffix, case-sensitive and without a dot. For example, "index.shtml"
            // counts as text because it ends in "html", while "README.TXT" does not.
            if (filename.EndsWith("txt") ||
                filename.EndsWith("ini") ||
                filename.EndsWith("bat") ||
                filename.EndsWith("html") ||
                filename.EndsWith("htm") ||
                filename.EndsWith("cgi") ||
                filename.EndsWith("pl"))
            {
                return true;
            }
            return false;
        }

        /// <summary>
        /// ファイルに合わせて転送モード(アスキー/バイナリ)を切り替える
        /// </summary>
        /// <param name="filename"></param>
        protected void SetFileTransMode(string filename)
        {
            // data.IsTypeA tracks the type last sent, so TYPE goes out only when the wanted mode
            // differs. The reply is read but not checked, and the flag changes regardless.
            if (ExtensionJudgment(filename))
            {
                if (!data.IsTypeA)
                {
                    SendToServer("TYPE A", true);
                    GetMessage(true);
                    data.IsTypeA = true;
                    return;
                }
            }
            else if (data.IsTypeA)
            {
                SendToServer("TYPE I", true);
                GetMessage(true);
                data.IsTypeA = false;
            }
        }

        /// <summary>
        /// 指定したリモートディレクトリのリスト文字列を取得
        /// </summary>
        /// <param name="ReDirPath"></param>
        /// <returns></returns>
        protected string GetList(string ReDirPath)
        {
            // Works like PasvFileList but without display and for a given directory. Returns the
            // raw LIST text, or "" if PASV, the data connection, the send or the 125/150 check
            // fails.
            string list = "";
            IPEndPoint partnerEp = null;
            partnerEp = PasvServerInfo(false);
            if (partnerEp == null)
            {
                return list;
            }
            Socket socket = new Socket(AddressFamily.InterNetwork,
                                       SocketType.Stream,
                                       ProtocolType.Tcp);
            try
            {
                socket.Connect(partnerEp);
            }
            catch
            {
                Form1.form1.Append_tbox_Show("データコネクションを確立できません\r\n");
                socket.Close();
                return list;
            }

            if (!SendToServer("LIST " + ReDirPath, false))
            {
                socket.Close();
                return list;
            }
            // 125/150 以外の応答ではリストは送られてこない
            int num = GetMessage(false);
            if (num != 125 && num != 150)
            {
                Form1.form1.Append_tbox_Show("ファイルリストを取得できません(" + ReDirPath + ")\r\n");
                socket.Close();
                return list;
            }
            list = ReadListFromServer(ref socket);

            // Here the completion test looks for "226 " with a space, the final-line form, while
            // both listing methods search for "226" alone. A missing 226 is only logged, and the
            // text already read is still returned.
            if (data.MsgFormServer.IndexOf("226 ") == -1
                && GetMessage(false) != 226)
            {
                Form1.form1.Append_tbox_Show("応答メッセージの受信エラーが発生しました");
                return list;
            }
            return list;
        }

        /// <summary>
        /// バイト配列から文字コードを判定
        /// </summary>
        /// <param name="byts"></param>
        /// <returns></returns>
        protected Encoding GetCode(byte[] byts)
        {
            TxtEnc txtEnc = new TxtEnc();
            return txtEnc.SetFromByteArray(byts);
        }

        /// <summary>
        /// 現在のリモートパスを取得し表示
        /// </summary>
        private void GetRemotePath()
        {
            if (!SendToServer("PWD", true))
            {
                return;
            }
            GetMessage(true);
            try
            {
                //応答メッセージの""内がパス
                int sIndex = data.MsgFormServer.IndexOf('"');
                int eIndex = data.MsgFormServer.IndexOf('"', sIndex + 1);
                data.RemotePath = data.MsgFormServer.Substring(sIndex + 1, eIndex - sIndex - 1);
                Form1.form1.T_box_RemotePathChange(data.RemotePath);
            }
            catch
            {

            }
        }

        /// <summary>
        /// データコネクションからリスト文字列を受信
        /// </summary>
        /// <param name="socket"></param>
        /// <returns></returns>
        private string ReadListFromServer(ref Socket socket)
        {
            int readSize = 0;
            string list = "";
            byte[] buffer = new byte[1024];
            // The NetworkStream is built over the socket without owning it, which is why the
            // socket is shut down and closed explicitly below.
            NetworkStream ns = new NetworkStream(socket);
            BinaryReader br = new BinaryReader(ns);
            // The decoder is created once, before the loop, because it carries unfinished byte
            // sequences from one read into the next.
            Decoder decoder = data.ServerEnc.GetDecoder();

            //受信が返ってこない場合にソケットを閉じる
            Timer timer = new Timer();
            // The Timer object receives the socket and a 5-second setting, and runs
            // SocketReceiveTimeOut on its own thread. It shares ReceiveCount and SocketFin with
            // this loop.
            timer.socket = socket;
            timer.SocketTimeOutSec = 5;
            Thread timerThread = new Thread(new ThreadStart(timer.SocketReceiveTimeOut));
            timerThread.Start();

            while (true)
            {
                // Incremented before every read, so the other thread can see that a new read has
                // started.
                timer.ReceiveCount++;
                try
                {
                    // BinaryReader.ReadBytes returns fewer than 1024 bytes only at end of stream.
                    // An empty array therefore means the server closed the data connection, which
                    // ends the loop.
                    buffer = br.ReadBytes(1024);
                    readSize = buffer.Length;
                }
                catch
                {
                    Form1.form1.Append_tbox_Show("Socket.Receive中にエラーが発生しました\r\n");
                    readSize = 0;
                }
                // Set after every read, including reads that returned data, not only after the
                // last one.
                timer.SocketFin = true;
                if (readSize <= 0)
                {
                    break;
                }
                try
                {
                    //バッファの境目で分断された文字も正しく変換する
                    char[] chars = new char[decoder.GetCharCount(buffer, 0, readSize)];
                    decoder.GetChars(buffer, 0, readSize, chars, 0);
                    list += new string(chars);
                }
                catch
                {
                    Form1.form1.Append_tbox_Show("受信バッファの文字列変換エラーが発生しました\r\n");
                    break;
                }
            }

            try
            {
                // Shutdown can throw if the socket is already closed. The finally block closes it
                // in every case.
                socket.Shutdown(SocketShutdown.Both);
            }
            catch
            {

            }
            finally
            {
                if (socket != null) { socket.Close(); }
            }
            // On a decode or receive error this returns the text decoded before it, so a partial
            // listing is possible.
            return list;
        }


        /// <summary>
        /// ファイルリスト文字列1行を分割し、リスト形式でViewに表示
        /// </summary>
        /// <param name="inputLine"></param>
        /// <param name="DirOrFile"></param>
        private void MakeNewItem(string inputLine, int DirOrFile)
        {
            //ファイルリスト作成
            string lastWriteTime = InputLineExtraction(inputLine, "month") + "/" +
                                    InputLineExtraction(inputLine, "day") + "/ " +
                                    InputLineExtraction(inputLine, "yeartime");
            // Each field comes from running the regex again on the whole line. The date is
            // assembled as month/day/ yeartime, for example "Jan/5/ 12:34".
            string Permission = PermissionToNum(InputLineExtraction(inputLine, "permission"));
            ListViewItem lvi = new ListViewItem(InputLineExtraction(inputLine, "filename"));

            // DirOrFile serves as both the image index and the stored kind: 2 for files, 1 for
            // directories and links.
            lvi.ImageIndex = DirOrFile;
            if (DirOrFile == 2)
            {
                lvi.SubItems.Add(InputLineExtraction(inputLine, "size"));
            }
            else
            {
                lvi.SubItems.Add("[DIR]");
            }
            lvi.SubItems.Add(lastWriteTime);
            lvi.SubItems.Add(Permission);
            lvi.SubItems.Add(DirOrFile.ToString());
            Form1.form1.listView_Remote.Items.Add(lvi);
        }
        /// <summary>
        /// ファイルリスト文字列をListした文字列を作成し、Viewにアイコン形式で表示
        /// </summary>
        /// <param name="msg"></param>
        private void MakeViewIcon(string msg)
        {
            // The ".." row has blank size, date and permission columns, so its kind "1" lands in
            // the same fifth column that MakeNewItem fills for real entries.
            Form1.form1.listView_Remote.Items.Clear();
            //上の階層のファイルを開くアイコンを作成
            ListViewItem lvi;
            lvi = new ListViewItem("..");
            lvi.ImageIndex = 1;
            lvi.SubItems.Add(" ");
            lvi.SubItems.Add(" ");
            lvi.SubItems.Add(" ");
            lvi.SubItems.Add("1");
            Form1.form1.listView_Remote.Items.Add(lvi);

            //Listしたファイルを整理し、表示
            StringReader sr = new StringReader(msg);
            string inputLine = "";
            string[] splitLine = null;
            while ((inputLine = sr.ReadLine()) != null)
            {
                // Splitting on single spaces also counts the empty strings between repeated
                // spaces, so the six-part test mainly drops short lines such as "total 12". Lines
                // starting with anything other than '-' or 'l' become directories, not only those
                // starting with 'd'.
                splitLine = inputLine.Split(' ');
                if (splitLine.Length >= 6)
                {
                    //文字列分割6未満のLineを除外
                    if (inputLine.Substring(0, 1).Equals("-"))
                    {
                        //ファイルの場合
                        MakeNewItem(inputLine, 2);
                    }
                    else if (inputLine.Substring(0, 1).Equals("l"))
                    {
                        //シンボリックリンクの場合
                        int strI = inputLine.IndexOf("->");
                        // Cuts the line one character before "->", dropping the space and the link
                        // target. For example, "lrwxrwxrwx 1 u g 7 Jan 5 12:34 link -> target"
                        // yields an entry named "link".
                        inputLine = inputLine.Substring(0, strI - 1);
                        MakeNewItem(inputLine, 1);
                    }
                    else
                    {
                        //ディレクトリの場合
                        MakeNewItem(inputLine, 1);
                    }
                }
                
            }
        }

        /// <summary>
        /// パーミッション(r,w,x)を同サブセットで数値変換
        /// </summary>
        /// <param name="strPermmission"></param>
        /// <returns></returns>
        private string PermissionToNum(string strPermmission)
        {
            // Sums r=4, w=2 and x=1, and emits a digit after every third character (indexes 2, 5
            // and 8). For example, "rwxr-xr--" becomes "754". Other letters such as s or t add
            // nothing, and a shorter string gives fewer digits.
            string retprm = "";
            int i, getnum = 0;
            int j = 2;
            for (i = 0; i < strPermmission.Length; i++)
            {
                switch (strPermmission[i])
                {
                    case 'r':
                        getnum += 4;
                        break;
                    case 'w':
                        getnum += 2;
                        break;
                    case 'x':
                        getnum += 1;
                        break;
                }
                if (i == j)
                {
                    retprm += getnum.ToString();
                    j += 3;
                    getnum = 0;
                }
            }

            return retprm;
        }



        /*----------リモート側(Port)----------*/

        /// <summary>
        /// 待ち受けポートのIPアドレス情報
        /// </summary>
        /// <returns></returns>
        private IPAddress LocalIP()
        {
            //アクセスしている、インターフェイスのIPアドレスを取得
            //Win7では、リストの順が違う為、例外処理が必要
            IPAddress localAddress;
            try
            {
                // Prefers the second address in the host's DNS entry and falls back to the first
                // when there is only one. The order of that list depends on the system.
                localAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList[1];
            }
            catch
            {
                localAddress = Dns.GetHostEntry(Dns.GetHostName()).AddressList[0];
            }
            // Logs every address of the host and sleeps two seconds after each one, so the call
            // takes at least two seconds per address.
            IPHostEntry hostInfo = Dns.GetHostEntry(Dns.GetHostName());
            foreach (IPAddress address in hostInfo.AddressList)
            {
                Form1.form1.Append_tbox_Show("IPAddress = " + address.ToString() + "\r\n");
                System.Threading.Thread.Sleep(2000);
            }
            return localAddress;
        }

        /// <summary>
        /// 待ち受けポートのIPアドレスからポート番号までの文字列情報
        /// </summary>
        /// <param name="IpAdd"></param>
        /// <param name="tcpListener"></param>
        /// <returns></returns>
        private string LocalInfo(IPAddress IpAdd, ref TcpListener tcpListener)
        {
            string connectStr = IpAdd.ToString();
            connectStr = connectStr.Replace(".", ",");

            //動的に生成されるポート番号の取得
            IPEndPoint localEndPoint = (IPEndPoint)tcpListener.LocalEndpoint;
            Form1.form1.Append_tbox_Show(localEndPoint.ToString() + "\r\n");

            // The high byte comes first, as PORT needs: port 6244 gives 24,100.
            int highByte = localEndPoint.Port / 256;
            int lowByte = localEndPoint.Port % 256;
            return connectStr + "," + highByte + "," + lowByte;

        }

        /// <summary>
        /// Returns true with the first line ReadLine yields. The caller passes the shared reader so
        /// buffered data carries over between calls.
        /// </summary>
        private bool WaitMsg(ref StreamReader sr, out string tempMsg)
        {
            //応答メッセージを返可能になるまで待つ
            int wait = 1;
            int j = 0;
            while (true){
                // j adds each wait before the sleep, so at the limit check it equals the total
                // time slept. The waits run 1, 2, 4 … 2048, then stay at 2000. The limit trips
                // after 4095 ms plus eight 2000 ms waits, 20095 ms in all.
                j += wait;                            //待ち時間を累積
                tempMsg = sr.ReadLine(); 
                if (tempMsg != null)
                {
                    //応答が帰ったのを確認した場合にのみループを抜ける。
                    return true;
                }
                Thread.Sleep(wait);



                //20秒待っても返事がない場合処理終了
                if (j > 20000)
                {
                    Form1.form1.Append_tbox_Show("レスポンスコード読み取り処理がタイムアウトしました\r\n");
                    return false;
                }
                //待ち時間調整 上限は2秒
                if (wait > 2000)
                {
                    wait = 2000;
                }
                else if (wait < 2000)
                {
                    wait *= 2;
                }

            }
        }
        #endregion
    }
}
