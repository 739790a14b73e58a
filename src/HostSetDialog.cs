/*
 * Edits one connection setting in a two-tab form and stores it in the shared DataSet as a table
 * named after the connection, with eight ItemName/Value rows in a fixed order. The parameterless
 * constructor starts a new entry, and the other constructor loads an existing table by name into
 * the controls. On OK, btn_Set_Ok_Click checks the required fields and resolves name clashes. It
 * then removes the old table and calls CreateDataTable, which rebuilds the table through
 * SetDataTable from the current controls. A resize handler moves the two buttons between a
 * portrait and a landscape layout.
 */
using System;
using System.Collections.Generic;
using System.ComponentModel;
using System.Drawing;
using System.Windows.Forms;

namespace SyncFTP
{
    public class HostSetDialog : System.Windows.Forms.Form
    {
        /// <summary>
        /// True only when the parameterless constructor built the dialog; it selects which
        /// duplicate-name handling btn_Set_Ok_Click applies.
        /// </summary>
        bool is_new;
        /// <summary>
        /// 必要なデザイナ変数です。
        /// </summary>
        private System.ComponentModel.IContainer components;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tBox_SetName;
        private System.Windows.Forms.Label label2;
        private System.Windows.Forms.TextBox tBox_Host;
        private System.Windows.Forms.TextBox tBox_User;
        private System.Windows.Forms.TextBox tBox_Pass;
        private System.Windows.Forms.Label label3;
        private System.Windows.Forms.Label label4;
        private System.Windows.Forms.Button btn_Set_Cancel;
        private System.Windows.Forms.Button btn_Set_Ok;
        private System.Windows.Forms.Label label5;
        private System.Windows.Forms.TextBox tBox_LocalPath;
        private System.Windows.Forms.Label label6;
        private System.Windows.Forms.TextBox tBox_ServerPath;
		/// <summary>
		/// Its DataSet holds one table per connection name, and its DataTable points at the table
		/// last built by SetDataTable.
		/// </summary>
		private Data data = Data.Instance;
		private System.Windows.Forms.CheckBox c_Box_Path;
        private System.Windows.Forms.Label label_SelectEnc;
        private System.Windows.Forms.RadioButton rBtn_EUC;
        private System.Windows.Forms.RadioButton rBtn_ShiftJIS;
        private System.Windows.Forms.RadioButton rBtn_UTF8;
		private System.Windows.Forms.TabControl tabControl1;
		private System.Windows.Forms.TabPage tabPage1;
		private System.Windows.Forms.TabPage tabPage2;
		private System.Windows.Forms.TextBox tBox1_PortNum;
		private System.Windows.Forms.Label label7;
		/// <summary>
		/// Starts true because the designer button positions are the portrait ones that Portrait
		/// restores.
		/// </summary>
		bool portrait = true;
        public HostSetDialog()
        {
            InitializeComponent();
            is_new = true;
        }
        /// <summary>
        /// Rows are read by position, so indices 0 to 7 must stay in step with the Rows.Add order
        /// in CreateDataTable: Host, User, Pass, SavePath, LocalPath, ServerPath, Enc, PortNum.
        /// Each group sits in its own try, so a short or missing table only leaves the later
        /// controls at their designer defaults.
        /// </summary>
        public HostSetDialog(string TableName)
        {
            InitializeComponent();
            System.Data.DataTable table;
            try
            {
                table = data.DataSet.Tables[TableName];
                tBox_SetName.Text = TableName;
            }
            catch
            {
                Form1.form1.Append_tbox_Show("DataTableをセットできませんでした" + "\r\n");
                // Even after a failed load the dialog counts as editing, so OK takes the replace
                // path.
                is_new = false;
                return;
            }
            try
            {
                tBox_Host.Text = table.Rows[0]["Value"].ToString();
                tBox_User.Text = table.Rows[1]["Value"].ToString();
                tBox_Pass.Text = table.Rows[2]["Value"].ToString();
            }catch{}
			try{
                // Only the exact string "1" checks the box; CreateDataTable writes "1" or "0".
                if (table.Rows[3]["Value"].ToString().Equals("1"))
				{
					c_Box_Path.Checked = true;
				}
			}catch{}
            try
            {
                tBox_LocalPath.Text = table.Rows[4]["Value"].ToString();
                tBox_ServerPath.Text = table.Rows[5]["Value"].ToString();

            }catch{}
            try
            {
                // Any value other than "EUC" or "UTF8", including the "Shift_JIS" that
                // CreateDataTable writes, selects Shift_JIS.
                if (table.Rows[6]["Value"].ToString().Equals("EUC"))
                {
                    rBtn_EUC.Checked = true;
                }
                else if (table.Rows[6]["Value"].ToString().Equals("UTF8"))
                {
                    rBtn_UTF8.Checked = true;
                }
                else
                {
                    rBtn_ShiftJIS.Checked = true;
                }
            }catch{}
			try{
				// A table without an eighth row leaves the designer default of "21".
				tBox1_PortNum.Text = table.Rows[7]["Value"].ToString();
			}catch{}
            is_new = false;
        }
        
