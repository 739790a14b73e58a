/*
 * Shows a borderless progress box with a main message, a progress line, a bar and a Cancel button,
 * driven from the caller's own loop on the UI thread. The seven-argument Show stores the settings,
 * draws once through UpdateDialog and pumps messages. The caller then sets ProgressValue, which
 * redraws only after a step's worth of progress, and polls boolCancel to learn whether Cancel was
 * pressed.
 */
using System.Drawing;
using System.ComponentModel;
using System.Windows.Forms;

namespace SyncFTP
{
	/// <summary>
	/// WorkDialog の概要の説明です。
	/// </summary>
	public class WorkDialog : System.Windows.Forms.Form
	{
		public enum ProgressMsgOption { Percent, Fraction, None };
		/// <summary>
		/// Set by the Cancel button and never cleared in this class, so a dialog reused after
		/// cancelling still reports it.
		/// </summary>
		bool _cancel;
		int _progressStepValue;		//ステップ表示数
		int _progressValueTemp;		//現在の値格納
		ProgressMsgOption _selctOptionValue;
		string _progressMsg;
		int _progressValuePercent;
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.Label label_MainMsg;
		private System.Windows.Forms.Label label_ProgressMsg;
		private System.Windows.Forms.ProgressBar progressBar1;
		private System.Windows.Forms.Button btn_Cancel;

		protected override void Dispose( bool disposing )
		{
			if(disposing && components != null)
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}
		
		#region  Windows フォーム デザイナで生成されたコード 
		private void InitializeComponent()
		{
			this.label_MainMsg = new System.Windows.Forms.Label();
			this.label_ProgressMsg = new System.Windows.Forms.Label();
			this.progressBar1 = new System.Windows.Forms.ProgressBar();
			this.btn_Cancel = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// label_MainMsg
			this.label_MainMsg.Location = new System.Drawing.Point(3, 13);
			this.label_MainMsg.Name = "label_MainMsg";
			this.label_MainMsg.Size = new System.Drawing.Size(164, 20);
			this.label_MainMsg.Text = "label1";
			this.label_MainMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// label_ProgressMsg
			this.label_ProgressMsg.Location = new System.Drawing.Point(3, 33);
			this.label_ProgressMsg.Name = "label_ProgressMsg";
			this.label_ProgressMsg.Size = new System.Drawing.Size(164, 20);
			this.label_ProgressMsg.Text = "label2";
			this.label_ProgressMsg.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// progressBar1
			this.progressBar1.Location = new System.Drawing.Point(3, 56);
			this.progressBar1.Name = "progressBar1";
			this.progressBar1.Size = new System.Drawing.Size(164, 20);
			// btn_Cancel
			this.btn_Cancel.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.btn_Cancel.Location = new System.Drawing.Point(55, 82);
			this.btn_Cancel.Name = "btn_Cancel";
			this.btn_Cancel.Size = new System.Drawing.Size(71, 17);
			this.btn_Cancel.TabIndex = 3;
			this.btn_Cancel.Text = "Cancel";
			this.btn_Cancel.Click += new System.EventHandler(this.btn_Cancel_Click);
			// WorkDialog
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.AutoScroll = true;
			this.BackColor = System.Drawing.SystemColors.Info;
			this.ClientSize = new System.Drawing.Size(177, 107);
			this.ControlBox = false;
			this.Controls.Add(this.btn_Cancel);
			this.Controls.Add(this.progressBar1);
			this.Controls.Add(this.label_ProgressMsg);
			this.Controls.Add(this.label_MainMsg);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Location = new System.Drawing.Point(30,30);
			this.Name = "WorkDialog";
			this.ResumeLayout(false);
		
		}
		#endregion
		
