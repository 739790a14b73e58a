/*
 * Builds the single window of a file transfer client: a three-tab layout (connection settings,
 * local file list, server file list) plus handlers that pass each button, menu and list event on
 * to a freshly created WorkConnect, WorkLocal or WorkRemote object. The handlers keep no state of
 * their own apart from the layout flag, and whether a connect succeeded is read back from the
 * shared Data instance. A message log lives in three text boxes, one per tab, which Append_tbox
 * and Tbox_Show_TextClear always rewrite together so they hold the same text. Resize switches
 * between a landscape and a portrait arrangement, depending on the primary screen's shape.
 */
using System;
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyncFTP
{
    public class Form1 : System.Windows.Forms.Form
    {
        /// <summary>
        /// Assigned only in Form1_Load, so it stays null until the form's Load event has fired.
        /// </summary>
        public static Form1 form1; //クラス メンバ。Formのインスタンスを保持
        /// <summary>
        /// Shared state object; btn_Connect_Click reads IsConnect from it after the connect attempt
        /// instead of getting a return value.
        /// </summary>
        private Data data = Data.Instance;

        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;

        /// <summary>
        /// Only creates and positions the controls; the connection-name combo box is filled later,
        /// in Form1_Load.
        /// </summary>
        public Form1()
        {
            //
            // Windows フォーム デザイナ サポートに必要です。
            //
            InitializeComponent();
        }

        /// <summary>
        /// Records which layout is currently applied. It starts false because the positions set in
        /// InitializeComponent are the landscape ones that Landscape() restores.
        /// </summary>
        private bool portrait = false; // 縦優先
        private void Form1_Load(object sender, System.EventArgs e)
        {
            // Set before SetConnectComboBox is called, so form1 already refers to this form during
            // that call.
            form1 = this; // クラス インスタンスを保持
            // 設定ファイルを読み込んで
            // 接続先名を段印へ。
            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.SetConnectComboBox();
        }
        public System.Windows.Forms.Button btn_Connect;

        #region 接続ボタンクリック時処理
        private void btn_Connect_Click(object sender, System.EventArgs e)
        {
            // With no entry selected, the handler shows a message and returns before it changes
            // the cursor or attempts to connect.
            if(cBox_SetName.SelectedItem == null)
            {
                MessageBox.Show("接続設定が選択されていません");
                return;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.ConnectProces();

            // Only on success does the view jump to index 2, which is tabPage3 ("Server"), the
            // third page added to tabControl1 in InitializeComponent.
            if (data.IsConnect == true)
            {
                tabControl1.SelectedIndex = 2;
            }

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region 切断ボタンクリック時処理
        /// <summary>
        /// Unlike connect, this handler has no selection check and no wait cursor; it delegates
        /// straight away.
        /// </summary>
        private void btn_Dis_connect_Click(object sender, System.EventArgs e)
        {
            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.Disconnect_Click();
        }
        #endregion

        #region 閉じるボタン押下時処理
        private void btn_Exit_Click(object sender, System.EventArgs e)
        {
            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.Btn_ExitClick();
        }
        #endregion

        private System.Windows.Forms.Button btn_Dis_connect;
        public System.Windows.Forms.ListView listView_Local;
        public System.Windows.Forms.ListView listView_Remote;
        /// <summary>
        /// Path boxes come in pairs, one per list tab. tbox_LocalPath_L and tbox_RemotePath_L sit
        /// on the Local tab, and tbox_LocalPath_R and tbox_RemotePath_R sit on the Server tab.
        /// T_box_LocalPathChange and T_box_RemotePathChange write both members of a pair.
        /// </summary>
        public System.Windows.Forms.TextBox tbox_LocalPath_L;
        public System.Windows.Forms.TextBox tbox_RemotePath_R;
        /// <summary>
        /// Log box on the connection tab. Its text is the master copy: Append_tbox edits it and
        /// copies the result into tbox_Show_L and tbox_Show_S.
        /// </summary>
        public System.Windows.Forms.TextBox tbox_Show_C;
        private System.Windows.Forms.ColumnHeader columnHeader1;
        private System.Windows.Forms.ColumnHeader columnHeader2;
        private System.Windows.Forms.ColumnHeader columnHeader3;
        private System.Windows.Forms.ColumnHeader columnHeader4;
        private System.Windows.Forms.ColumnHeader columnHeader5;
        private System.Windows.Forms.ColumnHeader columnHeader6;
        /// <summary>
        /// One small-image list shared by both list views; its three images come from the form's
        /// resources.
        /// </summary>
        private System.Windows.Forms.ImageList imageList1;
        public System.Windows.Forms.ContextMenu contextMenu_Local;
        public System.Windows.Forms.ContextMenu contextMenu_remote;
        public System.Windows.Forms.MenuItem menuItem_ReDel;
        public System.Windows.Forms.MenuItem menuItem_ReChangeName;
        public System.Windows.Forms.MenuItem menuItem_ReMakeDir;
        public System.Windows.Forms.MenuItem menuItem_ReDownload;
        public System.Windows.Forms.MenuItem menuItem_LoUpload;
        public System.Windows.Forms.MenuItem menuItem_LoChangeName;
        public System.Windows.Forms.MenuItem menuItem_LoMakeDir;
        public System.Windows.Forms.MenuItem menuItem_LoDelete;
        public System.Windows.Forms.CheckBox c_Box_Overwrite;
        /// <summary>
        /// Raised on every check-state change of the overwrite box, whether the user or code
        /// changes it.
        /// </summary>
        private void c_Box_Overwrite_CheckStateChanged(object sender, System.EventArgs e)
        {
            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.C_Box_Overwrite_CheckStateChanged();
        }

        #region Localコンテキスト表示時
        /// <summary>
        /// Runs each time the local list's context menu opens, before its items are displayed.
        /// </summary>
        private void contextMenu_Local_Popup(object sender, System.EventArgs e)
        {
            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.ContextMenuLocalPopup();
        }
        #endregion

        #region Remoteコンテキスト表示時
        private void contextMenu_remote_Popup(object sender, System.EventArgs e)
        {
            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.ContextMenuRemotePopup();
        }
        #endregion

        #region リストView_Remote_ダブルクリック時
        /// <summary>
        /// ItemActivate fires when a list item is activated. The wait cursor covers the whole
        /// directory change, because the call is synchronous on the UI thread.
        /// </summary>
        private void listView_Remote_ItemActivate(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
           
            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.ListViewRemoteDirChange();
            
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region リストView_Local_ダブルクリック時
        private void listView_Local_ItemActivate(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
           
            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.ListViewLocalDirChange();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ローカルファイル削除メニュークリック
        /// <summary>
        /// Same pattern as the other long-running actions: wait cursor on, delegate the work,
        /// default cursor back once the call returns.
        /// </summary>
        private void menuItem_LoDelete_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.LocalDelete();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region リモート削除メニュークリック
        private void menuItem_ReDel_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;
            
            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.RemoteDelete();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ローカル新規フォルダ作成処理
        private void menuItem_LoMakeDir_Click(object sender, System.EventArgs e)
        {
            // This handler never sets the wait cursor itself, so any wait cursor still showing
            // after LocalMakeDir returns was left by the called code.
            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.LocalMakeDir();
            
            //入力ダイアログがバックキャンセルで抜けると待ち時間で終了してしまうため明示的に戻す。
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region リモート新規フォルダ作成処理
        private void menuItem_ReMakeDir_Click(object sender, System.EventArgs e)
        {
            WorkRemote clsWorkRemote = new WorkRemote();
            // Same cursor reset as the local folder handler, applied after RemoteMakeDir.
            clsWorkRemote.RemoteMakeDir();
            
            //入力ダイアログがバックキャンセルで抜けると待ち時間で終了してしまうため明示的に戻す。
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region ローカル名前変更
        private void menuItem_LoChangeName_Click(object sender, System.EventArgs e)
        {
            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.LocalChangeName();

            //入力ダイアログがバックキャンセルで抜けると待ち時間で終了してしまうため明示的に戻す。
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region リモート名前変更
        private void menuItem_ReChangeName_Click(object sender, System.EventArgs e)
        {
            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.RemoteChangeName();

            //入力ダイアログがバックキャンセルで抜けると待ち時間で終了してしまうため明示的に戻す。
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        #region リモートパーミッション変更
        private void menuItem_RePermissionChange_Click(object sender, System.EventArgs e)
        {
            WorkRemote clsWorkRemote = new WorkRemote();
            // The permission change uses the same conditional cursor reset as the rename and
            // make-directory handlers.
            clsWorkRemote.RemotePermissionChange();
            //入力ダイアログがバックキャンセルで抜けると待ち時間で終了してしまうため明示的に戻す。
            if (System.Windows.Forms.Cursor.Current == System.Windows.Forms.Cursors.WaitCursor)
            {
                System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
            }
        }
        #endregion

        /// <summary>
        /// Download menu: this item downloads with index 0, and its three siblings sit under the
        /// "encoding" submenu item menuItem_ReDownload.
        /// </summary>
        public System.Windows.Forms.MenuItem menuItem_ReDlAuto;
        private System.Windows.Forms.MenuItem menuItem_ReDlSHIFT_JIS;
        private System.Windows.Forms.MenuItem menuItem_ReDlEUC;
        private System.Windows.Forms.MenuItem menuItem_ReDlUTF8;

        #region ダウンロード自動処理
        private void menuItem_ReDlAuto_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkRemote clsWorkRemote = new WorkRemote();
            // The encoding index follows the menu order: 0 is the plain Download item, 1
            // SHIFT_JIS, 2 EUC and 3 UTF8. ChangeEnc is called on the same object before Download.
            clsWorkRemote.ChangeEnc(0);
            clsWorkRemote.Download();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ダウンロードSHIFT_JIS処理
        private void menuItem_ReDlSHIFT_JIS_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.ChangeEnc(1);
            clsWorkRemote.Download();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ダウンロードEUC処理
        private void menuItem_ReDlEUC_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.ChangeEnc(2);
            clsWorkRemote.Download();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region ダウンロードUTF8処理
        private void menuItem_ReDlUTF8_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkRemote clsWorkRemote = new WorkRemote();
            clsWorkRemote.ChangeEnc(3);
            clsWorkRemote.Download();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        /// <summary>
        /// Upload menu items mirror the download ones: the plain item plus three encoding items
        /// under menuItem_LoUpload.
        /// </summary>
        public System.Windows.Forms.MenuItem menuItem_LoUpAuto;
        private System.Windows.Forms.MenuItem menuItem_LoUpSHIFT_JIS;
        private System.Windows.Forms.MenuItem menuItem_LoUpEUC;
        private System.Windows.Forms.MenuItem menuItem_LoUpUTF8;
        /// <summary>
        /// The order of the tab pages fixes the indexes: 0 is the connection page, 1 is Local and 2
        /// is Server. btn_Connect_Click relies on index 2.
        /// </summary>
        private System.Windows.Forms.TabControl tabControl1;
        private System.Windows.Forms.TabPage tabPage1;
        private System.Windows.Forms.TabPage tabPage2;
        private System.Windows.Forms.TabPage tabPage3;
        private System.Windows.Forms.Button btn_Exit;
        private System.Windows.Forms.Button btn_DeletSet;
        private System.Windows.Forms.Button btn_ChangeSet;
        private System.Windows.Forms.Button btn_NewConnect;
        private System.Windows.Forms.Label label1;
        /// <summary>
        /// Log copies on the Local and Server tabs. They are never edited on their own, only
        /// overwritten with tbox_Show_C's text.
        /// </summary>
        public System.Windows.Forms.TextBox tbox_Show_L;
        public System.Windows.Forms.TextBox tbox_Show_S;
        private System.Windows.Forms.Label label_Se_L;
        public System.Windows.Forms.TextBox tbox_RemotePath_L;
        private System.Windows.Forms.Label label2;
        public System.Windows.Forms.TextBox tbox_LocalPath_R;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Label label_Lo_S;
        /// <summary>
        /// Filled by SetConnectComboBox in Form1_Load. Connect, change-setting and delete-setting
        /// all refuse to run while nothing is selected.
        /// </summary>
        public System.Windows.Forms.ComboBox cBox_SetName;
        private System.Windows.Forms.ColumnHeader columnHeader7;
        public System.Windows.Forms.MenuItem menuItem_RePermissionChange;

        #region アップロード自動処理
        private void menuItem_LoUpAuto_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkLocal clsWorkLocal = new WorkLocal();
            // Same index scheme as the download handlers: 0 for the plain Upload item, then 1 to 3
            // for SHIFT_JIS, EUC and UTF8.
            clsWorkLocal.ChangeEnc(0);
            clsWorkLocal.Upload();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region アップロードSHIFT_JIS処理
        private void menuItem_LoUpSHIFT_JIS_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.ChangeEnc(1);
            clsWorkLocal.Upload();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region アップロードEUC処理
        private void menuItem_LoUpEUC_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.ChangeEnc(2);
            clsWorkLocal.Upload();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion

        #region アップロードUTF8処理
        private void menuItem_LoUpUTF8_Click(object sender, System.EventArgs e)
        {
            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.WaitCursor;

            WorkLocal clsWorkLocal = new WorkLocal();
            clsWorkLocal.ChangeEnc(3);
            clsWorkLocal.Upload();

            System.Windows.Forms.Cursor.Current = System.Windows.Forms.Cursors.Default;
        }
        #endregion


        #region リサイズ時処理（タブレット対策）
        /// <summary>
        /// The decision uses the primary screen's bounds, not the form's size. Resizing the window
        /// while the screen shape stays the same leaves the layout unchanged.
        /// </summary>
        private void Form1_Resize(object sender, System.EventArgs e)
        {
            if (portrait == false) // 横
            {
                Rectangle rect;
                rect = Screen.PrimaryScreen.Bounds;

                // Example: a screen 240 wide and 320 high gives 320 > 240, so Portrait() runs and
                // sets the flag to true.
                if (rect.Height > Screen.PrimaryScreen.Bounds.Width)
                {
                    Portrait();
                }

            }

            // This check sees the flag that Portrait() may just have set. In that same call,
            // height < width is false, so the layout never flips back at once. On a square screen
            // neither comparison holds, so the current layout stays.
            if (portrait == true)
            {
                Rectangle rect;
                rect = Screen.PrimaryScreen.Bounds;

                if (rect.Height < Screen.PrimaryScreen.Bounds.Width)
                {
                    Landscape();
                }
            }
        }
        #endregion
        #region 画面を縦にするメソッド
        /// <summary>
        /// Portrait layout: both lists grow from 131 to 167 pixels tall, the path row moves down to
        /// y 203/208, and the log boxes move from the narrow right-hand column to a full-width
        /// 230x38 strip at y 230.
        /// </summary>
        private void Portrait()
        {
            // 校正
            listView_Local.Size = new System.Drawing.Size(230, 167);
            // Column widths are the same in both layouts and in InitializeComponent; only the list
            // and text-box geometry actually differs.
            columnHeader3.Width = 100;                      // ローカル_ファイル名
            columnHeader2.Width = 50;                       // ローカル_サイズ
            columnHeader1.Width = 115;                      // ローカル_日付

            listView_Remote.Size = new System.Drawing.Size(230, 167);
            columnHeader4.Width = 100;　                   // リモート_ファイル名
            columnHeader5.Width = 50;                       // リモート_サイズ
            columnHeader6.Width = 90;                       // リモート_日付
            columnHeader7.Width = 70;                       // リモート_パーミッション

            tbox_RemotePath_L.Location = new System.Drawing.Point(3, 203);
            label_Se_L.Location = new System.Drawing.Point(191, 208);
            tbox_Show_L.Location = new System.Drawing.Point(3, 230);
            tbox_Show_L.Size = new System.Drawing.Size(230, 38);


            label_Lo_S.Location = new System.Drawing.Point(3, 208);
            tbox_LocalPath_R.Location = new System.Drawing.Point(51, 203);
            tbox_Show_S.Location = new System.Drawing.Point(3, 230);
            tbox_Show_S.Size = new System.Drawing.Size(230, 38);

            // Sets the same 96x96 value that InitializeComponent assigns.
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);

            // テキストからのスクロールバー
            tbox_Show_L.SelectionStart = tbox_Show_S.SelectionStart = tbox_Show_C.SelectionStart = tbox_Show_C.Text.Length;
            // The caret index above comes from tbox_Show_C's length but is applied to all three
            // boxes. That is correct only because their text is kept identical.
            tbox_Show_L.ScrollToCaret();
            tbox_Show_S.ScrollToCaret();
            tbox_Show_C.ScrollToCaret();


            portrait = true;
        }
        #endregion

        #region 画面を横にするメソッド
        /// <summary>
        /// Landscape layout: restores the geometry from InitializeComponent, with lists 131 tall,
        /// the path row at y 167/172 and the log boxes back at (239, 3) with size 74x185.
        /// </summary>
        private void Landscape()
        {
            // 校正
            listView_Local.Size = new System.Drawing.Size(230, 131);
            columnHeader3.Width = 100;                      // ローカル_ファイル名
            columnHeader2.Width = 50;                       // ローカル_サイズ
            columnHeader1.Width = 115;                      // ローカル_日付

            listView_Remote.Size = new System.Drawing.Size(230, 131);
            columnHeader4.Width = 100;　                   // リモート_ファイル名
            columnHeader5.Width = 50;                       // リモート_サイズ
            columnHeader6.Width = 90;                       // リモート_日付
            columnHeader7.Width = 70;                       // リモート_パーミッション

            tbox_RemotePath_L.Location = new System.Drawing.Point(3, 167);
            label_Se_L.Location = new System.Drawing.Point(191, 172);
            tbox_Show_L.Location = new System.Drawing.Point(239, 3);
            tbox_Show_L.Size = new System.Drawing.Size(74, 185);


            label_Lo_S.Location = new System.Drawing.Point(3, 172);
            tbox_LocalPath_R.Location = new System.Drawing.Point(51, 167);
            tbox_Show_S.Location = new System.Drawing.Point(239, 3);
            tbox_Show_S.Size = new System.Drawing.Size(74, 185);

            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);

            // Here the flag is cleared before the scrolling; the order does not matter, because
            // nothing below reads it.
            portrait = false;

            // テキストからのスクロールバー
            tbox_Show_L.SelectionStart = tbox_Show_S.SelectionStart = tbox_Show_C.SelectionStart = tbox_Show_C.Text.Length;
            tbox_Show_L.ScrollToCaret();
            tbox_Show_S.ScrollToCaret();
            tbox_Show_C.ScrollToCaret();
        }
        #endregion

        #region コンソールテキスト追加
        /// <summary>
        /// Entry point for adding log text from any thread. It adds no newline, so callers must
        /// include one if they want a separate line.
        /// </summary>
        public void Append_tbox_Show(string str_app_text)
        {
            try
            {
                // Control.Invoke is synchronous: a background caller blocks until the UI thread
                // has run Append_tbox.
                if (this.InvokeRequired)
                {
				    Append_tbox_Show_Delegate delGeRef = new Append_tbox_Show_Delegate(Append_tbox);
                    this.Invoke(delGeRef, str_app_text);
                }
                else
                {
                    // On the UI thread the text is appended directly. Any exception from either
                    // branch is caught below and discarded, so the caller never sees an error.
                    Append_tbox(str_app_text);
                }
            }
            catch
            {
                // 変更できなかった。
            }
        }


        /// <summary>
        /// Delegate type matching Append_tbox, used to marshal the call through Invoke.
        /// </summary>
        private delegate void Append_tbox_Show_Delegate(string str_tbox_show);
        // コンソールに新しい行を追加する
        private void Append_tbox(string str_tbox_show)
        {
            // 登録件数が100件を超えていたら、先頭の行を削除する
            if (System.Text.RegularExpressions.Regex.Matches(tbox_Show_C.Text, "\n").Count > 100)
            {
                // The line is removed from tbox_Show_C, which is then copied to the other two
                // boxes, so they stay identical. If the text had no newline, IndexOf would return
                // -1 and Remove(0, 0) would leave it unchanged, but the count check above means a
                // newline is always there.
                tbox_Show_C.Text = tbox_Show_C.Text.Remove(0, tbox_Show_C.Text.IndexOf("\n") + 1);
                // Only one line is trimmed per call. With messages that each end in "\n", the log
                // settles at 101 lines: at 101 newlines the first line is dropped (100 remain),
                // then the new line brings it back to 101. A message with several newlines can
                // push the count higher, since only one line is removed per call.
                tbox_Show_S.Text = tbox_Show_L.Text = tbox_Show_C.Text;
            }


            // 最後に要素を追加する
            tbox_Show_S.Text = tbox_Show_L.Text = tbox_Show_C.Text = tbox_Show_C.Text + str_tbox_show;

            // テキストからのスクロールバー
            tbox_Show_S.SelectionStart = tbox_Show_L.SelectionStart = tbox_Show_C.SelectionStart = tbox_Show_C.Text.Length;
            // Each box is scrolled separately, since ScrollToCaret only affects the control it is
            // called on.
            tbox_Show_C.ScrollToCaret();
            tbox_Show_L.ScrollToCaret();
            tbox_Show_S.ScrollToCaret();
        }
        #endregion

        #region メッセージをクリア
        /// <summary>
        /// Empties all three log boxes at once. Unlike Append_tbox_Show, it does not use Invoke, so
        /// it has to be called on the UI thread.
        /// </summary>
        public void Tbox_Show_TextClear()
        {
            tbox_Show_L.Text = tbox_Show_S.Text = tbox_Show_C.Text = "";
        }
        #endregion

        // ローカルの表示パスを変更する
        public void T_box_LocalPathChange(string strLocalPath)
        {
            // Both path boxes receive the same string, so the Local and Server tabs show the same
            // local path.
            tbox_LocalPath_L.Text = strLocalPath;
            tbox_LocalPath_R.Text = strLocalPath;
        }

        // リモートの表示パスを変更する
        public void T_box_RemotePathChange(string strRemotePath)
        {
            // The remote path is likewise mirrored onto both tabs.
            tbox_RemotePath_L.Text = strRemotePath;
            tbox_RemotePath_R.Text = strRemotePath;
        }
        
        // 閉じる
        public void FormClose()
        {
            // Closes this form through the normal Form.Close path, so the usual closing events are
            // raised.
            this.Close();
        }

        #region 新規接続ボタン押下時
        private void btn_NewConnect_Click(object sender, EventArgs e)
        {
            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.NewConnectClick();
        }
        #endregion

        #region 接続先名変更ボタン押下時
        private void btn_ChangeSet_Click(object sender, EventArgs e)
        {
            // Same selection guard as connect: without a selected setting, nothing is delegated.
            if (cBox_SetName.SelectedItem == null)
            {
                MessageBox.Show("接続設定が選択されていません");
                return;
            }

            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.ChangeSetClick();
        }
        #endregion

        #region 設定削除ボタン押下時
        private void btn_DeletSet_Click(object sender, EventArgs e)
        {
            // The delete button uses the same guard, so DeleteSetClick only runs with a setting
            // selected.
            if (cBox_SetName.SelectedItem == null)
            {
                MessageBox.Show("接続設定が選択されていません");
                return;
            }

            WorkConnect clsWorkConnect = new WorkConnect();
            clsWorkConnect.DeleteSetClick();
        }
        #endregion

        /// <summary>
        /// 使用中のリソースをすべてクリーンアップします。
        /// </summary>
        protected override void Dispose( bool disposing )
        {
            // Designer-managed components are disposed only on an explicit Dispose (disposing
            // true); base.Dispose runs in both cases.
            if( disposing )
            {
                if (components != null) 
                {
                    components.Dispose();
                }
            }
            base.Dispose( disposing );
        }

        #region Windows フォーム デザイナで生成されたコード
        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を 
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form1));
            this.btn_Connect = new System.Windows.Forms.Button();
            this.btn_Dis_connect = new System.Windows.Forms.Button();
            this.listView_Local = new System.Windows.Forms.ListView();
            this.columnHeader3 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader2 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader1 = new System.Windows.Forms.ColumnHeader();
            this.imageList1 = new System.Windows.Forms.ImageList();
            this.listView_Remote = new System.Windows.Forms.ListView();
            this.columnHeader4 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader5 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader6 = new System.Windows.Forms.ColumnHeader();
            this.columnHeader7 = new System.Windows.Forms.ColumnHeader();
            this.contextMenu_remote = new System.Windows.Forms.ContextMenu();
            this.menuItem_ReDlAuto = new System.Windows.Forms.MenuItem();
            this.menuItem_ReDownload = new System.Windows.Forms.MenuItem();
            this.menuItem_ReDlSHIFT_JIS = new System.Windows.Forms.MenuItem();
            this.menuItem_ReDlEUC = new System.Windows.Forms.MenuItem();
            this.menuItem_ReDlUTF8 = new System.Windows.Forms.MenuItem();
            this.menuItem_ReChangeName = new System.Windows.Forms.MenuItem();
            this.menuItem_RePermissionChange = new System.Windows.Forms.MenuItem();
            this.menuItem_ReDel = new System.Windows.Forms.MenuItem();
            this.menuItem_ReMakeDir = new System.Windows.Forms.MenuItem();
            this.tbox_LocalPath_L = new System.Windows.Forms.TextBox();
            this.tbox_RemotePath_R = new System.Windows.Forms.TextBox();
            this.tbox_Show_C = new System.Windows.Forms.TextBox();
            this.contextMenu_Local = new System.Windows.Forms.ContextMenu();
            this.menuItem_LoUpAuto = new System.Windows.Forms.MenuItem();
            this.menuItem_LoUpload = new System.Windows.Forms.MenuItem();
            this.menuItem_LoUpSHIFT_JIS = new System.Windows.Forms.MenuItem();
            this.menuItem_LoUpEUC = new System.Windows.Forms.MenuItem();
            this.menuItem_LoUpUTF8 = new System.Windows.Forms.MenuItem();
            this.menuItem_LoChangeName = new System.Windows.Forms.MenuItem();
            this.menuItem_LoDelete = new System.Windows.Forms.MenuItem();
            this.menuItem_LoMakeDir = new System.Windows.Forms.MenuItem();
            this.c_Box_Overwrite = new System.Windows.Forms.CheckBox();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.btn_DeletSet = new System.Windows.Forms.Button();
            this.btn_ChangeSet = new System.Windows.Forms.Button();
            this.btn_NewConnect = new System.Windows.Forms.Button();
            this.label1 = new System.Windows.Forms.Label();
            this.btn_Exit = new System.Windows.Forms.Button();
            this.cBox_SetName = new System.Windows.Forms.ComboBox();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tbox_RemotePath_L = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.label_Se_L = new System.Windows.Forms.Label();
            this.tbox_Show_L = new System.Windows.Forms.TextBox();
            this.tabPage3 = new System.Windows.Forms.TabPage();
            this.label_Lo_S = new System.Windows.Forms.Label();
            this.tbox_LocalPath_R = new System.Windows.Forms.TextBox();
            this.label4 = new System.Windows.Forms.Label();
            this.tbox_Show_S = new System.Windows.Forms.TextBox();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.tabPage3.SuspendLayout();
            this.SuspendLayout();
            // 
            // btn_Connect
            // 
            this.btn_Connect.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.btn_Connect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_Connect.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btn_Connect.Location = new System.Drawing.Point(3, 3);
            this.btn_Connect.Name = "btn_Connect";
            this.btn_Connect.Size = new System.Drawing.Size(42, 21);
            this.btn_Connect.TabIndex = 0;
            this.btn_Connect.Text = "接続";
            this.btn_Connect.Click += new System.EventHandler(this.btn_Connect_Click);
            // 
            // btn_Dis_connect
            // 
            this.btn_Dis_connect.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.btn_Dis_connect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_Dis_connect.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btn_Dis_connect.Location = new System.Drawing.Point(51, 3);
            this.btn_Dis_connect.Name = "btn_Dis_connect";
            this.btn_Dis_connect.Size = new System.Drawing.Size(42, 21);
            this.btn_Dis_connect.TabIndex = 3;
            this.btn_Dis_connect.Text = "切断";
            this.btn_Dis_connect.Click += new System.EventHandler(this.btn_Dis_connect_Click);
            // 
            // listView_Local
            // 
            this.listView_Local.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.listView_Local.Columns.Add(this.columnHeader3);
            this.listView_Local.Columns.Add(this.columnHeader2);
            this.listView_Local.Columns.Add(this.columnHeader1);
            this.listView_Local.ContextMenu = this.contextMenu_Local;
            this.listView_Local.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.listView_Local.Location = new System.Drawing.Point(3, 30);
            this.listView_Local.Name = "listView_Local";
            this.listView_Local.Size = new System.Drawing.Size(230, 131);
            this.listView_Local.SmallImageList = this.imageList1;
            this.listView_Local.TabIndex = 6;
            this.listView_Local.View = System.Windows.Forms.View.Details;
            this.listView_Local.ItemActivate += new System.EventHandler(this.listView_Local_ItemActivate);
            // 
            // columnHeader3
            // 
            this.columnHeader3.Text = "Name";
            this.columnHeader3.Width = 100;
            // 
            // columnHeader2
            // 
            this.columnHeader2.Text = "Size";
            this.columnHeader2.Width = 50;
            // 
            // columnHeader1
            // 
            this.columnHeader1.Text = "Date";
            this.columnHeader1.Width = 115;
            // 
            // imageList1
            // 
            this.imageList1.Images.Clear();
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource1"))));
            this.imageList1.Images.Add(((System.Drawing.Image)(resources.GetObject("resource2"))));
            // 
            // listView_Remote
            // 
            this.listView_Remote.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.listView_Remote.Columns.Add(this.columnHeader4);
            this.listView_Remote.Columns.Add(this.columnHeader5);
            this.listView_Remote.Columns.Add(this.columnHeader6);
            this.listView_Remote.Columns.Add(this.columnHeader7);
            this.listView_Remote.ContextMenu = this.contextMenu_remote;
            this.listView_Remote.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.listView_Remote.Location = new System.Drawing.Point(3, 30);
            this.listView_Remote.Name = "listView_Remote";
            this.listView_Remote.Size = new System.Drawing.Size(230, 131);
            this.listView_Remote.SmallImageList = this.imageList1;
            this.listView_Remote.TabIndex = 7;
            this.listView_Remote.View = System.Windows.Forms.View.Details;
            this.listView_Remote.ItemActivate += new System.EventHandler(this.listView_Remote_ItemActivate);
            // 
            // columnHeader4
            // 
            this.columnHeader4.Text = "Name";
            this.columnHeader4.Width = 100;
            // 
            // columnHeader5
            // 
            this.columnHeader5.Text = "Size";
            this.columnHeader5.Width = 50;
            // 
            // columnHeader6
            // 
            this.columnHeader6.Text = "Date";
            this.columnHeader6.Width = 90;
            // 
            // columnHeader7
            // 
            this.columnHeader7.Text = "permission";
            this.columnHeader7.Width = 70;
            // 
            // contextMenu_remote
            // 
            this.contextMenu_remote.MenuItems.Add(this.menuItem_ReDlAuto);
            this.contextMenu_remote.MenuItems.Add(this.menuItem_ReDownload);
            this.contextMenu_remote.MenuItems.Add(this.menuItem_ReChangeName);
            this.contextMenu_remote.MenuItems.Add(this.menuItem_RePermissionChange);
            this.contextMenu_remote.MenuItems.Add(this.menuItem_ReDel);
            this.contextMenu_remote.MenuItems.Add(this.menuItem_ReMakeDir);
            this.contextMenu_remote.Popup += new System.EventHandler(this.contextMenu_remote_Popup);
            // 
            // menuItem_ReDlAuto
            // 
            this.menuItem_ReDlAuto.Text = "ダウンロード";
            this.menuItem_ReDlAuto.Click += new System.EventHandler(this.menuItem_ReDlAuto_Click);
            // 
            // menuItem_ReDownload
            // 
            this.menuItem_ReDownload.MenuItems.Add(this.menuItem_ReDlSHIFT_JIS);
            this.menuItem_ReDownload.MenuItems.Add(this.menuItem_ReDlEUC);
            this.menuItem_ReDownload.MenuItems.Add(this.menuItem_ReDlUTF8);
            this.menuItem_ReDownload.Text = "ダウンロード(文字コード指定)";
            // 
            // menuItem_ReDlSHIFT_JIS
            // 
            this.menuItem_ReDlSHIFT_JIS.Text = "SHIFT_JIS";
            this.menuItem_ReDlSHIFT_JIS.Click += new System.EventHandler(this.menuItem_ReDlSHIFT_JIS_Click);
            // 
            // menuItem_ReDlEUC
            // 
            this.menuItem_ReDlEUC.Text = "EUC";
            this.menuItem_ReDlEUC.Click += new System.EventHandler(this.menuItem_ReDlEUC_Click);
            // 
            // menuItem_ReDlUTF8
            // 
            this.menuItem_ReDlUTF8.Text = "UTF8";
            this.menuItem_ReDlUTF8.Click += new System.EventHandler(this.menuItem_ReDlUTF8_Click);
            // 
            // menuItem_ReChangeName
            // 
            this.menuItem_ReChangeName.Text = "名前変更";
            this.menuItem_ReChangeName.Click += new System.EventHandler(this.menuItem_ReChangeName_Click);
            // 
            // menuItem_RePermissionChange
            // 
            this.menuItem_RePermissionChange.Text = "パーミッション変更";
            this.menuItem_RePermissionChange.Click += new System.EventHandler(this.menuItem_RePermissionChange_Click);
            // 
            // menuItem_ReDel
            // 
            this.menuItem_ReDel.Text = "削除";
            this.menuItem_ReDel.Click += new System.EventHandler(this.menuItem_ReDel_Click);
            // 
            // menuItem_ReMakeDir
            // 
            this.menuItem_ReMakeDir.Text = "フォルダ作成";
            this.menuItem_ReMakeDir.Click += new System.EventHandler(this.menuItem_ReMakeDir_Click);
            // 
            // tbox_LocalPath_L
            // 
            this.tbox_LocalPath_L.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_LocalPath_L.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_LocalPath_L.Location = new System.Drawing.Point(3, 3);
            this.tbox_LocalPath_L.Name = "tbox_LocalPath_L";
            this.tbox_LocalPath_L.ReadOnly = true;
            this.tbox_LocalPath_L.Size = new System.Drawing.Size(182, 21);
            this.tbox_LocalPath_L.TabIndex = 8;
            // 
            // tbox_RemotePath_R
            // 
            this.tbox_RemotePath_R.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_RemotePath_R.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_RemotePath_R.Location = new System.Drawing.Point(51, 3);
            this.tbox_RemotePath_R.Name = "tbox_RemotePath_R";
            this.tbox_RemotePath_R.ReadOnly = true;
            this.tbox_RemotePath_R.Size = new System.Drawing.Size(182, 21);
            this.tbox_RemotePath_R.TabIndex = 9;
            // 
            // tbox_Show_C
            // 
            this.tbox_Show_C.Anchor = ((System.Windows.Forms.AnchorStyles)((((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Bottom) 
            | System.Windows.Forms.AnchorStyles.Left) 
            | System.Windows.Forms.AnchorStyles.Right)));
            this.tbox_Show_C.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_Show_C.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_Show_C.Location = new System.Drawing.Point(3, 106);
            this.tbox_Show_C.Multiline = true;
            this.tbox_Show_C.Name = "tbox_Show_C";
            this.tbox_Show_C.ReadOnly = true;
            this.tbox_Show_C.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbox_Show_C.Size = new System.Drawing.Size(310, 82);
            this.tbox_Show_C.TabIndex = 10;
            // 
            // contextMenu_Local
            // 
            this.contextMenu_Local.MenuItems.Add(this.menuItem_LoUpAuto);
            this.contextMenu_Local.MenuItems.Add(this.menuItem_LoUpload);
            this.contextMenu_Local.MenuItems.Add(this.menuItem_LoChangeName);
            this.contextMenu_Local.MenuItems.Add(this.menuItem_LoDelete);
            this.contextMenu_Local.MenuItems.Add(this.menuItem_LoMakeDir);
            this.contextMenu_Local.Popup += new System.EventHandler(this.contextMenu_Local_Popup);
            // 
            // menuItem_LoUpAuto
            // 
            this.menuItem_LoUpAuto.Text = "アップロード";
            this.menuItem_LoUpAuto.Click += new System.EventHandler(this.menuItem_LoUpAuto_Click);
            // 
            // menuItem_LoUpload
            // 
            this.menuItem_LoUpload.MenuItems.Add(this.menuItem_LoUpSHIFT_JIS);
            this.menuItem_LoUpload.MenuItems.Add(this.menuItem_LoUpEUC);
            this.menuItem_LoUpload.MenuItems.Add(this.menuItem_LoUpUTF8);
            this.menuItem_LoUpload.Text = "アップロード(文字コード指定)";
            // 
            // menuItem_LoUpSHIFT_JIS
            // 
            this.menuItem_LoUpSHIFT_JIS.Text = "SHIFT_JIS";
            this.menuItem_LoUpSHIFT_JIS.Click += new System.EventHandler(this.menuItem_LoUpSHIFT_JIS_Click);
            // 
            // menuItem_LoUpEUC
            // 
            this.menuItem_LoUpEUC.Text = "EUC";
            this.menuItem_LoUpEUC.Click += new System.EventHandler(this.menuItem_LoUpEUC_Click);
            // 
            // menuItem_LoUpUTF8
            // 
            this.menuItem_LoUpUTF8.Text = "UTF8";
            this.menuItem_LoUpUTF8.Click += new System.EventHandler(this.menuItem_LoUpUTF8_Click);
            // 
            // menuItem_LoChangeName
            // 
            this.menuItem_LoChangeName.Text = "名前変更";
            this.menuItem_LoChangeName.Click += new System.EventHandler(this.menuItem_LoChangeName_Click);
            // 
            // menuItem_LoDelete
            // 
            this.menuItem_LoDelete.Text = "削除";
            this.menuItem_LoDelete.Click += new System.EventHandler(this.menuItem_LoDelete_Click);
            // 
            // menuItem_LoMakeDir
            // 
            this.menuItem_LoMakeDir.Text = "フォルダ作成";
            this.menuItem_LoMakeDir.Click += new System.EventHandler(this.menuItem_LoMakeDir_Click);
            // 
            // c_Box_Overwrite
            // 
            this.c_Box_Overwrite.Location = new System.Drawing.Point(7, 30);
            this.c_Box_Overwrite.Name = "c_Box_Overwrite";
            this.c_Box_Overwrite.Size = new System.Drawing.Size(207, 20);
            this.c_Box_Overwrite.TabIndex = 11;
            this.c_Box_Overwrite.Text = "各ファイルごとに上書き確認をする";
            this.c_Box_Overwrite.CheckStateChanged += new System.EventHandler(this.c_Box_Overwrite_CheckStateChanged);
            // 
            // tabControl1
            // 
            this.tabControl1.Controls.Add(this.tabPage1);
            this.tabControl1.Controls.Add(this.tabPage2);
            this.tabControl1.Controls.Add(this.tabPage3);
            this.tabControl1.Dock = System.Windows.Forms.DockStyle.Fill;
            this.tabControl1.Location = new System.Drawing.Point(0, 0);
            this.tabControl1.Name = "tabControl1";
            this.tabControl1.SelectedIndex = 0;
            this.tabControl1.Size = new System.Drawing.Size(320, 214);
            this.tabControl1.TabIndex = 12;
            // 
            // tabPage1
            // 
            this.tabPage1.Controls.Add(this.btn_DeletSet);
            this.tabPage1.Controls.Add(this.btn_ChangeSet);
            this.tabPage1.Controls.Add(this.btn_NewConnect);
            this.tabPage1.Controls.Add(this.label1);
            this.tabPage1.Controls.Add(this.btn_Exit);
            this.tabPage1.Controls.Add(this.cBox_SetName);
            this.tabPage1.Controls.Add(this.btn_Connect);
            this.tabPage1.Controls.Add(this.tbox_Show_C);
            this.tabPage1.Controls.Add(this.c_Box_Overwrite);
            this.tabPage1.Controls.Add(this.btn_Dis_connect);
            this.tabPage1.Location = new System.Drawing.Point(0, 0);
            this.tabPage1.Name = "tabPage1";
            this.tabPage1.Size = new System.Drawing.Size(320, 191);
            this.tabPage1.Text = "接続";
            // 
            // btn_DeletSet
            // 
            this.btn_DeletSet.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.btn_DeletSet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_DeletSet.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btn_DeletSet.Location = new System.Drawing.Point(166, 56);
            this.btn_DeletSet.Name = "btn_DeletSet";
            this.btn_DeletSet.Size = new System.Drawing.Size(67, 21);
            this.btn_DeletSet.TabIndex = 17;
            this.btn_DeletSet.Text = "設定削除";
            this.btn_DeletSet.Click += new System.EventHandler(this.btn_DeletSet_Click);
            // 
            // btn_ChangeSet
            // 
            this.btn_ChangeSet.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.btn_ChangeSet.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_ChangeSet.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btn_ChangeSet.Location = new System.Drawing.Point(93, 56);
            this.btn_ChangeSet.Name = "btn_ChangeSet";
            this.btn_ChangeSet.Size = new System.Drawing.Size(67, 21);
            this.btn_ChangeSet.TabIndex = 16;
            this.btn_ChangeSet.Text = "設定変更";
            this.btn_ChangeSet.Click += new System.EventHandler(this.btn_ChangeSet_Click);
            // 
            // btn_NewConnect
            // 
            this.btn_NewConnect.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.btn_NewConnect.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_NewConnect.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btn_NewConnect.Location = new System.Drawing.Point(3, 56);
            this.btn_NewConnect.Name = "btn_NewConnect";
            this.btn_NewConnect.Size = new System.Drawing.Size(84, 21);
            this.btn_NewConnect.TabIndex = 15;
            this.btn_NewConnect.Text = "新規接続先";
            this.btn_NewConnect.Click += new System.EventHandler(this.btn_NewConnect_Click);
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 83);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(46, 20);
            this.label1.Text = "接続名";
            // 
            // btn_Exit
            // 
            this.btn_Exit.Anchor = ((System.Windows.Forms.AnchorStyles)((System.Windows.Forms.AnchorStyles.Top | System.Windows.Forms.AnchorStyles.Right)));
            this.btn_Exit.BackColor = System.Drawing.Color.FromArgb(201, 220, 233);
            this.btn_Exit.Font = new System.Drawing.Font("Tahoma", 9F, System.Drawing.FontStyle.Regular);
            this.btn_Exit.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.btn_Exit.Location = new System.Drawing.Point(271, 3);
            this.btn_Exit.Name = "btn_Exit";
            this.btn_Exit.Size = new System.Drawing.Size(42, 21);
            this.btn_Exit.TabIndex = 13;
            this.btn_Exit.Text = "終了";
            this.btn_Exit.Click += new System.EventHandler(this.btn_Exit_Click);
            // 
            // cBox_SetName
            // 
            this.cBox_SetName.Location = new System.Drawing.Point(51, 81);
            this.cBox_SetName.Name = "cBox_SetName";
            this.cBox_SetName.Size = new System.Drawing.Size(182, 22);
            this.cBox_SetName.TabIndex = 12;
            // 
            // tabPage2
            // 
            this.tabPage2.Controls.Add(this.tbox_RemotePath_L);
            this.tabPage2.Controls.Add(this.label2);
            this.tabPage2.Controls.Add(this.label_Se_L);
            this.tabPage2.Controls.Add(this.tbox_Show_L);
            this.tabPage2.Controls.Add(this.tbox_LocalPath_L);
            this.tabPage2.Controls.Add(this.listView_Local);
            this.tabPage2.Location = new System.Drawing.Point(0, 0);
            this.tabPage2.Name = "tabPage2";
            this.tabPage2.Size = new System.Drawing.Size(320, 191);
            this.tabPage2.Text = "Local";
            // 
            // tbox_RemotePath_L
            // 
            this.tbox_RemotePath_L.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_RemotePath_L.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_RemotePath_L.Location = new System.Drawing.Point(3, 167);
            this.tbox_RemotePath_L.Name = "tbox_RemotePath_L";
            this.tbox_RemotePath_L.ReadOnly = true;
            this.tbox_RemotePath_L.Size = new System.Drawing.Size(182, 21);
            this.tbox_RemotePath_L.TabIndex = 17;
            // 
            // label2
            // 
            this.label2.Location = new System.Drawing.Point(191, 8);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(42, 16);
            this.label2.Text = "Local";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // label_Se_L
            // 
            this.label_Se_L.Location = new System.Drawing.Point(191, 172);
            this.label_Se_L.Name = "label_Se_L";
            this.label_Se_L.Size = new System.Drawing.Size(42, 16);
            this.label_Se_L.Text = "Server";
            this.label_Se_L.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbox_Show_L
            // 
            this.tbox_Show_L.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_Show_L.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_Show_L.Location = new System.Drawing.Point(239, 3);
            this.tbox_Show_L.Multiline = true;
            this.tbox_Show_L.Name = "tbox_Show_L";
            this.tbox_Show_L.ReadOnly = true;
            this.tbox_Show_L.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbox_Show_L.Size = new System.Drawing.Size(74, 185);
            this.tbox_Show_L.TabIndex = 11;
            // 
            // tabPage3
            // 
            this.tabPage3.Controls.Add(this.label_Lo_S);
            this.tabPage3.Controls.Add(this.tbox_LocalPath_R);
            this.tabPage3.Controls.Add(this.label4);
            this.tabPage3.Controls.Add(this.tbox_Show_S);
            this.tabPage3.Controls.Add(this.tbox_RemotePath_R);
            this.tabPage3.Controls.Add(this.listView_Remote);
            this.tabPage3.Location = new System.Drawing.Point(0, 0);
            this.tabPage3.Name = "tabPage3";
            this.tabPage3.Size = new System.Drawing.Size(320, 191);
            this.tabPage3.Text = "Server";
            // 
            // label_Lo_S
            // 
            this.label_Lo_S.Location = new System.Drawing.Point(3, 172);
            this.label_Lo_S.Name = "label_Lo_S";
            this.label_Lo_S.Size = new System.Drawing.Size(42, 16);
            this.label_Lo_S.Text = "Local";
            this.label_Lo_S.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbox_LocalPath_R
            // 
            this.tbox_LocalPath_R.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_LocalPath_R.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_LocalPath_R.Location = new System.Drawing.Point(51, 167);
            this.tbox_LocalPath_R.Name = "tbox_LocalPath_R";
            this.tbox_LocalPath_R.ReadOnly = true;
            this.tbox_LocalPath_R.Size = new System.Drawing.Size(182, 21);
            this.tbox_LocalPath_R.TabIndex = 15;
            // 
            // label4
            // 
            this.label4.Location = new System.Drawing.Point(3, 8);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(42, 16);
            this.label4.Text = "Server";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // 
            // tbox_Show_S
            // 
            this.tbox_Show_S.BackColor = System.Drawing.Color.FromArgb(255, 255, 255);
            this.tbox_Show_S.ForeColor = System.Drawing.Color.FromArgb(0, 0, 0);
            this.tbox_Show_S.Location = new System.Drawing.Point(239, 3);
            this.tbox_Show_S.Multiline = true;
            this.tbox_Show_S.Name = "tbox_Show_S";
            this.tbox_Show_S.ReadOnly = true;
            this.tbox_Show_S.ScrollBars = System.Windows.Forms.ScrollBars.Both;
            this.tbox_Show_S.Size = new System.Drawing.Size(74, 185);
            this.tbox_Show_S.TabIndex = 12;
            // 
            // Form1
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(320, 214);
            this.Controls.Add(this.tabControl1);
            this.Name = "Form1";
            this.Text = "SyncFTP";
            this.Resize += new System.EventHandler(this.Form1_Resize);
            this.Load += new System.EventHandler(this.Form1_Load);
            this.tabControl1.ResumeLayout(false);
            this.tabPage1.ResumeLayout(false);
            this.tabPage2.ResumeLayout(false);
            this.tabPage3.ResumeLayout(false);
            this.ResumeLayout(false);

        }
        #endregion
    }
}