        #region button
        /// <summary>
        /// Name, host and user must be non-empty, while the password, paths and port may be empty.
        /// The first failing check shows a message and keeps the dialog open.
        /// </summary>
        private void btn_Set_Ok_Click(object sender, System.EventArgs e)
        {
            if (tBox_SetName.Text.Equals(string.Empty))
            {
                System.Windows.Forms.MessageBox.Show("接続名を入力してください");
                return;
            }
            if (tBox_Host.Text.Equals(string.Empty))
            {
                System.Windows.Forms.MessageBox.Show("ホスト名を入力してください");
                return;
            }
            if (tBox_User.Text.Equals(string.Empty))
            {
                System.Windows.Forms.MessageBox.Show("ユーザー名を入力してください");
                return;
            }
            // Local paths are stored with backslashes, so "a/b" is saved as "a\b".
            tBox_LocalPath.Text = tBox_LocalPath.Text.Replace("/", "\\");
			// Any text Int32.Parse rejects, such as "" or "ftp", becomes "21". A negative number
			// such as "-5" passes unchanged.
			if(!JudgTextNum(tBox1_PortNum.Text))
			{
				tBox1_PortNum.Text = "21";
			}

            if (is_new)
            {
                // A new entry whose name matches an existing table replaces it only after the user
                // confirms. Cancel returns with nothing changed and the dialog still open.
                foreach (System.Data.DataTable i in data.DataSet.Tables)
                {
                    if (tBox_SetName.Text.Equals(i.TableName))
                    {
                        if (System.Windows.Forms.MessageBox.Show(i.TableName + "\r\n" +
                            "同じ接続名が存在します" + "\r\n" + "設定を上書きしてもよろしいですか？",
                            "上書きの確認", MessageBoxButtons.OKCancel,
                            MessageBoxIcon.Question, MessageBoxDefaultButton.Button1)
                            == System.Windows.Forms.DialogResult.OK)
                        {
                            // The old table must be removed first because DataTableCollection.Add
                            // in SetDataTable throws for a name already present. The break leaves
                            // the loop before the changed collection is enumerated again.
                            data.DataSet.Tables.Remove(i.TableName);
                            break;
                        }
                        else { return; }
                    }
                }
                CreateDataTable();
            }
            else
            {
                // When editing, the name may match only the entry selected in the main form's
                // combo box, which is the entry being edited. A clash with any other table is
                // refused.
                foreach (System.Data.DataTable i in data.DataSet.Tables)
                {
                    if (tBox_SetName.Text.Equals(i.TableName))
                    {
                        {
                            if (!Form1.form1.cBox_SetName.SelectedItem.ToString().Equals(i.TableName))
                            {
                                System.Windows.Forms.MessageBox.Show("同じ接続名が存在します");
                                return;
                            }
                        }
                    }
                }
                // The edited entry is removed under its selected name and then rebuilt, so a
                // renamed entry leaves no table under its old name.
                data.DataSet.Tables.Remove(Form1.form1.cBox_SetName.SelectedItem.ToString());
                CreateDataTable();
            }
            Close();
        }

        /// <summary>
        /// The dialog closes through the button's DialogResult of No set in InitializeComponent,
        /// not through this handler, and no settings are written.
        /// </summary>
        private void btn_Set_Cancel_Click(object sender, System.EventArgs e)
        {

        }
        #endregion
        #region txtbox
        private void HostSetDialog_Load(object sender, System.EventArgs e)
        {

        }