		public WorkDialog()
		{
			InitializeComponent();
		}
		/// <summary>
		/// This and the parameterless Show do nothing; only the seven-argument Show displays the
		/// form.
		/// </summary>
		public void ShowDialog()
		{
		}
		public new void Show()
		{

		}
		public void Show( ProgressMsgOption ProgressOption, string mainMag , string progressMsg , int progressMaxValue , int progressMinValue , int progressValue , int progressStepValue )
		{
			_selctOptionValue = ProgressOption;
			label_MainMsg.Text = mainMag;
			_progressMsg = progressMsg;
			// The maximum is set before the minimum because ProgressMinValue resets to 0 any
			// minimum above the current Maximum. With an old maximum of 100, a new range of 200 to
			// 300 keeps its 200 only in this order.
			this.ProgressMaxValue = progressMaxValue;
			this.ProgressMinValue = progressMinValue;
			_progressValueTemp = progressValue;
			_progressStepValue = progressStepValue;
			
			UpdateDialog();
			
			base.Show();
			// Pumps pending messages so the form paints while the caller keeps the UI thread busy.
			System.Windows.Forms.Application.DoEvents();
		}

		private void UpdateDialog()
		{
			try
			{
				switch(_selctOptionValue )
				{
				case ProgressMsgOption.Percent:
					// Integer percent of the range from the minimum, e.g. 37 of 0 to 120 gives 30%. An
					// empty range or a value outside the bar's range throws, the empty catch swallows
					// it, and the display stays as it was.
					_progressValuePercent = ( ((_progressValueTemp-progressBar1.Minimum)*100)/(progressBar1.Maximum-progressBar1.Minimum));
					label_ProgressMsg.Text = _progressValuePercent.ToString() + "% " + _progressMsg;
					progressBar1.Value = _progressValueTemp;
					System.Windows.Forms.Application.DoEvents();		//上記のメッセージを表示第一
					break;
				case ProgressMsgOption.Fraction:
					// Shows the raw count against the maximum, for example "37 / 120 ", ignoring
					// both the minimum and the progress message.
					label_ProgressMsg.Text = _progressValueTemp.ToString() + " / " + progressBar1.Maximum.ToString() + " ";
					progressBar1.Value = _progressValueTemp;
					System.Windows.Forms.Application.DoEvents();		//上記のメッセージを表示第一
					break;
				case ProgressMsgOption.None:
					progressBar1.Value = _progressValueTemp;
					System.Windows.Forms.Application.DoEvents();		//上記のメッセージを表示第一
					break;
				}
			}
			catch 
			{}
		}
		

		#region プロパティ
		public string MainMsg
		{
			set
			{
				this.label_MainMsg.Text = value;
			}
		}
		public string ProgressMsg
		{
			set
			{
				this._progressMsg = value;
			}
		}
		public int ProgressMaxValue
		{
			set
			{
				//エラーチェック
				if ( value < 0 )
				{
					// A negative maximum is replaced by 100.
					this.progressBar1.Maximum = 100;
				}
				else
				{
					this.progressBar1.Maximum = value;
				}
			}
			get
			{
				return this.progressBar1.Maximum;
			}
		}

		public int ProgressMinValue
		{
			set
			{
				//デフォルトは０,上限値＞下限値になりうる異常値がきてたらデフォルトで置き換え
				if ( value < 0 || value > this.progressBar1.Maximum )
				{
					this.progressBar1.Minimum = 0;
				}
				else
				{
					this.progressBar1.Minimum = value;
				}
			}
			get
			{
				return this.progressBar1.Minimum;
			}
		}

		public int ProgressValue
		{
			set
			{
				_progressValueTemp = value;
                // Redraws only when the rise since the shown value is at least the step. With step
                // 10 and the bar at 50, a value of 55 does not redraw and 70 does.
                if ((_progressValueTemp - progressBar1.Value) >= _progressStepValue)
                    UpdateDialog();
			}
			// Returns the last value set, which can be ahead of the bar when no redraw happened.
			get
			{
				return this._progressValueTemp;
			}
		}
		public bool boolCancel
		{
			get
			{
				return this._cancel;
			}
		}

		#endregion

		private void btn_Cancel_Click(object sender, System.EventArgs e)
		{
			_cancel = true;
		}
	}
}
