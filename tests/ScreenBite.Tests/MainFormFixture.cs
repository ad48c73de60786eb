namespace ScreenBite.Tests
{
	using System;
	using System.Diagnostics;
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

		[SetUp]
		public void OpenMainForm()
		{
			Registry.LocalMachine.DeleteSubKeyTree("Software\\ScreenBite", false);
			form = new MainForm();
			form.Show();
			Pump(300);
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