        /// <summary>
        /// Both columns hold strings, so the port and the check box state are stored as text.
        /// </summary>
        private void SetDataTable(string SetName)
        {
            data.DataTable = null;
            data.DataTable = data.DataSet.Tables.Add(SetName);
            data.DataTable.Columns.Add("ItemName", System.Type.GetType("System.String"));
            data.DataTable.Columns.Add("Value", System.Type.GetType("System.String"));
        }

        /// <summary>
        /// The order of these Rows.Add calls fixes the row indices that the loading constructor
        /// reads.
        /// </summary>
        private void CreateDataTable()
        {
            SetDataTable(tBox_SetName.Text);
            data.DataTable.Rows.Add("Host", tBox_Host.Text);
            data.DataTable.Rows.Add("User", tBox_User.Text);
            data.DataTable.Rows.Add("Pass", tBox_Pass.Text);
            string string_temp;
            if (c_Box_Path.Checked)
            {
                string_temp = "1";
            }
            else
            {
                string_temp = "0";
            }
            data.DataTable.Rows.Add("SavePath", string_temp);
            data.DataTable.Rows.Add("LocalPath", tBox_LocalPath.Text);
            data.DataTable.Rows.Add("ServerPath", tBox_ServerPath.Text);
            if (rBtn_EUC.Checked)
            {
                string_temp = "EUC";
            }
            else if (rBtn_UTF8.Checked)
            {
                string_temp = "UTF8";
            }
            else
            {
                string_temp = "Shift_JIS";
            }
            data.DataTable.Rows.Add("Enc", string_temp);
			data.DataTable.Rows.Add("PortNum",tBox1_PortNum.Text);
        }

		/// <summary>
		/// InitializeComponent wires this same pattern to the host, user, local path, server path
		/// and port boxes; the name and password boxes get no such handler.
		/// </summary>
		private void tBox_Host_GotFocus(object sender, EventArgs e)
		{
			Dll dll = new Dll();
			dll.ChangeIME();
		}
		private void tBox_User_GotFocus(object sender, EventArgs e)
		{
			Dll dll = new Dll();
			dll.ChangeIME();
		}
		private void tBox_LocalPath_GotFocus(object sender, EventArgs e)
		{
			Dll dll = new Dll();
			dll.ChangeIME();
		}
		private void tBox_ServerPath_GotFocus(object sender, EventArgs e)
		{
			Dll dll = new Dll();
			dll.ChangeIME();
		}
		private void tBox1_PortNum_GotFocus(object sender, EventArgs e)
		{
			Dll dll = new Dll();
			dll.ChangeIME();
		}
		
		/// <summary>
		/// Parses only to test the text and discards the number.
		/// </summary>
		private bool JudgTextNum(string text)
		{
			try
			{
				Int32.Parse(text);
				return true;
			}
			catch
			{
				return false;
			}
		}
		#endregion

        /// <summary>
        /// Switches layout only when the primary screen's shape disagrees with the current flag.
        /// For example, a 240 by 320 screen while in landscape calls Portrait, and a square screen
        /// changes nothing.
        /// </summary>
        private void HostSetDialog_Resize(object sender, EventArgs e)
        {
			if(!portrait)
			{
				Rectangle rect = Screen.PrimaryScreen.Bounds;
				if(rect.Height > Screen.PrimaryScreen.Bounds.Width)
				{
					Portrait();
				}
			}
			if(portrait)
			{
				Rectangle rect = Screen.PrimaryScreen.Bounds;
				if(rect.Height < Screen.PrimaryScreen.Bounds.Width)
				{
					Landscape();
				}
			}
        }
        
        private void Portrait()
        {
            btn_Set_Cancel.Location = new Point(59,219);
            btn_Set_Ok.Location = new Point(3,219);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            portrait = true;
        }
        
        /// <summary>
        /// Moves both buttons to x 256, to the right of the 240-pixel-wide tab control instead of
        /// below it.
        /// </summary>
        private void Landscape()
        {
            btn_Set_Cancel.Location = new Point(59+197,145);
            btn_Set_Ok.Location = new Point(256,120);
            AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            portrait = false;
        }

