/*
 * Collects image files into a list and converts each one into a one-page PDF, optionally deleting
 * the source images afterwards. The list box is the work list: it is filled either from several
 * picked files or from every matching file in one folder. The batch button then builds a target
 * name per entry, either next to the source or in a chosen folder, and sends the file down one of
 * two routes. The iTextSharp route fits the image to an A4 page and reports failure; the PdfSharp
 * route draws it unscaled. Two one-second timers keep the status bar clock and elapsed time
 * current and animate the notice label.
 */
using System;
using System.IO;
using System.Drawing;
using System.Windows.Forms;
using System.ComponentModel;

namespace ImageToPdf {
	/// <summary>
	/// Form_Converter 的摘要说明。
	/// </summary>
	public class Form_Converter : System.Windows.Forms.Form
	{
		private System.Windows.Forms.GroupBox groupBox1;
		private System.Windows.Forms.GroupBox groupBox2;
		private System.Windows.Forms.GroupBox groupBox3;

		private int record_seconds=0;//用于记录时间
		/// <summary>
		/// Running batch percentage; reset to 0 at the start of a batch and raised by 100 divided
		/// by the list count after each file.
		/// </summary>
		private long record_percentage = 0;

		private System.Windows.Forms.TextBox txtselect;
		private System.Windows.Forms.CheckBox cb_select_file;
		private System.Windows.Forms.Button bt_select_file;
		private System.Windows.Forms.ListBox listBox1;
		private System.Windows.Forms.Button bt_store_path;
		private System.Windows.Forms.TextBox txt_store_path;
		private System.Windows.Forms.CheckBox cb_store_path;
		private System.Windows.Forms.Button bt_batch_conver;
		
		private System.Windows.Forms.StatusStrip statusStrip1;
		private System.Windows.Forms.Button bt_exit;
		private System.Windows.Forms.Timer timer1;
		private System.ComponentModel.IContainer components = null;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel1;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel3;
		private string strextensionfile = null;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel4;
		private System.Windows.Forms.Label lbl_one;
		private System.Windows.Forms.Timer timer2;
		private System.Windows.Forms.ToolStripStatusLabel toolStripStatusLabel5;
		private System.Windows.Forms.CheckBox cbone_adaptive;
		/// <summary>
		/// Source image and target PDF of the entry the batch loop is on, set on each iteration
		/// before the conversion call.
		/// </summary>
		private string srcFile = null;
		private string destFile = null;


		// 覆盖窗体 Dispose。清理组件列表。
		protected override void Dispose(bool disposing)
		{
			if (disposing && (components != null))
			{
				components.Dispose();
			}
			base.Dispose(disposing);
		}

