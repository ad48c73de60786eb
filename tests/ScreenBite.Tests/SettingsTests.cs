/*
 * Checks the settings MainForm keeps under HKCU Software\ScreenBite. With nothing saved, the
 * window must open at its default place and size. Window bounds and the hide option must survive
 * an exit and a new MainForm.
 */
namespace ScreenBite.Tests
{
	using System.Drawing;
	using System.Windows.Forms;
	using Microsoft.Win32;
	using NUnit.Framework;

	[TestFixture]
	public class SettingsTests : MainFormFixture
	{
		[Test]
		public void NothingSavedCentresDefaultWindow()
		{
			Rectangle area = Screen.PrimaryScreen.WorkingArea;
			// The window is 496 by 436 and centred in the working area; a 1024 × 738 area, for
			// example, gives (264,151).
			Assert.AreEqual(new Rectangle((area.Width - 496) / 2, (area.Height - 436) / 2, 496, 436), form.Bounds);
			Assert.IsTrue(Get<MenuItem>("optionsHideMenuItem").Checked);
		}

		[Test]
		public void HideOptionAndBoundsComeBackAfterExit()
		{
			Click("optionsHideMenuItem");
			Assert.IsFalse(MainForm.AppSettings.hideCaptureWindow);
			Assert.IsFalse(Get<ToolBarButton>("hideToolBarButton").Pushed);
			form.Bounds = new Rectangle(40, 50, 520, 460);
			Pump(200);
			Click("fileExitMenuItem");
			using (RegistryKey key = Registry.CurrentUser.OpenSubKey("Software\\ScreenBite\\Settings"))
				Assert.AreEqual(40, key.GetValue("WindowLeft"));
			// AppSettings is static, and resetting it to true shows that the new form reads false
			// from the saved settings, not from memory.
			MainForm.AppSettings.hideCaptureWindow = true;

			form = new MainForm();
			form.Show();
			Pump(300);
			Assert.AreEqual(new Rectangle(40, 50, 520, 460), form.Bounds);
			Assert.IsFalse(Get<MenuItem>("optionsHideMenuItem").Checked);
			Assert.IsFalse(Get<ToolBarButton>("hideToolBarButton").Pushed);
		}
	}
}