        #region Windows フォーム デザイナで生成されたコード 
        /// <summary>
        /// 使用されているリソースに後処理を実行します。
        /// </summary>
        protected override void Dispose(bool disposing)
        {
            if (disposing)
            {
                if (components != null)
                {
                    components.Dispose();
                }
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// デザイナ サポートに必要なメソッドです。このメソッドの内容を
        /// コード エディタで変更しないでください。
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.tBox_SetName = new System.Windows.Forms.TextBox();
            this.label2 = new System.Windows.Forms.Label();
            this.tBox_Host = new System.Windows.Forms.TextBox();
            this.tBox_User = new System.Windows.Forms.TextBox();
            this.tBox_Pass = new System.Windows.Forms.TextBox();
            this.label3 = new System.Windows.Forms.Label();
            this.label4 = new System.Windows.Forms.Label();
            this.btn_Set_Cancel = new System.Windows.Forms.Button();
            this.btn_Set_Ok = new System.Windows.Forms.Button();
            this.label5 = new System.Windows.Forms.Label();
            this.tBox_LocalPath = new System.Windows.Forms.TextBox();
            this.label6 = new System.Windows.Forms.Label();
            this.tBox_ServerPath = new System.Windows.Forms.TextBox();
            this.c_Box_Path = new System.Windows.Forms.CheckBox();
            this.label_SelectEnc = new System.Windows.Forms.Label();
            this.rBtn_EUC = new System.Windows.Forms.RadioButton();
            this.rBtn_ShiftJIS = new System.Windows.Forms.RadioButton();
            this.rBtn_UTF8 = new System.Windows.Forms.RadioButton();
            this.tabControl1 = new System.Windows.Forms.TabControl();
            this.tabPage1 = new System.Windows.Forms.TabPage();
            this.tabPage2 = new System.Windows.Forms.TabPage();
            this.tBox1_PortNum = new System.Windows.Forms.TextBox();
            this.label7 = new System.Windows.Forms.Label();
            this.tabControl1.SuspendLayout();
            this.tabPage1.SuspendLayout();
            this.tabPage2.SuspendLayout();
            this.SuspendLayout();
            // label1
            this.label1.Location = new System.Drawing.Point(2, 7);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(45, 17);
            this.label1.Text = "接続名";
            this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // tBox_SetName
            this.tBox_SetName.Location = new System.Drawing.Point(53, 3);
            this.tBox_SetName.Name = "tBox_SetName";
            this.tBox_SetName.Size = new System.Drawing.Size(171, 21);
            this.tBox_SetName.TabIndex = 3;
            // label2
            this.label2.Location = new System.Drawing.Point(2, 34);
            this.label2.Name = "label2";
            this.label2.Size = new System.Drawing.Size(45, 17);
            this.label2.Text = "Host";
            this.label2.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // tBox_Host
            this.tBox_Host.Location = new System.Drawing.Point(53, 30);
            this.tBox_Host.Name = "tBox_Host";
            this.tBox_Host.Size = new System.Drawing.Size(171, 21);
            this.tBox_Host.TabIndex = 8;
			tBox_Host.GotFocus += new EventHandler(tBox_Host_GotFocus);
            // tBox_User
            this.tBox_User.Location = new System.Drawing.Point(53, 57);
            this.tBox_User.Name = "tBox_User";
            this.tBox_User.Size = new System.Drawing.Size(62, 21);
            this.tBox_User.TabIndex = 9;
			tBox_User.GotFocus += new EventHandler(tBox_User_GotFocus);
            // tBox_Pass
            this.tBox_Pass.Location = new System.Drawing.Point(160, 57);
            this.tBox_Pass.Name = "tBox_Pass";
            this.tBox_Pass.PasswordChar = '*';
            this.tBox_Pass.Size = new System.Drawing.Size(64, 21);
            this.tBox_Pass.TabIndex = 10;
            // label3
            this.label3.Location = new System.Drawing.Point(2, 61);
            this.label3.Name = "label3";
            this.label3.Size = new System.Drawing.Size(45, 17);
            this.label3.Text = "User";
            this.label3.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // label4
            this.label4.Location = new System.Drawing.Point(121, 61);
            this.label4.Name = "label4";
            this.label4.Size = new System.Drawing.Size(36, 17);
            this.label4.Text = "Pass";
            this.label4.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // btn_Set_Cancel
            this.btn_Set_Cancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btn_Set_Cancel.Location = new System.Drawing.Point(59, 219);
            this.btn_Set_Cancel.Name = "btn_Set_Cancel";
            this.btn_Set_Cancel.Size = new System.Drawing.Size(50, 18);
            this.btn_Set_Cancel.TabIndex = 15;
            this.btn_Set_Cancel.Text = "Cancel";
            this.btn_Set_Cancel.Click += new System.EventHandler(this.btn_Set_Cancel_Click);
            // btn_Set_Ok
            this.btn_Set_Ok.Location = new System.Drawing.Point(3, 219);
            this.btn_Set_Ok.Name = "btn_Set_Ok";
            this.btn_Set_Ok.Size = new System.Drawing.Size(50, 18);
            this.btn_Set_Ok.TabIndex = 16;
            this.btn_Set_Ok.Text = "OK";
            this.btn_Set_Ok.Click += new System.EventHandler(this.btn_Set_Ok_Click);
            // label5
            this.label5.Location = new System.Drawing.Point(2, 114);
            this.label5.Name = "label5";
            this.label5.Size = new System.Drawing.Size(45, 17);
            this.label5.Text = "Local";
            this.label5.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // tBox_LocalPath
            this.tBox_LocalPath.Location = new System.Drawing.Point(53, 110);
            this.tBox_LocalPath.Name = "tBox_LocalPath";
            this.tBox_LocalPath.Size = new System.Drawing.Size(171, 21);
            this.tBox_LocalPath.TabIndex = 22;
			tBox_LocalPath.GotFocus += new EventHandler(tBox_LocalPath_GotFocus);
            // label6
            this.label6.Location = new System.Drawing.Point(2, 141);
            this.label6.Name = "label6";
            this.label6.Size = new System.Drawing.Size(45, 17);
            this.label6.Text = "Server";
            this.label6.TextAlign = System.Drawing.ContentAlignment.TopCenter;
            // tBox_ServerPath
            this.tBox_ServerPath.Location = new System.Drawing.Point(53, 137);
            this.tBox_ServerPath.Name = "tBox_ServerPath";
            this.tBox_ServerPath.Size = new System.Drawing.Size(171, 21);
            this.tBox_ServerPath.TabIndex = 25;
			tBox_ServerPath.GotFocus += new EventHandler(tBox_ServerPath_GotFocus);
            // c_Box_Path
            this.c_Box_Path.Location = new System.Drawing.Point(2, 84);
            this.c_Box_Path.Name = "c_Box_Path";
            this.c_Box_Path.Size = new System.Drawing.Size(233, 20);
            this.c_Box_Path.TabIndex = 27;
            this.c_Box_Path.Text = "最後にアクセスしたフォルダを記憶する";
            // label_SelectEnc
            this.label_SelectEnc.Location = new System.Drawing.Point(7, 4);
            this.label_SelectEnc.Name = "label_SelectEnc";
            this.label_SelectEnc.Size = new System.Drawing.Size(193, 16);
            this.label_SelectEnc.Text = "サーバーで使用している文字コード";
            // rBtn_EUC
            this.rBtn_EUC.Location = new System.Drawing.Point(7, 49);
            this.rBtn_EUC.Name = "rBtn_EUC";
            this.rBtn_EUC.Size = new System.Drawing.Size(60, 20);
            this.rBtn_EUC.TabIndex = 29;
            this.rBtn_EUC.TabStop = false;
            this.rBtn_EUC.Text = "EUC";
            // rBtn_ShiftJIS
            this.rBtn_ShiftJIS.Checked = true;
            this.rBtn_ShiftJIS.Location = new System.Drawing.Point(6, 23);
            this.rBtn_ShiftJIS.Name = "rBtn_ShiftJIS";
            this.rBtn_ShiftJIS.Size = new System.Drawing.Size(75, 20);
            this.rBtn_ShiftJIS.TabIndex = 30;
            this.rBtn_ShiftJIS.Text = "Shift_JIS";
            // rBtn_UTF8
            this.rBtn_UTF8.Location = new System.Drawing.Point(7, 75);
            this.rBtn_UTF8.Name = "rBtn_UTF8";
            this.rBtn_UTF8.Size = new System.Drawing.Size(64, 20);
            this.rBtn_UTF8.TabIndex = 31;
            this.rBtn_UTF8.TabStop = false;
            this.rBtn_UTF8.Text = "UTF8";
			// tabControl1
			// 
			this.tabControl1.Controls.Add(this.tabPage1);
			this.tabControl1.Controls.Add(this.tabPage2);
			this.tabControl1.Dock = System.Windows.Forms.DockStyle.None;
			this.tabControl1.Location = new System.Drawing.Point(0, 0);
			this.tabControl1.Name = "tabControl1";
			this.tabControl1.SelectedIndex = 0;
			this.tabControl1.Size = new System.Drawing.Size(240, 188);
			this.tabControl1.TabIndex = 39;
			// 
			// tabPage1
			// 
			this.tabPage1.Controls.Add(this.tBox_SetName);
			this.tabPage1.Controls.Add(this.label1);
			this.tabPage1.Controls.Add(this.label2);
			this.tabPage1.Controls.Add(this.tBox_Host);
			this.tabPage1.Controls.Add(this.tBox_User);
			this.tabPage1.Controls.Add(this.c_Box_Path);
			this.tabPage1.Controls.Add(this.tBox_Pass);
			this.tabPage1.Controls.Add(this.label6);
			this.tabPage1.Controls.Add(this.label3);
			this.tabPage1.Controls.Add(this.tBox_ServerPath);
			this.tabPage1.Controls.Add(this.label4);
			this.tabPage1.Controls.Add(this.label5);
			this.tabPage1.Controls.Add(this.tBox_LocalPath);
			this.tabPage1.Location = new System.Drawing.Point(0, 0);
			this.tabPage1.Name = "tabPage1";
			this.tabPage1.Size = new System.Drawing.Size(240, 165);
			this.tabPage1.Text = "基本設定";
			// 
			// tabPage2
			// 
			this.tabPage2.Controls.Add(this.tBox1_PortNum);
			this.tabPage2.Controls.Add(this.label7);
			this.tabPage2.Controls.Add(this.label_SelectEnc);
			this.tabPage2.Controls.Add(this.rBtn_UTF8);
			this.tabPage2.Controls.Add(this.rBtn_EUC);
			this.tabPage2.Controls.Add(this.rBtn_ShiftJIS);
			this.tabPage2.Location = new System.Drawing.Point(0, 0);
			this.tabPage2.Name = "tabPage2";
			this.tabPage2.Size = new System.Drawing.Size(232, 162);
			this.tabPage2.Text = "文字コード・ポート";
			// 
			// tBox1_PortNum
			// 
			this.tBox1_PortNum.Location = new System.Drawing.Point(7, 133);
			this.tBox1_PortNum.Name = "tBox1_PortNum";
			this.tBox1_PortNum.Size = new System.Drawing.Size(46, 21);
			this.tBox1_PortNum.TabIndex = 34;
			this.tBox1_PortNum.Text = "21";
			tBox1_PortNum.GotFocus += new EventHandler(tBox1_PortNum_GotFocus);
			// 
			// label7
			// 
			this.label7.Location = new System.Drawing.Point(7, 113);
			this.label7.Name = "label7";
			this.label7.Size = new System.Drawing.Size(193, 17);
			this.label7.Text = "ポート番号(通常は21)";
            // 
            // HostSetDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
            this.ClientSize = new System.Drawing.Size(240, 268);
            this.ControlBox = false;
			this.Controls.Add(this.tabControl1);
            this.Controls.Add(this.btn_Set_Ok);
            this.Controls.Add(this.btn_Set_Cancel);
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "HostSetDialog";
            this.Text = "接続設定";
            this.Resize += new System.EventHandler(this.HostSetDialog_Resize);
            this.Load += new System.EventHandler(this.HostSetDialog_Load);
			this.tabControl1.ResumeLayout(false);
			this.tabPage1.ResumeLayout(false);
			this.tabPage2.ResumeLayout(false);
			this.ResumeLayout(false);

        }
        #endregion
    }
}
