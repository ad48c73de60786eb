namespace ScreenBite.Tests
{
	using System.Windows.Forms;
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
			Xdotool("key Caps_Lock", 0);
			Pump(400);
			Assert.AreEqual("CAP", caps.Text);
			Xdotool("key Caps_Lock", 0);
			Pump(400);
			Assert.AreEqual("", caps.Text);
		}
	}
}
