using System.Data;
using System.Windows.Forms;

namespace SyncFTP
{
    /// <summary>
    /// Connection tab actions: the saved profiles in connectSetFile.xml, connecting, disconnecting
    /// and closing the program.
    /// </summary>
    class WorkConnect : Work
    {
        Data data = Data.Instance;

        public WorkConnect()
        {
        }

        /// <summary>
        /// 設定ファイルを読み込み、接続名をコンボボックスに表示する
        /// </summary>
        public void SetConnectComboBox()
        {
            ReadXmlFile();

            // Each table of the DataSet is one profile, named by its connection name.
            Form1.form1.cBox_SetName.Items.Clear();
            foreach (DataTable table in data.DataSet.Tables)
                Form1.form1.cBox_SetName.Items.Add(table.TableName);
        }

        /// <summary>
        /// 選択した接続設定でサーバーに接続する
        /// </summary>
        public void ConnectProces()
        {
            Form1.form1.Tbox_Show_TextClear();

            // A new login starts in type A, so the SetFileTransMode cache is set to match it.
            data.IsTypeA = true;

            if (!login(true))
                return;

            // ローカルとリモートのファイル一覧取得処理
            LocalFileList(data.LocalPath);
            RemoteFileList();
        }

        /// <summary>
        /// サーバーから切断する
        /// </summary>
        public void Disconnect_Click()
        {
            // Without a connection there is no stream to send QUIT on.
            if (!data.IsConnect)
                return;

            if (SendToServer("QUIT", true))
                GetMessage(true);
            Disconnect();
        }

        /// <summary>
        /// 接続中なら切断してから終了する
        /// </summary>
        public void Btn_ExitClick()
        {
            Disconnect_Click();
            Form1.form1.FormClose();
        }

        /// <summary>
        /// 上書き確認チェックボックスの状態を保存する
        /// </summary>
        public void C_Box_Overwrite_CheckStateChanged()
        {
            data.IsOverWtrite = Form1.form1.c_Box_Overwrite.Checked;
        }

        /// <summary>
        /// 新規接続先の設定
        /// </summary>
        public void NewConnectClick()
        {
            ShowHostSetDialog(new HostSetDialog());
        }

        /// <summary>
        /// 選択した接続先の設定変更
        /// </summary>
        public void ChangeSetClick()
        {
            ShowHostSetDialog(new HostSetDialog(Form1.form1.cBox_SetName.SelectedItem.ToString()));
        }

        /// <summary>
        /// 選択した接続先の設定削除
        /// </summary>
        public void DeleteSetClick()
        {
            string setName = Form1.form1.cBox_SetName.SelectedItem.ToString();

            if (MessageBox.Show(setName + "を削除してよろしいですか？", "削除確認", MessageBoxButtons.OKCancel, MessageBoxIcon.Warning, MessageBoxDefaultButton.Button1) == DialogResult.OK)
            {
                data.DataSet.Tables.Remove(setName);
                SaveXmlFile();
                SetConnectComboBox();
            }
        }

        /// <summary>
        /// Only the dialog's Cancel button answers DialogResult.No; any other close has changed
        /// the DataSet and is saved.
        /// </summary>
        private void ShowHostSetDialog(HostSetDialog hostSetDialog)
        {
            using (hostSetDialog)
            {
                if (hostSetDialog.ShowDialog() == DialogResult.No)
                    return;
            }

            SaveXmlFile();
            SetConnectComboBox();
        }
    }
}