		#region Windows 窗体设计器生成的代码
		private void InitializeComponent()
		{
			this.components = new System.ComponentModel.Container();
			System.ComponentModel.ComponentResourceManager resources = new System.ComponentModel.ComponentResourceManager(typeof(Form_Converter));
			this.groupBox1 = new System.Windows.Forms.GroupBox();
			this.bt_store_path = new System.Windows.Forms.Button();
			this.txt_store_path = new System.Windows.Forms.TextBox();
			this.cb_store_path = new System.Windows.Forms.CheckBox();
			this.bt_select_file = new System.Windows.Forms.Button();
			this.txtselect = new System.Windows.Forms.TextBox();
			this.cb_select_file = new System.Windows.Forms.CheckBox();
			this.groupBox2 = new System.Windows.Forms.GroupBox();
			this.listBox1 = new System.Windows.Forms.ListBox();
			this.groupBox3 = new System.Windows.Forms.GroupBox();
			this.bt_batch_conver = new System.Windows.Forms.Button();
			this.cbone_adaptive = new System.Windows.Forms.CheckBox();
			this.lbl_one = new System.Windows.Forms.Label();
			this.bt_exit = new System.Windows.Forms.Button();
			this.statusStrip1 = new System.Windows.Forms.StatusStrip();
			this.toolStripStatusLabel1 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel2 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel3 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel4 = new System.Windows.Forms.ToolStripStatusLabel();
			this.toolStripStatusLabel5 = new System.Windows.Forms.ToolStripStatusLabel();
			this.timer1 = new System.Windows.Forms.Timer(this.components);
			this.timer2 = new System.Windows.Forms.Timer(this.components);
			this.groupBox1.SuspendLayout();
			this.groupBox2.SuspendLayout();
			this.groupBox3.SuspendLayout();
			this.statusStrip1.SuspendLayout();
			this.SuspendLayout();
			// 
			// groupBox1
			// 
			this.groupBox1.Controls.Add(this.bt_store_path);
			this.groupBox1.Controls.Add(this.txt_store_path);
			this.groupBox1.Controls.Add(this.cb_store_path);
			this.groupBox1.Controls.Add(this.bt_select_file);
			this.groupBox1.Controls.Add(this.txtselect);
			this.groupBox1.Controls.Add(this.cb_select_file);
			this.groupBox1.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox1.Location = new System.Drawing.Point(0, 0);
			this.groupBox1.Name = "groupBox1";
			this.groupBox1.Size = new System.Drawing.Size(544, 85);
			this.groupBox1.TabIndex = 0;
			this.groupBox1.TabStop = false;
			this.groupBox1.Text = "选择项";
			// 
			// bt_store_path
			// 
			this.bt_store_path.Location = new System.Drawing.Point(461, 51);
			this.bt_store_path.Name = "bt_store_path";
			this.bt_store_path.Size = new System.Drawing.Size(75, 23);
			this.bt_store_path.TabIndex = 5;
			this.bt_store_path.Text = "***";
			this.bt_store_path.UseVisualStyleBackColor = true;
			this.bt_store_path.Click += new System.EventHandler(this.bt_store_path_Click);
			// 
			// txt_store_path
			// 
			this.txt_store_path.Cursor = System.Windows.Forms.Cursors.Hand;
			this.txt_store_path.Location = new System.Drawing.Point(104, 51);
			this.txt_store_path.Name = "txt_store_path";
			this.txt_store_path.Size = new System.Drawing.Size(350, 21);
			this.txt_store_path.TabIndex = 4;
			this.txt_store_path.DoubleClick += new System.EventHandler(this.txt_store_path_DoubleClick);
			// 
			// cb_store_path
			// 
			this.cb_store_path.AutoSize = true;
			this.cb_store_path.Location = new System.Drawing.Point(12, 53);
			this.cb_store_path.Name = "cb_store_path";
			this.cb_store_path.Size = new System.Drawing.Size(84, 16);
			this.cb_store_path.TabIndex = 3;
			this.cb_store_path.Text = "存放路径：";
			this.cb_store_path.UseVisualStyleBackColor = true;
			this.cb_store_path.Click += new System.EventHandler(this.cb_store_path_Click);
			// 
			// bt_select_file
			// 
			this.bt_select_file.Location = new System.Drawing.Point(461, 16);
			this.bt_select_file.Name = "bt_select_file";
			this.bt_select_file.Size = new System.Drawing.Size(75, 23);
			this.bt_select_file.TabIndex = 2;
			this.bt_select_file.Text = "***";
			this.bt_select_file.UseVisualStyleBackColor = true;
			this.bt_select_file.Click += new System.EventHandler(this.bt_select_file_Click);
			// 
			// txtselect
			// 
			this.txtselect.Cursor = System.Windows.Forms.Cursors.Hand;
			this.txtselect.Location = new System.Drawing.Point(104, 18);
			this.txtselect.Name = "txtselect";
			this.txtselect.Size = new System.Drawing.Size(350, 21);
			this.txtselect.TabIndex = 1;
			this.txtselect.DoubleClick += new System.EventHandler(this.txtselect_DoubleClick);
			// 
			// cb_select_file
			// 
			this.cb_select_file.AutoSize = true;
			this.cb_select_file.Location = new System.Drawing.Point(12, 20);
			this.cb_select_file.Name = "cb_select_file";
			this.cb_select_file.Size = new System.Drawing.Size(84, 16);
			this.cb_select_file.TabIndex = 0;
			this.cb_select_file.Text = "选择文件：";
			this.cb_select_file.UseVisualStyleBackColor = true;
			this.cb_select_file.Click += new System.EventHandler(this.cb_select_file_Click);
			// 
			// groupBox2
			// 
			this.groupBox2.Controls.Add(this.listBox1);
			this.groupBox2.Dock = System.Windows.Forms.DockStyle.Top;
			this.groupBox2.Location = new System.Drawing.Point(0, 85);
			this.groupBox2.Name = "groupBox2";
			this.groupBox2.Size = new System.Drawing.Size(544, 164);
			this.groupBox2.TabIndex = 1;
			this.groupBox2.TabStop = false;
			this.groupBox2.Text = "显示区";
			// 
			// listBox1
			// 
			this.listBox1.BorderStyle = System.Windows.Forms.BorderStyle.FixedSingle;
			this.listBox1.Dock = System.Windows.Forms.DockStyle.Fill;
			this.listBox1.FormattingEnabled = true;
			this.listBox1.HorizontalScrollbar = true;
			this.listBox1.ItemHeight = 12;
			this.listBox1.Location = new System.Drawing.Point(3, 17);
			this.listBox1.Name = "listBox1";
			this.listBox1.Size = new System.Drawing.Size(538, 144);
			this.listBox1.TabIndex = 0;
			// 
			// groupBox3
			// 
			this.groupBox3.Controls.Add(this.bt_batch_conver);
			this.groupBox3.Controls.Add(this.cbone_adaptive);
			this.groupBox3.Controls.Add(this.lbl_one);
			this.groupBox3.Controls.Add(this.bt_exit);
			this.groupBox3.Controls.Add(this.statusStrip1);
			this.groupBox3.Dock = System.Windows.Forms.DockStyle.Fill;
			this.groupBox3.Location = new System.Drawing.Point(0, 249);
			this.groupBox3.Name = "groupBox3";
			this.groupBox3.Size = new System.Drawing.Size(544, 73);
			this.groupBox3.TabIndex = 2;
			this.groupBox3.TabStop = false;
			this.groupBox3.Text = "操作区";
			// 
			// bt_batch_conver
			// 
			this.bt_batch_conver.Location = new System.Drawing.Point(400, 19);
			this.bt_batch_conver.Name = "bt_batch_conver";
			this.bt_batch_conver.Size = new System.Drawing.Size(65, 23);
			this.bt_batch_conver.TabIndex = 0;
			this.bt_batch_conver.Text = "批量转换";
			this.bt_batch_conver.UseVisualStyleBackColor = true;
			this.bt_batch_conver.Click += new System.EventHandler(this.bt_batch_conver_Click);
			// 
			// cbone_adaptive
			// 
			this.cbone_adaptive.AutoSize = true;
			this.cbone_adaptive.Location = new System.Drawing.Point(316, 23);
			this.cbone_adaptive.Name = "cbone_adaptive";
			this.cbone_adaptive.Size = new System.Drawing.Size(84, 16);
			this.cbone_adaptive.TabIndex = 10;
			this.cbone_adaptive.Text = "自适应大小";
			this.cbone_adaptive.UseVisualStyleBackColor = true;
			// 
			// lbl_one
			// 
			this.lbl_one.Location = new System.Drawing.Point(9, 25);
			this.lbl_one.Name = "lbl_one";
			this.lbl_one.Size = new System.Drawing.Size(300, 12);
			this.lbl_one.TabIndex = 9;
			this.lbl_one.Text = "注意：参数参数参数参数参数参数参数参数参数参数参数";
			// 
			// bt_exit
			// 
			this.bt_exit.Location = new System.Drawing.Point(471, 19);
			this.bt_exit.Name = "bt_exit";
			this.bt_exit.Size = new System.Drawing.Size(65, 23);
			this.bt_exit.TabIndex = 8;
			this.bt_exit.Text = "退出";
			this.bt_exit.UseVisualStyleBackColor = true;
			this.bt_exit.Click += new System.EventHandler(this.bt_exit_Click);
			// 
			// statusStrip1
			// 
			this.statusStrip1.Items.AddRange(new System.Windows.Forms.ToolStripItem[] {
            this.toolStripStatusLabel1,
            this.toolStripStatusLabel2,
            this.toolStripStatusLabel3,
            this.toolStripStatusLabel4,
            this.toolStripStatusLabel5});
			this.statusStrip1.Location = new System.Drawing.Point(3, 48);
			this.statusStrip1.Name = "statusStrip1";
			this.statusStrip1.Size = new System.Drawing.Size(538, 22);
			this.statusStrip1.TabIndex = 7;
			this.statusStrip1.Text = "statusStrip1";
			// 
			// toolStripStatusLabel1
			// 
			this.toolStripStatusLabel1.Name = "toolStripStatusLabel1";
			this.toolStripStatusLabel1.Size = new System.Drawing.Size(131, 17);
			this.toolStripStatusLabel1.Text = "toolStripStatusLabel1";
			// 
			// toolStripStatusLabel2
			// 
			this.toolStripStatusLabel2.Name = "toolStripStatusLabel2";
			this.toolStripStatusLabel2.Size = new System.Drawing.Size(131, 17);
			this.toolStripStatusLabel2.Text = "toolStripStatusLabel2";
			// 
			// toolStripStatusLabel3
			// 
			this.toolStripStatusLabel3.Name = "toolStripStatusLabel3";
			this.toolStripStatusLabel3.Size = new System.Drawing.Size(131, 17);
			this.toolStripStatusLabel3.Text = "toolStripStatusLabel3";
			// 
			// toolStripStatusLabel4
			// 
			this.toolStripStatusLabel4.Name = "toolStripStatusLabel4";
			this.toolStripStatusLabel4.Size = new System.Drawing.Size(131, 17);
			this.toolStripStatusLabel4.Text = "toolStripStatusLabel4";
			// 
			// toolStripStatusLabel5
			// 
			this.toolStripStatusLabel5.Name = "toolStripStatusLabel5";
			this.toolStripStatusLabel5.Size = new System.Drawing.Size(131, 12);
			this.toolStripStatusLabel5.Text = "toolStripStatusLabel5";
			// 
			// timer1
			// 
			this.timer1.Tick += new System.EventHandler(this.timer1_Tick);
			// 
			// timer2
			// 
			this.timer2.Tick += new System.EventHandler(this.timer2_Tick);
			// 
			// Form_Converter
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(6F, 12F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Font;
			this.ClientSize = new System.Drawing.Size(544, 322);
			this.Controls.Add(this.groupBox3);
			this.Controls.Add(this.groupBox2);
			this.Controls.Add(this.groupBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.FixedToolWindow;
			this.Icon = ((System.Drawing.Icon)(resources.GetObject("$this.Icon")));
			this.MaximizeBox = false;
			this.MinimizeBox = false;
			this.Name = "Form_Converter";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "Form_Converter";
			this.FormClosed += new System.Windows.Forms.FormClosedEventHandler(this.Form_Converter_FormClosed);
			this.Load += new System.EventHandler(this.Form_Converter_Load);
			this.groupBox1.ResumeLayout(false);
			this.groupBox1.PerformLayout();
			this.groupBox2.ResumeLayout(false);
			this.groupBox3.ResumeLayout(false);
			this.groupBox3.PerformLayout();
			this.statusStrip1.ResumeLayout(false);
			this.statusStrip1.PerformLayout();
			this.ResumeLayout(false);

		}
		#endregion

		public Form_Converter()
		{
			//
			// Windows 窗体设计器支持所必需的
			//
			InitializeComponent();
		}

		/// <summary>
		/// Centres the form in the desktop working area, so the taskbar is left out of the
		/// calculation.
		/// </summary>
		private void Form_Converter_Load(object sender, System.EventArgs e)
		{			
			int	desk_win_height = System.Windows.Forms.SystemInformation.WorkingArea.Height;
			int desk_win_width = System.Windows.Forms.SystemInformation.WorkingArea.Width;
			int form_win_height = this.Height;
			int form_win_width = this.Width;

			// For example, a 1920x1040 working area and a 550x350 form give left 960-275=685 and
			// top 520-175=345.
			int form_left = (desk_win_width/2)-(form_win_width/2);
			int form_top = (desk_win_height/2)-(form_win_height/2);

			this.SetDesktopLocation(form_left,form_top);

			this.Text = "飞鹰Image转PDF文件生成器v1.0";
			this.lbl_one.Text = "欢迎您使用" + this.Text + "。  飞鹰仓库：downloads.example  作者：飞鹰  ";
			this.record_seconds = 0;
			this.txtselect.ReadOnly = true;
			this.txt_store_path.ReadOnly = true;

			DateTime date = DateTime.Now ;
			this.toolStripStatusLabel1.Text = "当前系统时间为：" + date.ToString();

			// timer1 drives the clock, the elapsed-seconds counter and the label scroll; timer2
			// drives the label colour.
			timer1.Interval = 1000;
			timer1.Start();
			this.toolStripStatusLabel2.Text = "今天" + GetWeek() ;
			this.toolStripStatusLabel3.Text = "用时：" + record_seconds.ToString() + "秒";
			this.toolStripStatusLabel4.Text = "转换进度：0%";
			this.toolStripStatusLabel5.Text = "文件数：0";

			this.timer2.Interval = 1000;
			this.timer2.Start();

		}

		/// <summary>
		/// Switching between file mode and folder mode discards the current selection and list, so
		/// the two modes never mix.
		/// </summary>
		private void cb_select_file_Click(object sender, System.EventArgs e)
		{
			txtselect.Text = null;
			listBox1.Items.Clear();
			txtselect.Focus();
			toolStripStatusLabel5.Text = "文件数：0";
			if(cb_select_file.Checked)
				cb_select_file.Text = "选择文件夹：";
			else
				cb_select_file.Text = "选择文件：";
		}

		/// <summary>
		/// Rebuilds the list from scratch. Only .BMP, .JPG, .GIF, .PNG, .TIF and .TIFF files are
		/// kept, compared after ToUpper, so the case of the extension does not matter.
		/// </summary>
		private void bt_select_file_Click(object sender, System.EventArgs e)
		{
			strextensionfile = null;
			int count = 0;
			listBox1.Items.Clear();
			toolStripStatusLabel4.Text = "转换进度：0%";
			toolStripStatusLabel5.Text = "文件数：" + count;
			if(cb_select_file.Checked==false)
			{
				
				OpenFileDialog fileDialog = new OpenFileDialog();
				fileDialog.Multiselect = true;
				fileDialog.InitialDirectory = "C:\\";
				fileDialog.Filter = "(*.BMP,*.JPG,*.GIF,*.PNG,*.TIF,*.TIFF)|*.BMP;*.JPG;*.GIF;*.PNG;*.TIF;*.TIFF|All files (*.*)|*.*";
				// FilterIndex is 1-based, so 2 preselects "All files"; the extension check in the
				// loop below does the actual filtering.
				fileDialog.FilterIndex = 2;
				fileDialog.RestoreDirectory = true;
				if(fileDialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
				{
					// OpenFile opens the first selected file read-only; the stream only gates the
					// loop and is closed afterwards.
					System.IO.Stream fileStream = fileDialog.OpenFile() ;
					if(fileStream!=null)
					{
						txtselect.Text = "";
						for(int i=0;i<fileDialog.FileNames.Length;i++)
						{
							// Overwritten for each selected file, so the box ends up showing the
							// directory of the last one.
							txtselect.Text = System.IO.Path.GetDirectoryName(fileDialog.FileNames[i]);
							string strext = System.IO.Path.GetExtension(fileDialog.FileNames[i]).ToUpper();
							if(strext==".BMP"||strext==".JPG"||strext==".GIF"||strext==".PNG"||strext==".TIF"||strext==".TIFF")
							{
								count = count+1;
								listBox1.Items.Add(fileDialog.FileNames[i]);
								strextensionfile = System.IO.Path.GetExtension(fileDialog.FileNames[i]);
							}
						}
						toolStripStatusLabel5.Text = "文件数：" + count ;
						fileStream.Close();
					}
				}
			}else
			{
				
				FolderBrowserDialog fbdialog = new FolderBrowserDialog();
                fbdialog.Description="请选择文件路径";
				if(fbdialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
				{
					string strPath = fbdialog.SelectedPath;
					txtselect.Text = strPath;
					DirectoryInfo dir = new DirectoryInfo(strPath);
					// GetFiles without a search option reads only the top level of the folder, not
					// its subfolders.
					FileInfo[] fil = dir.GetFiles();
					for(int i=0;i<fil.Length;i++)
					{
						FileInfo fifilter = fil[i];
						string strext = System.IO.Path.GetExtension(fifilter.FullName).ToUpper();
						if(strext==".BMP"||strext==".JPG"||strext==".GIF"||strext==".PNG"||strext==".TIF"||strext==".TIFF")
						{
							count = count+1;
							listBox1.Items.Add(fifilter.FullName);
						}
					}
					toolStripStatusLabel5.Text = "文件数：" + count ;
				}
			}

		}

		private void txtselect_DoubleClick(object sender, System.EventArgs e)
		{
			bt_select_file_Click(null,null);
		}

		/// <summary>
		/// When checked, each PDF is written next to its source image and the target path controls
		/// are disabled.
		/// </summary>
		private void cb_store_path_Click(object sender, System.EventArgs e)
		{
			toolStripStatusLabel4.Text = "转换进度：0%";
			if(cb_store_path.Checked)
			{
				cb_store_path.Text = "默认路径：";
				txt_store_path.Enabled = false;
				bt_store_path.Enabled = false;
			}else
			{
				cb_store_path.Text = "存放路径：";
				txt_store_path.Enabled = true;
				bt_store_path.Enabled = true;
				txt_store_path.Focus();
			}
		}

		private void bt_store_path_Click(object sender, System.EventArgs e)
		{
			toolStripStatusLabel4.Text = "转换进度：0%";

			FolderBrowserDialog fbdialog = new FolderBrowserDialog();
			fbdialog.Description="请选择文件路径";
			if(fbdialog.ShowDialog()==System.Windows.Forms.DialogResult.OK)
			{
				string strPath = fbdialog.SelectedPath;
				txt_store_path.Text = strPath;
			}
		}

		private void Form_Converter_FormClosed(object sender, System.Windows.Forms.FormClosedEventArgs e)
		{
			bt_exit_Click(null,null);
		}

		private void txt_store_path_DoubleClick(object sender, System.EventArgs e)
		{
			bt_store_path_Click(null,null);
		}

		/// <summary>
		/// Validates in order: the list is not empty, a source path is shown, and a target path is
		/// set unless the default path is checked. It then converts each entry and asks whether the
		/// sources are kept.
		/// </summary>
		private void bt_batch_conver_Click(object sender, System.EventArgs e)
		{
			//取得listbox文件 
			string str_txt_select_file = null;
			str_txt_select_file = txtselect.Text.Trim();//取得选择路径
			//取得存放路径
			string str_txt_store_path = null;
			str_txt_store_path = txt_store_path.Text.Trim();

			if(listBox1.Items.Count==0)
				MessageBox.Show("注意：列表内容不能为空！","错误提示");
			else
			{
				if(str_txt_select_file==""||str_txt_select_file.Length==0||string.IsNullOrEmpty(str_txt_select_file))
					MessageBox.Show("注意：选择文件(文件夹)路径不能为空！","错误提示");
				else
				{
					if(cb_store_path.Checked==false&&(str_txt_store_path==""||str_txt_store_path.Length==0||string.IsNullOrEmpty(str_txt_store_path)))
						MessageBox.Show("注意：存放文件(文件夹)路径不能为空！","错误提示");
					else
					{
						toolStripStatusLabel4.Text = "转换进度：1%";
						record_percentage = 0;
						// Only the iTextSharp route writes to this array; entries converted by
						// conversion_pdf stay false.
						bool[] failed = new bool[listBox1.Items.Count];
						// Tracks the target names used in this batch, compared without regard to
						// case, so A.pdf and a.pdf count as the same name.
						System.Collections.Generic.HashSet<string> dest_files = new System.Collections.Generic.HashSet<string>(StringComparer.OrdinalIgnoreCase);
						for(int i=0;i<listBox1.Items.Count;i++)
						{
							//处理转换文件
							srcFile = listBox1.Items[i].ToString();
							string strdest_file = null;
							if(cb_store_path.Checked==false)
							{
								//	"选择文件路径+文件名.pdf"
								string filename = Path.GetFileName(srcFile);
								// For example, target folder D:\out and source C:\img\a.jpg give
								// D:\out\a.jpg, which becomes D:\out\a.pdf.
								string allpath = str_txt_store_path + "\\" + filename ;
								string extension_filename = Path.GetExtension(allpath);
								string strfileonly = allpath.Substring(0,allpath.Length-extension_filename.Length);
								strdest_file = strfileonly + ".pdf";
							}
							else
							{
								//字符串替代文件扩展名
								string extension_filename = Path.GetExtension(srcFile);
								string strfileonly = srcFile.Substring(0,srcFile.Length-extension_filename.Length);
								strdest_file = strfileonly + ".pdf";
							}
							// An image whose base name an earlier one took keeps its extension in
							// the PDF's name, so it does not overwrite that PDF.
							if(!dest_files.Add(strdest_file))
							{
								// If a.jpg has already taken D:\out\a.pdf, then a.png gets
								// D:\out\a.png.pdf, because ChangeExtension replaces only the
								// final ".pdf".
								strdest_file = Path.ChangeExtension(strdest_file,Path.GetExtension(srcFile) + ".pdf");
								dest_files.Add(strdest_file);
							}
							destFile = strdest_file;
							if(cbone_adaptive.Checked)
								failed[i] = !ExportDataIntoPDF(destFile,srcFile);
							else
								conversion_pdf(srcFile,destFile);
							record_percentage = record_percentage + (100 / listBox1.Items.Count);
                            toolStripStatusLabel4.Text = "转换进度：" + record_percentage.ToString() + "%";
						}

						toolStripStatusLabel4.Text = "转换进度：100%";
						//有弹出框
						string infostring = "转换成功，是否保留原有文件？";
						// Yes keeps the sources and returns with the list intact; No goes on to
						// delete them.
						if(MessageBox.Show(infostring,"系统提示",MessageBoxButtons.YesNo)== DialogResult.Yes)
						{
							return;
						}

						// Deletion runs only after every file has been converted and the user
						// answers No, and keeps an image whose PDF failed; SetAttributes clears
						// read-only so Delete does not fail on such files.
						for(int i=0;i<listBox1.Items.Count;i++)
						{
							if(failed[i])
								continue;
							string filename = listBox1.Items[i].ToString();
							System.IO.File.SetAttributes(filename,System.IO.FileAttributes.Normal);
							System.IO.File.Delete(filename);
						}
						listBox1.Items.Clear();
					}
				}
			}
		}

		/// <summary>
		/// Replaces any existing target and draws the image at its natural size at the top-left
		/// corner of one page of default size, without scaling. It has no catch, so an error
		/// propagates to the batch loop.
		/// </summary>
		public void conversion_pdf(string str_srcfile,string str_destfile)
		{
			if(System.IO.File.Exists(str_destfile))
			{
				FileInfo fileinfor = new FileInfo(str_destfile);
				// A flags enum's ToString lists every set flag, such as "ReadOnly, Archive", so
				// the substring test detects the flag. Setting Normal clears all flags so the
				// Delete can go ahead.
				if(fileinfor.Attributes.ToString().IndexOf("ReadOnly") != -1)
					fileinfor.Attributes = FileAttributes.Normal;
				System.IO.File.Delete(str_destfile);
			}

			//原格式转换为PDF（一页PDF）
			PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
			document.Pages.Add(new PdfSharp.Pdf.PdfPage());
			PdfSharp.Drawing.XGraphics xgraphics = PdfSharp.Drawing.XGraphics.FromPdfPage(document.Pages[0]);
			PdfSharp.Drawing.XImage IMG = PdfSharp.Drawing.XImage.FromFile(str_srcfile);
			xgraphics.DrawImage(IMG,0,0);
			document.Save(str_destfile);
			IMG.Dispose();
			document.Close();
		}

		#region 转换PDF状态栏显示（没有使用）
		private void bw_DoWork(object sender, DoWorkEventArgs e)
		{
			try
			{
				string str_srcfile = (e.Argument as string[])[0];
				string destPdfFile = (e.Argument as string[])[1];

				PdfSharp.Pdf.PdfDocument document = new PdfSharp.Pdf.PdfDocument();
				document.Pages.Add(new PdfSharp.Pdf.PdfPage());
				PdfSharp.Drawing.XGraphics xgraphics = PdfSharp.Drawing.XGraphics.FromPdfPage(document.Pages[0]);
				PdfSharp.Drawing.XImage IMG = PdfSharp.Drawing.XImage.FromFile(str_srcfile);
				xgraphics.DrawImage(IMG,0,0);
				document.Save(destPdfFile);
				document.Close();
			} 
			catch(Exception exc)
			{
				MessageBox.Show(exc.Message ,"Error",MessageBoxButtons.OK ,MessageBoxIcon.Error);
			}
		}
		#endregion

		/// <summary>
		/// Stops both timers and ends the whole process. Closing the form also comes here.
		/// </summary>
		private void bt_exit_Click(object sender, System.EventArgs e)
		{
			timer1.Stop();
			timer2.Stop();

			Environment.Exit(0); 
		}

		private void timer1_Tick(object sender, System.EventArgs e)
		{
			// Each tick adds one to the elapsed count, so the count reflects ticks since load, not
			// the time a batch took.
			record_seconds = record_seconds + 1;
			DateTime date = DateTime.Now ;
			toolStripStatusLabel1.Text = "当前系统时间为：" + date.ToString();
			toolStripStatusLabel3.Text = "用时：" + record_seconds.ToString() + "秒";
			// Rotates the label text left by one character per tick, for example "abc" becomes
			// "bca". This needs a non-empty text, which Load provides.
			lbl_one.Text = lbl_one.Text.Substring(1) + lbl_one.Text.Substring(0,1);
			
		}

		/// <summary>
		/// 获取今天星期几
		/// </summary>
		private string GetWeek()
		{
			// Maps the current weekday to its Chinese name. All seven DayOfWeek values have a
			// case, so the empty default only applies to values outside the enum.
			string weekStr = String.Empty;
			DateTime weekS= DateTime.Now;
			//DayOfWeek得到当前日期是星期几
			switch (weekS.DayOfWeek)
			{
				case DayOfWeek.Friday:
					weekStr = "星期五";
					break;
				case DayOfWeek.Monday:
					weekStr = "星期一";
					break;
				case DayOfWeek.Saturday:
					weekStr = "星期六";
					break;
				case DayOfWeek.Sunday:
					weekStr = "星期日";
					break;
				case DayOfWeek.Thursday:
					weekStr = "星期四";
					break;
				case DayOfWeek.Tuesday:
					weekStr = "星期二";
					break;
				case DayOfWeek.Wednesday:
					weekStr = "星期三";
					break;
				default:
					break;
			}
			return weekStr;
		}

		private void timer2_Tick(object sender, System.EventArgs e)
		{
			// Uses the parity of the interval as a toggle: 1000 gives BlueViolet, the next tick at
			// 1001 gives Red, and so on. Each tick therefore comes about 1 ms later than the last.
			if((timer2.Interval % 2)==0)
				lbl_one.ForeColor = System.Drawing.Color.BlueViolet;
			else
				lbl_one.ForeColor = System.Drawing.Color.Red;
			timer2.Interval = timer2.Interval + 1;
		}

		#region 转新PDF文档（用语言转换PDF）
		/// <summary>
		/// Writes the image str_srcfile onto an A4 page of the PDF str_destfile. Errors are shown in
		/// a message box instead of being thrown and false is returned, so the batch loop carries
		/// on with the next file.
		/// </summary>
		public bool ExportDataIntoPDF(string str_destfile,string str_srcfile)
		{
			FileStream pdfstream = null;
			try
			{
				if(System.IO.File.Exists(str_destfile))
				{
					FileInfo fileinfor = new FileInfo(str_destfile);
					if(fileinfor.Attributes.ToString().IndexOf("ReadOnly") != -1)
						fileinfor.Attributes = FileAttributes.Normal;
					System.IO.File.Delete(str_destfile);
				}

				iTextSharp.text.Image image =iTextSharp.text.Image.GetInstance(str_srcfile);
				iTextSharp.text.Document document;
				bool portrait;
				// Landscape is chosen only for an image wider than A4 (595 pt) yet shorter than
				// its height (842 pt). For example, 800x600 becomes landscape and is fitted into
				// 842x595 at a scale of min(1.0525, 0.9917), about 793x595, while 800x900 stays
				// portrait.
				if(image.Width > iTextSharp.text.PageSize.A4.Width && image.Height < iTextSharp.text.PageSize.A4.Height)
				{
					//横向
					document =new iTextSharp.text.Document(iTextSharp.text.PageSize.A4.Rotate(), 0, 0, 0, 0);
					portrait = false;
				}
				else
				{
					//纵向
					document =new iTextSharp.text.Document(iTextSharp.text.PageSize.A4, 0, 0, 0, 0);
					portrait = true;
				}

				// FileMode.CreateNew throws if the file exists, which is why any existing PDF is
				// deleted first; the stream is handed to the writer, which leaves it open, and is
				// closed below.
				pdfstream = new FileStream(str_destfile, FileMode.CreateNew);
				iTextSharp.text.pdf.PdfWriter.GetInstance(document, pdfstream);
				document.Open();
				// The font is built and never used; where the font file is missing, a built-in
				// font stands in so that the conversion does not fail on it.
				iTextSharp.text.pdf.BaseFont baseFont;
				if(System.IO.File.Exists("C:\\WINDOWS\\Fonts\\simsun.ttc"))
					baseFont = iTextSharp.text.pdf.BaseFont.CreateFont("C:\\WINDOWS\\Fonts\\simsun.ttc,1" ,"Identity-H",false);  
				else
					baseFont = iTextSharp.text.pdf.BaseFont.CreateFont(iTextSharp.text.pdf.BaseFont.HELVETICA, iTextSharp.text.pdf.BaseFont.WINANSI, false);
				iTextSharp.text.Font f = new iTextSharp.text.Font(baseFont, 16, iTextSharp.text.Font.BOLD, new iTextSharp.text.Color(0, 0, 0));  
				// The image is scaled to fit the A4 page, portrait or rotated, which may also
				// enlarge a small image.
				if(portrait)
					image.ScaleToFit(iTextSharp.text.PageSize.A4.Width, iTextSharp.text.PageSize.A4.Height);
				else
					image.ScaleToFit(iTextSharp.text.PageSize.A4.Height, iTextSharp.text.PageSize.A4.Width);
				image.Alignment= iTextSharp.text.Image.ALIGN_MIDDLE | iTextSharp.text.Image.TEXTWRAP;
				document.Add(image);
				document.Close();
				return true;
			}
			catch(Exception ex)
			{
				// ex.ToString shows the exception type and stack trace, not just the message.
				System.Windows.Forms.MessageBox.Show(ex.ToString());
				return false;
			}
			finally
			{
				if(pdfstream!=null)
					pdfstream.Close();
			}
		}
		#endregion

	}
}
