/*
 * Borderless prompt that collects one line of text for creating a folder, renaming a folder or
 * file, or changing permissions. The constructor builds the controls and then relabels them for
 * the requested mode. OK copies the text into the shared Data.Instance.InputDialogRes and closes,
 * while an empty box only shows a reminder and keeps the form open. Cancel closes without touching
 * InputDialogRes, so the result travels back through that shared property rather than a return
 * value.
 */
using System;
using System.Windows.Forms;
using System.Drawing;

namespace SyncFTP
{
    public class InputDialog : System.Windows.Forms.Form
    {
        private System.ComponentModel.IContainer components = null;
        private System.Windows.Forms.MainMenu mainMenu1;
        private System.Windows.Forms.Button btn_cancel;
        private System.Windows.Forms.Button btn_ok;
        private System.Windows.Forms.Label label1;
        private System.Windows.Forms.TextBox tBox_InputName;

        protected override void Dispose(bool disposing)
        {
            if (disposing && (components != null))
            {
                components.Dispose();
            }
            base.Dispose(disposing);
        }

        /// <summary>
        /// Lays out the label above the text box and OK to the left of Cancel, with no border or
        /// control box; Cancel carries DialogResult.No, so under ShowDialog clicking it also ends
        /// the dialog with that result.
        /// </summary>
        private void InitializeComponent()
        {
            this.mainMenu1 = new System.Windows.Forms.MainMenu();
            this.label1 = new System.Windows.Forms.Label();
            this.tBox_InputName = new System.Windows.Forms.TextBox();
            this.btn_cancel = new System.Windows.Forms.Button();
            this.btn_ok = new System.Windows.Forms.Button();
            this.SuspendLayout();
            // 
            // label1
            // 
            this.label1.Location = new System.Drawing.Point(3, 11);
            this.label1.Name = "label1";
            this.label1.Size = new System.Drawing.Size(222, 19);
            // 
            // tBox_InputName
            // 
            this.tBox_InputName.Location = new System.Drawing.Point(3, 33);
            this.tBox_InputName.Name = "tBox_InputName";
            this.tBox_InputName.Size = new System.Drawing.Size(222, 21);
            this.tBox_InputName.TabIndex = 1;
            this.tBox_InputName.GotFocus += new System.EventHandler(this.tBox_InputName_GotFocus);
            // 
            // btn_cancel
            // 
            this.btn_cancel.DialogResult = System.Windows.Forms.DialogResult.No;
            this.btn_cancel.Location = new System.Drawing.Point(63, 60);
            this.btn_cancel.Name = "btn_cancel";
            this.btn_cancel.Size = new System.Drawing.Size(54, 19);
            this.btn_cancel.TabIndex = 2;
            this.btn_cancel.Text = "Cancel";
            this.btn_cancel.Click += new System.EventHandler(this.btn_cancel_Click);
            // 
            // btn_ok
            // 
            this.btn_ok.Location = new System.Drawing.Point(3, 60);
            this.btn_ok.Name = "btn_ok";
            this.btn_ok.Size = new System.Drawing.Size(54, 19);
            this.btn_ok.TabIndex = 3;
            this.btn_ok.Text = "OK";
            this.btn_ok.Click += new System.EventHandler(this.btn_ok_Click);
            // 
            // InputDialog
            // 
            this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
            this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
            this.AutoScroll = true;
            this.BackColor = System.Drawing.SystemColors.Info;
            this.ClientSize = new System.Drawing.Size(234, 99);
            this.ControlBox = false;
            this.Controls.Add(this.btn_ok);
            this.Controls.Add(this.btn_cancel);
            this.Controls.Add(this.tBox_InputName);
            this.Controls.Add(this.label1);
            this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
            this.Menu = this.mainMenu1;
            this.MinimizeBox = false;
            this.Name = "InputDialog";
            this.ResumeLayout(false);
        }

        /// <summary>
        /// Shared settings object; only InputDialogRes is written here.
        /// </summary>
        private Data data = Data.Instance;
        /// <summary>
        /// Reminder shown when OK is pressed with an empty box; filled in by DialogFormChange.
        /// </summary>
        private string MessageBoxText = "";
        /// <summary>
        /// InitializeComponent must run first, because DialogFormChange writes to the controls it
        /// creates.
        /// </summary>
        public InputDialog(int i,string item)
        {
            InitializeComponent();
            DialogFormChange(i,item);
        }

        private void btn_ok_Click(object sender, EventArgs e)
        {
            // Only an exactly empty string is rejected; text such as a single space passes through
            // as the result.
            if(tBox_InputName.Text.Equals(String.Empty))
            {
                MessageBox.Show(MessageBoxText);
            }
            else
            {
                data.InputDialogRes = tBox_InputName.Text;
                // The text is stored before Close so it is already in place when the form goes
                // away.
                Close();
            }            
        }
        private void btn_cancel_Click(object sender, EventArgs e)
        {
            Close();
        }
        /// <summary>
        /// フォームの変更
        /// </summary>
        /// <param name="i">0:フォルダ作成、1:名前変更(フォルダ)</param>
        private void DialogFormChange(int i,string item)
        {
            if(i==1)
            {
                this.Text = "フォルダ名変更";
                this.label1.Text = "変更するフォルダ名を入力してください";
                this.tBox_InputName.Text = item;
                this.tBox_InputName.SelectAll();
                MessageBoxText = "フォルダ名を入力してください";

            }
            else if (i == 2)
            {
                this.Text = "ファイル名変更";
                this.label1.Text = "変更するファイル名を入力してください";
                this.tBox_InputName.Text = item;
                this.tBox_InputName.SelectAll();
                MessageBoxText = "ファイル名を入力してください";

            }
            else if (i == 3)
            {
                this.Text = "パーミッション変更";
                this.label1.Text = "変更する値を入力してください(半角数字のみ)";
                this.tBox_InputName.Text = item;
                this.tBox_InputName.SelectAll();
                MessageBoxText = "値を入力してください";

            }
            else
            {
                this.Text = "フォルダ作成";
                this.label1.Text = "作成するフォルダ名を入力してください";
                MessageBoxText = "フォルダ名を入力してください";
            }
        }

        /// <summary>
        /// Runs each time the text box gains focus, so every return to the box resets the IME to
        /// alphanumeric input.
        /// </summary>
        private void tBox_InputName_GotFocus(object sender, EventArgs e)
        {
            Dll dll = new Dll();
            dll.ChangeIME();
        }


    }
}
