/*
 * Shows a log file in a borderless window and filters its lines by level. The OPEN button takes a
 * path from the openFile dialog, shows the file's name and size above the text, then calls
 * SetLevelofView. That method rebuilds the search tags from the checked boxes, rereads the whole
 * file and hands it to filterText, which keeps the matching lines. Toggling any checkbox repeats
 * the reread and filter.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Editor {
	public class LogFileViewer : System.Windows.Forms.Form
	{
		private System.ComponentModel.IContainer components;
		private System.Windows.Forms.TextBox textBox1;
		private System.Windows.Forms.PictureBox pictureBox1;
		private System.Windows.Forms.PictureBox pictureBox2;
		private System.Windows.Forms.CheckBox cb_Trace;
		private System.Windows.Forms.CheckBox cb_Debug;
		private System.Windows.Forms.CheckBox cb_Info;
		private System.Windows.Forms.CheckBox cb_Notice;
		private System.Windows.Forms.CheckBox cb_Warning;
		private System.Windows.Forms.CheckBox cb_Error;
		private System.Windows.Forms.CheckBox cb_Critical;
		private System.Windows.Forms.CheckBox cb_Alert;
		private System.Windows.Forms.Panel panel1;
		private System.Windows.Forms.Button open_folder;
		private System.Windows.Forms.Label label1;
		private StreamReader fReader;
		
		protected override void Dispose(bool disposing)
		{
			if( disposing )
			{
				if(components != null)
				{
					components.Dispose();
				}
			}
			base.Dispose( disposing );
		}
		#region Windows Form Designer generated code
		/// <summary>
		/// Required method for Designer support - do not modify
		/// the contents of this method with the code editor.
		/// </summary>
		private void InitializeComponent()
		{
			  System.ComponentModel.ComponentResourceManager resources =
				new System.ComponentModel.ComponentResourceManager(typeof(LogFileViewer));
			this.textBox1 = new System.Windows.Forms.TextBox();
			this.pictureBox1 = new System.Windows.Forms.PictureBox();
			this.pictureBox2 = new System.Windows.Forms.PictureBox();
			this.cb_Trace = new System.Windows.Forms.CheckBox();
			this.cb_Debug = new System.Windows.Forms.CheckBox();
			this.cb_Info = new System.Windows.Forms.CheckBox();
			this.cb_Notice = new System.Windows.Forms.CheckBox();
			this.cb_Warning = new System.Windows.Forms.CheckBox();
			this.cb_Error = new System.Windows.Forms.CheckBox();
			this.cb_Critical = new System.Windows.Forms.CheckBox();
			this.cb_Alert = new System.Windows.Forms.CheckBox();
			this.panel1 = new System.Windows.Forms.Panel();
			this.open_folder = new System.Windows.Forms.Button();
			this.label1 = new System.Windows.Forms.Label();
			this.panel1.SuspendLayout();
			this.SuspendLayout();
			// 
			// textBox1
			// 
			this.textBox1.Location = new System.Drawing.Point(3, 31);
			this.textBox1.Multiline = true;
			this.textBox1.Name = "textBox1";
			this.textBox1.ScrollBars = System.Windows.Forms.ScrollBars.Both;
			this.textBox1.Size = new System.Drawing.Size(564, 446);
			this.textBox1.TabIndex = 0;
			this.textBox1.WordWrap = false;
			// 
			// pictureBox1
			// 
			this.pictureBox1.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox1.Image")));
			this.pictureBox1.Location = new System.Drawing.Point(0, 3);
			this.pictureBox1.Name = "pictureBox1";
			this.pictureBox1.Size = new System.Drawing.Size(640, 480);
			// 
			// pictureBox2
			// 
			this.pictureBox2.Image = ((System.Drawing.Image)(resources.GetObject("pictureBox2.Image")));
			this.pictureBox2.Location = new System.Drawing.Point(573, 413);
			this.pictureBox2.Name = "pictureBox2";
			this.pictureBox2.Size = new System.Drawing.Size(64, 64);
			this.pictureBox2.Click += new System.EventHandler(this.Exit_Click);
			// 
			// cb_Trace
			// 
			this.cb_Trace.Checked = true;
			this.cb_Trace.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Trace.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Trace.Location = new System.Drawing.Point(0, 20);
			this.cb_Trace.Name = "cb_Trace";
			this.cb_Trace.Size = new System.Drawing.Size(54, 27);
			this.cb_Trace.TabIndex = 7;
			this.cb_Trace.Tag = "TRACE";
			this.cb_Trace.Text = "trace";
			this.cb_Trace.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Debug
			// 
			this.cb_Debug.Checked = true;
			this.cb_Debug.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Debug.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Debug.Location = new System.Drawing.Point(0, 53);
			this.cb_Debug.Name = "cb_Debug";
			this.cb_Debug.Size = new System.Drawing.Size(54, 27);
			this.cb_Debug.TabIndex = 8;
			this.cb_Debug.Tag = "DEBUG";
			this.cb_Debug.Text = "debug";
			this.cb_Debug.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Info
			// 
			this.cb_Info.Checked = true;
			this.cb_Info.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Info.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Info.Location = new System.Drawing.Point(0, 86);
			this.cb_Info.Name = "cb_Info";
			this.cb_Info.Size = new System.Drawing.Size(54, 27);
			this.cb_Info.TabIndex = 9;
			this.cb_Info.Tag = "INFO";
			this.cb_Info.Text = "info";
			this.cb_Info.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Notice
			// 
			this.cb_Notice.Checked = true;
			this.cb_Notice.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Notice.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Notice.Location = new System.Drawing.Point(0, 119);
			this.cb_Notice.Name = "cb_Notice";
			this.cb_Notice.Size = new System.Drawing.Size(54, 27);
			this.cb_Notice.TabIndex = 10;
			this.cb_Notice.Tag = "NOTICE";
			this.cb_Notice.Text = "notice";
			this.cb_Notice.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Warning
			// 
			this.cb_Warning.Checked = true;
			this.cb_Warning.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Warning.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Warning.Location = new System.Drawing.Point(0, 152);
			this.cb_Warning.Name = "cb_Warning";
			this.cb_Warning.Size = new System.Drawing.Size(54, 27);
			this.cb_Warning.TabIndex = 11;
			this.cb_Warning.Tag = "WARNING";
			this.cb_Warning.Text = "warning";
			this.cb_Warning.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Error
			// 
			this.cb_Error.Checked = true;
			this.cb_Error.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Error.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Error.Location = new System.Drawing.Point(0, 185);
			this.cb_Error.Name = "cb_Error";
			this.cb_Error.Size = new System.Drawing.Size(54, 27);
			this.cb_Error.TabIndex = 12;
			this.cb_Error.Tag = "ERROR";
			this.cb_Error.Text = "error";
			this.cb_Error.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Critical
			// 
			this.cb_Critical.Checked = true;
			this.cb_Critical.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Critical.ForeColor = System.Drawing.Color.White;
			this.cb_Critical.Location = new System.Drawing.Point(0, 218);
			this.cb_Critical.Name = "cb_Critical";
			this.cb_Critical.Size = new System.Drawing.Size(54, 27);
			this.cb_Critical.TabIndex = 13;
			this.cb_Critical.Tag = "CRITICAL";
			this.cb_Critical.Text = "critical";
			this.cb_Critical.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// cb_Alert
			// 
			this.cb_Alert.Checked = true;
			this.cb_Alert.CheckState = System.Windows.Forms.CheckState.Checked;
			this.cb_Alert.ForeColor = System.Drawing.SystemColors.ControlLightLight;
			this.cb_Alert.Location = new System.Drawing.Point(0, 251);
			this.cb_Alert.Name = "cb_Alert";
			this.cb_Alert.Size = new System.Drawing.Size(54, 27);
			this.cb_Alert.TabIndex = 16;
			this.cb_Alert.Tag = "ALERT";
			this.cb_Alert.Text = "alert";
			this.cb_Alert.CheckStateChanged += new System.EventHandler(this.SetLevelofView);
			// 
			// panel1
			// 
			this.panel1.BackColor = System.Drawing.Color.Black;
			this.panel1.Controls.Add(this.cb_Critical);
			this.panel1.Controls.Add(this.cb_Alert);
			this.panel1.Controls.Add(this.cb_Trace);
			this.panel1.Controls.Add(this.cb_Debug);
			this.panel1.Controls.Add(this.cb_Error);
			this.panel1.Controls.Add(this.cb_Info);
			this.panel1.Controls.Add(this.cb_Warning);
			this.panel1.Controls.Add(this.cb_Notice);
			this.panel1.Location = new System.Drawing.Point(573, 114);
			this.panel1.Name = "panel1";
			this.panel1.Size = new System.Drawing.Size(64, 293);
			// 
			// open_folder
			// 
			this.open_folder.BackColor = System.Drawing.Color.Cyan;
			this.open_folder.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.open_folder.Location = new System.Drawing.Point(573, 3);
			this.open_folder.Name = "open_folder";
			this.open_folder.Size = new System.Drawing.Size(64, 64);
			this.open_folder.TabIndex = 5;
			this.open_folder.Text = "OPEN";
			this.open_folder.Click += new System.EventHandler(this.open_folder_Click);
			// 
			// label1
			// 
			this.label1.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.label1.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.label1.Location = new System.Drawing.Point(3, 3);
			this.label1.Name = "label1";
			this.label1.Size = new System.Drawing.Size(564, 26);
			this.label1.TextAlign = System.Drawing.ContentAlignment.TopCenter;
			// 
			// LogFileViewer
			// 
			this.AutoScaleDimensions = new System.Drawing.SizeF(96F, 96F);
			this.AutoScaleMode = System.Windows.Forms.AutoScaleMode.Dpi;
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(640, 480);
			this.ControlBox = false;
			this.Controls.Add(this.label1);
			this.Controls.Add(this.open_folder);
			this.Controls.Add(this.panel1);
			this.Controls.Add(this.pictureBox2);
			this.Controls.Add(this.textBox1);
			this.Controls.Add(this.pictureBox1);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "LogFileViewer";
			this.Text = "LogFile_view";
			this.panel1.ResumeLayout(false);
			this.ResumeLayout(false);

		}
		#endregion
	
		/// <summary>
		/// Empty until a file is picked, so the constructor's call to SetLevelofView only builds
		/// searchLevel.
		/// </summary>
		String currentFile = "";
		String searchLevel = "";
		String unFilteredText = "";

		public LogFileViewer()
		{
			InitializeComponent();
			SetLevelofView(null, null);
		}

		void Exit_Click(object sender, System.EventArgs e)
		{
			this.Close();
		}

		void filterText()
		{
			String filteredText = "";
			
			// searchLevel looks like "[TRACE [ERROR ". Splitting on spaces leaves a trailing empty
			// entry, which the empty check skips. A line is kept once when it contains "[" plus a
			// checked tag, matched case-sensitively.
			foreach (String strLine in unFilteredText.Split('\n'))
				foreach (String strLevel in searchLevel.Split(' '))
					if (strLevel != "" && strLine.IndexOf(strLevel) != -1) {
						filteredText += strLine + "\n";
						break;
					}

			textBox1.Text = filteredText;
		}

		void SetLevelofView(object sender, System.EventArgs e)
		{
			searchLevel = "";
			CheckBox checkBoxSelected;
			// Every control in panel1 is taken as a level checkbox whose Tag is the text searched
			// for. The order of Controls.Add sets the order of tags but not the result, since
			// filterText keeps a line once.
			foreach (Control checkBoxLog in panel1.Controls) {
				checkBoxSelected = checkBoxLog as CheckBox;

				if ( checkBoxSelected.Checked )
					searchLevel = searchLevel + "[" + checkBoxSelected.Tag.ToString() + " ";
			}

			// The file is read from disk again on every call rather than cached, and the reader is
			// closed before filtering.
			if (File.Exists(currentFile)){
				fReader = new StreamReader(currentFile);
				unFilteredText = fReader.ReadToEnd();
				fReader.Close();
				filterText();
			}
		}

		void open_folder_Click(object sender, System.EventArgs e)
		{
			openFile open_window = new openFile();
			// A cancelled dialog leaves the current file, label and text unchanged.
			if (open_window.ShowDialog() == DialogResult.Cancel)
				return;
			
			currentFile = open_window.fileName;
			FileInfo fi = new FileInfo(currentFile);
			Int64 filesize = fi.Length;
			String  filesizeStr;
			// Thresholds are strict: 1024 bytes prints "1024 bytes", while 2621440 bytes gives
			// 2621440 / 1048576 = "2.50 mb".
			if ( filesize > 1048576 )
				filesizeStr = String.Format("{0:N2} mb", filesize / 1048576.0);
			else if ( filesize > 1024 )
				filesizeStr = String.Format("{0:N2} kb", filesize / 1024.0);
			else
				filesizeStr = String.Format("{0} bytes", filesize);

			label1.Text = String.Format("{0} - {1}", fi.Name, filesizeStr);
			SetLevelofView(null, null);
		}
	}
}
