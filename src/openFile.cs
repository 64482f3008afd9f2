/*
 * Lets the user pick a file from one folder and reports its full path. Editing the folder box
 * relists that folder's files by name only. OPEN joins the typed folder with the chosen name,
 * stores the result in fileName and sets DialogResult to OK, which ends a modal ShowDialog. CANCEL
 * ends it with Cancel through the button's DialogResult.
 */
using System;
using System.Drawing;
using System.Windows.Forms;
using System.IO;

namespace Editor {
	public class openFile : System.Windows.Forms.Form
	{
		private System.Windows.Forms.TextBox folder;
		private System.Windows.Forms.ListBox fileList;
		private System.Windows.Forms.Button open_button;
		private System.Windows.Forms.Button cancel_button;

		/// <summary>
		/// Stays empty unless OPEN succeeds, so callers should check DialogResult before using it.
		/// </summary>
		public String fileName = "";

		private void InitializeComponent()
		{
			this.folder = new System.Windows.Forms.TextBox();
			this.fileList = new System.Windows.Forms.ListBox();
			this.open_button = new System.Windows.Forms.Button();
			this.cancel_button = new System.Windows.Forms.Button();
			this.SuspendLayout();
			// 
			// folder
			// 
			this.folder.Location = new System.Drawing.Point(3, 3);
			this.folder.Name = "folder";
			this.folder.Size = new System.Drawing.Size(394, 20);
			this.folder.TabIndex = 0;
			this.folder.TextChanged += new System.EventHandler(this.folder_TextChanged);
			// 
			// fileList
			// 
			this.fileList.ForeColor = System.Drawing.Color.FromArgb(224, 224, 224);
			this.fileList.Location = new System.Drawing.Point(3, 29);
			this.fileList.Name = "fileList";
			this.fileList.Size = new System.Drawing.Size(394, 220);
			this.fileList.TabIndex = 1;
			// 
			// open_button
			// 
			this.open_button.BackColor = System.Drawing.Color.Cyan;
			this.open_button.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.open_button.Location = new System.Drawing.Point(203, 253);
			this.open_button.Name = "open_button";
			this.open_button.Size = new System.Drawing.Size(94, 44);
			this.open_button.TabIndex = 2;
			this.open_button.Text = "OPEN";
			this.open_button.Click += new System.EventHandler(this.open_button_Click);
			// 
			// cancel_button
			// 
			this.cancel_button.BackColor = System.Drawing.Color.Cyan;
			this.cancel_button.DialogResult = System.Windows.Forms.DialogResult.Cancel;
			this.cancel_button.Font = new System.Drawing.Font("Tahoma", 14F, System.Drawing.FontStyle.Bold);
			this.cancel_button.Location = new System.Drawing.Point(303, 253);
			this.cancel_button.Name = "cancel_button";
			this.cancel_button.Size = new System.Drawing.Size(94, 44);
			this.cancel_button.TabIndex = 3;
			this.cancel_button.Text = "CANCEL";
			// 
			// openFile
			// 
			this.BackColor = System.Drawing.Color.Black;
			this.ClientSize = new System.Drawing.Size(400, 300);
			this.ControlBox = false;
			this.Controls.Add(this.folder);
			this.Controls.Add(this.fileList);
			this.Controls.Add(this.open_button);
			this.Controls.Add(this.cancel_button);
			this.FormBorderStyle = System.Windows.Forms.FormBorderStyle.None;
			this.Name = "openFile";
			this.StartPosition = System.Windows.Forms.FormStartPosition.CenterParent;
			this.Text = "openFile";
			this.ResumeLayout(false);
		}

		public openFile()
		{
			InitializeComponent();
			// This must run after InitializeComponent has wired folder_TextChanged, so that this
			// assignment fills the list at start.
			folder.Text = Directory.GetCurrentDirectory();
		}

		void folder_TextChanged(object sender, System.EventArgs e)
		{
			fileList.Items.Clear();
			// Text that names no existing folder, such as a half-typed path, leaves the list empty
			// instead of throwing.
			if (Directory.Exists(folder.Text))
				foreach (String path in Directory.GetFiles(folder.Text))
					fileList.Items.Add(Path.GetFileName(path));
		}

		void open_button_Click(object sender, System.EventArgs e)
		{
			// With no file selected the dialog stays open: the viewer cannot load an empty name.
			if (fileList.SelectedItem == null)
				return;

			// For example, folder "logs" and the entry "app.log" resolve against the current
			// directory to an absolute path ending in logs\app.log.
			fileName = Path.GetFullPath(Path.Combine(folder.Text, fileList.SelectedItem.ToString()));
			this.DialogResult = DialogResult.OK;
		}
	}
}
