/*
 * Drives a live LogFileViewer through its controls, found by name, to check its start state,
 * opening files, the level filter and exit. Each test gets a fresh viewer and its own temporary
 * folder, and Dispose removes both. Files are written to that folder and then opened through the
 * real modal dialog. A timer running inside the dialog's loop fills in the dialog, so the test
 * code and the dialog share one thread.
 */
using System;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Windows.Forms;
using Editor;
using Xunit;

// Windows Forms under Mono wants one thread.
[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class LogFileViewerTests : IDisposable
{
	/// <summary>
	/// The lines expected to be shown have an upper-case bracketed tag. The untagged line and the
	/// "[error]" line are expected to be filtered out.
	/// </summary>
	const String log = "1 [TRACE] start\n2 [INFO] hello\n3 untagged\n4 [ERROR] boom\n5 [error] lower case\n6 [WARNING] careful\n";
	readonly LogFileViewer viewer = new LogFileViewer();
	readonly String folder = Path.Combine(Path.GetTempPath(), Path.GetRandomFileName());

	public LogFileViewerTests()
	{
		Directory.CreateDirectory(folder);
		viewer.Show();
	}

	public void Dispose()
	{
		viewer.Dispose();
		Directory.Delete(folder, true);
	}

	static T Find<T>(Control parent, String name) where T : Control
	{
		// This searches nested controls. A missing name throws an IndexOutOfRangeException.
		return (T)parent.Controls.Find(name, true)[0];
	}

	// A user's click; OnClick is protected.
	static void Click(Control control)
	{
		// This works for check boxes and picture boxes, which have no PerformClick.
		typeof(Control).GetMethod("OnClick", BindingFlags.NonPublic | BindingFlags.Instance).Invoke(control, new object[] { EventArgs.Empty });
	}

	String Title { get { return Find<Label>(viewer, "label1").Text; } }
	String Shown { get { return Find<TextBox>(viewer, "textBox1").Text; } }

	// Presses OPEN; the dialog is modal, so a timer drives it from inside its loop.
	void WithDialog(Action<openFile> drive)
	{
		Exception failure = null;
		Timer timer = new Timer { Interval = 50 };
		timer.Tick += (s, e) => {
			openFile dialog = Application.OpenForms.OfType<openFile>().FirstOrDefault();
			// Early ticks can fire before ShowDialog has made the dialog visible, so they wait.
			if (dialog == null || !dialog.Visible)
				return;
			timer.Stop();
			// Closing the dialog on failure lets PerformClick return, and the exception is then
			// rethrown outside the modal loop.
			try { drive(dialog); }
			catch (Exception ex) { failure = ex; dialog.Close(); }
		};
		timer.Start();
		Find<Button>(viewer, "open_folder").PerformClick();
		timer.Dispose();
		if (failure != null)
			throw failure;
	}

	void Open(String name, String text)
	{
		File.WriteAllText(Path.Combine(folder, name), text);
		WithDialog(dialog => {
			Find<TextBox>(dialog, "folder").Text = folder;
			Find<ListBox>(dialog, "fileList").SelectedItem = name;
			Find<Button>(dialog, "open_button").PerformClick();
			// If OPEN did not accept, closing here keeps the test from blocking forever.
			if (dialog.DialogResult != DialogResult.OK)
				dialog.Close();
		});
	}

	[Fact]
	public void Start_loads_both_pictures_and_checks_every_level()
	{
		Assert.Equal(new System.Drawing.Size(640, 480), Find<PictureBox>(viewer, "pictureBox1").Image.Size);
		Assert.Equal(new System.Drawing.Size(64, 64), Find<PictureBox>(viewer, "pictureBox2").Image.Size);
		CheckBox[] levels = Find<Panel>(viewer, "panel1").Controls.OfType<CheckBox>().ToArray();
		Assert.Equal(8, levels.Length);
		Assert.All(levels, level => Assert.True(level.Checked));
	}

	[Fact]
	public void Open_shows_name_size_and_tagged_lines()
	{
		Open("app.log", log);
		Assert.Equal("app.log - " + log.Length + " bytes", Title);
		Assert.Contains("1 [TRACE] start", Shown);
		Assert.Contains("6 [WARNING] careful", Shown);
		Assert.DoesNotContain("untagged", Shown);
		Assert.DoesNotContain("lower case", Shown);

		Open("1024.log", new String('x', 1024));
		Assert.Equal("1024.log - 1024 bytes", Title);
		Open("2048.log", new String('x', 2048));
		// The title switches units above 1024 bytes: 2048 shows as 2.00 kb and 1572864/1048576 as
		// 1.50 mb.
		Assert.Equal("2048.log - 2.00 kb", Title);
		Open("big.log", new String('x', 1572864));
		Assert.Equal("big.log - 1.50 mb", Title);
	}

	[Fact]
	public void Cancel_and_open_without_selection_change_nothing()
	{
		Open("app.log", log);
		String title = Title, shown = Shown;
		bool stayedOpen = false;
		WithDialog(dialog => {
			Find<TextBox>(dialog, "folder").Text = folder;
			Find<Button>(dialog, "open_button").PerformClick();
			// This captures whether the dialog was still open before CANCEL closes it.
			stayedOpen = dialog.Visible && dialog.DialogResult == DialogResult.None;
			Find<Button>(dialog, "cancel_button").PerformClick();
		});
		Assert.True(stayedOpen);
		Assert.Equal(title, Title);
		Assert.Equal(shown, Shown);
	}

	[Fact]
	public void Filter_follows_the_level_boxes_and_rereads_the_file()
	{
		Open("app.log", log);
		CheckBox error = Find<CheckBox>(viewer, "cb_Error");

		Click(error);
		Assert.DoesNotContain("[ERROR", Shown);
		Assert.Contains("2 [INFO] hello", Shown);
		Assert.DoesNotContain("untagged", Shown);

		File.AppendAllText(Path.Combine(folder, "app.log"), "7 [ERROR] later than [INFO] hello\n");
		Click(error);
		Assert.Contains("4 [ERROR] boom", Shown);
		// The new line carries both ERROR and INFO tags, yet must appear exactly once. Its
		// presence also shows that the file is read again rather than cached.
		Assert.Single(Shown.Split('\n'), line => line == "7 [ERROR] later than [INFO] hello");
		Assert.DoesNotContain("untagged", Shown);
	}

	[Fact]
	public void Clicking_the_exit_picture_closes_the_window()
	{
		Click(Find<PictureBox>(viewer, "pictureBox2"));
		Assert.True(viewer.IsDisposed);
	}
}
