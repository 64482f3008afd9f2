/*
 * Starts the Windows Forms message loop with the log viewer as its main window.
 */
using System;
using System.Windows.Forms;

namespace Editor {
	public class Program
	{
		[STAThread]
		static void Main()
		{
			Application.Run(new LogFileViewer());
		}
	}
}
