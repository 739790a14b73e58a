/*
 * Holds the application's shared state in one lazily created instance: FTP connection settings
 * (host, user, password, port, encodings, transfer type, passive mode), the control-connection
 * socket objects, the current remote and local directories, the selected list items and a host
 * DataSet. Callers reach it through Data.Instance, so every form sees the same values, and a value
 * one form writes, such as InputDialogRes from InputDialog, can be read by another. The
 * constructor only works out where the connection-settings XML lives; every other field keeps its
 * default until a setter runs.
 */
using System.Text;
using System.Data;
using System.Net.Sockets;
using System.Windows.Forms;

namespace SyncFTP
{   
    /// <summary>
    /// アプリ内の共有データ管理クラス
    /// </summary>
    public class Data
    {
        /// <summary>
        /// Created on the first read of Instance and never replaced afterward, since no setter
        /// exists.
        /// </summary>
        private static Data data;
        /// <summary>
        /// Created at once with the name HostSet, whereas dt stays null until the DataTable setter
        /// assigns one.
        /// </summary>
        private System.Data.DataSet ds = new DataSet("HostSet");
        private System.Data.DataTable dt;
        /// <summary>
        /// Control-connection objects are only stored here; this class never opens or closes them.
        /// </summary>
        private System.Net.Sockets.TcpClient tcpClient_Ctrl;
        private System.Net.Sockets.TcpListener tcpListener_Ctrl;
        private System.Net.Sockets.NetworkStream netStream_Ctrl;
        private ListViewItem remotoSelectListViewItem;
        private ListViewItem localSelectListViewItem;
        private string host = "";
        private string user = "";
        private string pass = "";
        /// <summary>
        /// Starts at 0 until a caller sets it.
        /// </summary>
        private int portNum;
        /// <summary>
        /// Null until the ServerEnc setter runs.
        /// </summary>
        private System.Text.Encoding serverEnc;
        private string msgFormServer = "";
        /// <summary>
        /// Remote paths use forward slashes and local paths backslashes; both start at the root of
        /// their side.
        /// </summary>
        private string remotePath = "/";
        private string localPath = "\\";
        private string inputDialogRes = "";
        private string connectSetFilePath = "";
        private int fileEnc;
        private long dlFileSize;
        private bool isConnect;
        /// <summary>
        /// Starts true, i.e. FTP TYPE A (ASCII) until changed.
        /// </summary>
        private bool isTypeA = true;
        private bool isOverWrite;
        private bool savePath;
        private bool isTimeOut = false;
        /// <summary>
        /// Passive mode is on by default.
        /// </summary>
        private bool isPasv = true;

