/*
 * Checks MainForm's state right after start and its caps-lock indicator. A separate fixture runs
 * the built program under mono and checks that an unreadable picture reaches the error dialog
 * without ending the process.
 */
namespace ScreenBite.Tests
{
	using System.Diagnostics;
	using System.IO;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using NUnit.Framework;

	[TestFixture]
	public class StartTests : MainFormFixture
	{
		[Test]
		public void MainWindowOpensReady()
		{
			Assert.IsTrue(form.Visible);
			Assert.IsTrue(form.IsMdiContainer);
			Assert.AreEqual("Ready", Get<StatusBarPanel>("helpStatusBarPanel").Text);
			Assert.AreEqual(24, Get<ImageList>("toolBarImageList").Images.Count);
			Assert.IsFalse(Get<MenuItem>("fileSaveMenuItem").Enabled);
		}

		[Test]
		public void CapsLockShowsCap()
		{
			StatusBarPanel caps = Get<StatusBarPanel>("capsStatusBarPanel");
			Shell(0, "xdotool key Caps_Lock");
			// Gives the status bar time to pick up the new key state.
			Pump(400);
			Assert.AreEqual("CAP", caps.Text);
			Shell(0, "xdotool key Caps_Lock");
			Pump(400);
			Assert.AreEqual("", caps.Text);
		}
	}

	[TestFixture]
	public class ProgramTests
	{
		/// <summary>
		/// The started program opens a picture it cannot read by its shortcut key: the error
		/// reaches Main's Abort/Retry/Ignore dialog and the program keeps running.
		/// </summary>
		[Test]
		public void ErrorReachesApplicationErrorDialog()
		{
			string path = Path.Combine(Path.GetTempPath(), "not-a-picture.png");
			File.WriteAllText(path, "not a picture");
			Registry.CurrentUser.DeleteSubKeyTree("Software\\ScreenBite", false);
			Process program = Process.Start("mono", "\"" + typeof(MainForm).Assembly.Location + "\"");
			try
			{
				// Waits up to 20 s for the main window, sends Ctrl+O and types the path into the
				// dialog. It then waits up to 20 s for the error window. Because the steps are
				// joined by &&, any failed step gives a non-zero exit code.
				Assert.AreEqual(0, MainFormFixture.Shell(0, "timeout 20 xdotool search --sync --name '^Screen Bite$' > /dev/null && xdotool sleep 1 mousemove 512 384 key ctrl+o sleep 2 type --delay 10 '" + path + "' && xdotool key Return && timeout 20 xdotool search --sync --name 'Application Error' > /dev/null"));
				Assert.IsFalse(program.HasExited);
			}
			finally
			{
				// Ends the program even when an assertion fails, so it does not outlive the test.
				program.Kill();
				program.WaitForExit();
			}
		}
	}
}
