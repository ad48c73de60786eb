namespace ScreenBite.Tests
{
	using System;
	using System.Diagnostics;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Reflection;
	using System.Threading;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using NUnit.Framework;

	/// <summary>
	/// Opens MainForm with no saved settings, as Main does, and reaches its private parts the way
	/// the program joins them: menu items are clicked, handlers are called.
	/// </summary>
	public abstract class MainFormFixture
	{
		protected MainForm form;

		/// <summary>
		/// An empty folder for the pictures that a test writes.
		/// </summary>
		protected string folder = Path.Combine(Path.GetTempPath(), "ScreenBiteTests");

		[SetUp]
		public void OpenMainForm()
		{
			if (Directory.Exists(folder))
				Directory.Delete(folder, true);
			Directory.CreateDirectory(folder);
			Registry.CurrentUser.DeleteSubKeyTree("Software\\ScreenBite", false);
			form = new MainForm();
			form.Show();
			Pump(300);
		}

		/// <summary>
		/// Answers the file dialog that the menu item opens with the path.
		/// </summary>
		protected void ClickWithFileName(string menuItem, string path)
		{
			Shell(1.5, "xdotool mousemove 512 384 type --delay 10 '" + path + "'; xdotool key Return");
			Click(menuItem);
			Pump(200);
		}

		protected void OpenGreenPicture()
		{
			string path = Path.Combine(folder, "green.png");
			using (Bitmap picture = new Bitmap(30, 20))
			{
				using (Graphics graphics = Graphics.FromImage(picture))
					graphics.Clear(Color.Lime);
				picture.Save(path, ImageFormat.Png);
			}
			ClickWithFileName("fileOpenMenuItem", path);
		}

		[TearDown]
		public void CloseMainForm()
		{
			form.Close();
			form.Dispose();
			Pump(100);
		}

		/// <summary>
		/// Handles the form's messages for the given time.
		/// </summary>
		protected static void Pump(int milliseconds)
		{
			DateTime end = DateTime.Now.AddMilliseconds(milliseconds);
			while (DateTime.Now < end)
			{
				Application.DoEvents();
				Thread.Sleep(10);
			}
		}

		protected T Get<T>(string name)
		{
			return (T) typeof(MainForm).GetField(name, BindingFlags.NonPublic | BindingFlags.Instance).GetValue(form);
		}

		protected void Click(string menuItem)
		{
			Get<MenuItem>(menuItem).PerformClick();
		}

		protected void ClickToolBar(string button)
		{
			MethodInfo handler = typeof(MainForm).GetMethod("mainToolBar_ButtonClick", BindingFlags.NonPublic | BindingFlags.Instance);
			handler.Invoke(form, new object[] { null, new ToolBarButtonClickEventArgs(Get<ToolBarButton>(button)) });
		}

		/// <summary>
		/// Runs the action on the dialog of the type once it shows, while the test waits in its
		/// ShowDialog.
		/// </summary>
		protected static void WhenShown<T>(Action<T> action) where T : Form
		{
			System.Windows.Forms.Timer timer = new System.Windows.Forms.Timer();
			timer.Interval = 300;
			timer.Tick += delegate
			{
				foreach (Form open in Application.OpenForms)
				{
					if (open is T && open.Visible)
					{
						timer.Dispose();
						action((T) open);
						return;
					}
				}
			};
			timer.Start();
		}

		/// <summary>
		/// Runs a shell script, such as xdotool commands on the display, and returns its exit code.
		/// With a delay it returns at once, so that the script can answer a modal dialog.
		/// </summary>
		internal static int Shell(double delaySeconds, string script)
		{
			Process process = Process.Start("sh", "-c \"sleep " + delaySeconds + "; " + script + "\"");
			if (delaySeconds > 0)
				return 0;
			process.WaitForExit();
			return process.ExitCode;
		}
	}
}