        private Data()
        {
            // Looks up the folder of connectSetFile.xml in the value LocalPath under
            // HKEY_USERS\SyncFtp, since Registry.Users.Name is "HKEY_USERS", and appends a
            // backslash.
            try
            {
                //接続設定ファイルをレジストリキーのパスから取る
                string userLoc = Microsoft.Win32.Registry.Users.Name.ToString();
                // GetValue returns null when the key or value is absent; ToString on that null
                // throws, which sends control to the catch.
                connectSetFilePath = Microsoft.Win32.Registry.GetValue(userLoc + @"\SyncFtp", "LocalPath", null).ToString() + "\\";
            }
            catch
            {
                // Any failure puts the file at the root, giving \connectSetFile.xml.
                connectSetFilePath = "\\";
            }
            // Runs on both paths; for example a registry value of C:\SyncFtp yields
            // C:\SyncFtp\connectSetFile.xml.
            connectSetFilePath =  connectSetFilePath + "connectSetFile.xml";
        }
        /// <summary>
        /// シングルトン実装
        /// </summary>
        public static Data Instance
        {
            get
            {
                    // The first call creates the object; every later call returns that same one.
                    if (data == null)
                    {
                        data = new Data();
                    }
                return data;
            }
        }
        /// <summary>
        /// TCPコントロールコネクション
        /// </summary>
        public TcpClient TcpClient_Ctrl
        {
            get { return this.tcpClient_Ctrl; }
            set { this.tcpClient_Ctrl = value; }
        }
        /// <summary>
        /// TCPリスナー
        /// </summary>
        public System.Net.Sockets.TcpListener TcpListener_Ctrl
        {
            get { return this.tcpListener_Ctrl; }
            set { this.tcpListener_Ctrl = value; }
        }
        /// <summary>
        /// ネットワーク
        /// </summary>
        public NetworkStream NetStream_Ctrl
        {
            get { return this.netStream_Ctrl; }
            set { this.netStream_Ctrl = value; }
        }
         /// <summary>
        /// リモートListViewItem
        /// </summary>
        public ListViewItem RemotoSelectListViewItem
        {
            get { return this.remotoSelectListViewItem; }
            set { this.remotoSelectListViewItem = value; }
        }
        /// <summary>
        /// ローカルListViewItem
        /// </summary>
        public ListViewItem LocalSelectListViewItem
        {
            get { return this.localSelectListViewItem; }
            set { this.localSelectListViewItem = value; }
        }
        /// <summary>
        /// DBセット
        /// </summary>
        public DataSet DataSet
        {
            // Hands out the shared DataSet itself, so changes a caller makes to its tables are
            // seen by all other users of Instance.
            get { return ds; }
            set { this.ds = value; }
        }
        /// <summary>
        /// DBテーブル
        /// </summary>
        public DataTable DataTable
        {
            get { return this.dt; }
            set { this.dt = value; }
        }
        /// <summary>
        /// ホスト
        /// </summary>
        public string Host
        {
            get { return host; }
            set { host = value; }
        }
        /// <summary>
        /// ユーザー
        /// </summary>
        public string User
        {
            get { return user; }
            set { this.user = value; }
        }
        /// <summary>
        /// パスワード
        /// </summary>
        public string Pass
        {
            get { return this.pass; }
            set { this.pass = value; }
        }
        /// <summary>
        /// ポート番号
        /// </summary>
        public int PortNum
        {
            // No range check: any int, including 0 or negatives, is kept as given.
            get { return this.portNum; }
            set { this.portNum = value; }
        }
        /// <summary>
        /// ファイルのエンコード設定
        /// </summary>
        public int FileEnc
        {
            get{ return this.fileEnc; }
            set { this.fileEnc = value; }
        }
        /// <summary>
        /// 文字列をやり取りするエンコード設定
        /// </summary>
        public System.Text.Encoding ServerEnc
        {
            get { return this.serverEnc; }
            set { this.serverEnc = value; }
        }
        /// <summary>
        /// サーバから受け取ったメッセージ
        /// </summary>
        public string MsgFormServer
        {
            get { return this.msgFormServer; }
            set { this.msgFormServer = value; }
         }
        /// <summary>
        /// ファイルサイズ
        /// </summary>
        public long DlFileSize
        {
            // A long, so sizes above int.MaxValue bytes (about 2 GB) are held too.
            get { return this.dlFileSize; }
            set { this.dlFileSize = value; }
        }
        /// <summary>
        /// リモートディレクトリ
        /// </summary>
        public string RemotePath
        {
            get { return remotePath; }
            set { this.remotePath = value; }
        }
        /// <summary>
        /// ローカルディレクトリ
        /// </summary>
        public string LocalPath
        {
            get { return localPath; }
            set { this.localPath = value; }
        }
        /// <summary>
        /// InputDialogに入力された値。
        /// フォルダ名、ファイル名、パーミッションの値。
        /// </summary>
        public string InputDialogRes
        {
            // Written by InputDialog's OK handler only for non-empty text; a cancelled dialog
            // leaves the previous value in place.
            get { return inputDialogRes; }
            set { this.inputDialogRes = value; }
        }
        /// <summary>
        /// 接続設定XMLのパス
        /// </summary>
        public string ConnectSetFilePath
        {
            get { return connectSetFilePath; }
            // Replaces the path worked out in the constructor; nothing here re-adds the file name.
            set { this.connectSetFilePath = value; }
        }
        /// <summary>
        /// 通信できてるか
        /// </summary>
        public bool IsConnect
        {
            get { return this.isConnect; }
            set { this.isConnect = value; }
        }
        /// <summary>
        /// ファイル転送タイプ
        /// </summary>
        public bool IsTypeA
        {
            get { return this.isTypeA; }
            set { this.isTypeA = value; }
        }
        /// <summary>
        /// ローカルフォルダとリモートフォルダ同期フォルダ作成時の上書きするかのフラグ
        /// </summary>
        public bool IsOverWtrite
        {
            get { return this.isOverWrite; }
            set { this.isOverWrite = value; }
        }
        /// <summary>
        /// パス変更しているかどうか
        /// </summary>
        public bool SavePath
        {
            get { return this.savePath; }
            set { this.savePath = value; }
        }
        /// <summary>
        /// タイムアウトフラグ
        /// </summary>
        public bool IsTimeOut
        {
            get { return isTimeOut; }
            set { isTimeOut = value; }
        }
        /// <summary>
        /// パシブモード
        /// </summary>
        public bool IsPasv
        {
            get { return isPasv; }
            set { isPasv = value; }
        }
    }
}
