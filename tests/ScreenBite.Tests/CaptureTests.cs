/*
 * Drives MainForm's capture commands against a borderless, pure red form placed at known screen
 * bounds, then finds each shot by the title of the MDI child that holds it. Mouse input comes from
 * xdotool scripts started through Shell. Some of these scripts start after a delay, so that they
 * run while a capture command waits for the mouse. Each test compares the shot's size and sample
 * pixels with the red window.
 */
namespace ScreenBite.Tests
{
	using System;
	using System.Drawing;
	using System.Reflection;
	using System.Windows.Forms;
	using NUnit.Framework;

	/// <summary>
	/// Each capture runs through MainForm over a window of known colour away from the main window.
	/// </summary>
	[TestFixture]
	public class CaptureTests : MainFormFixture
	{
		/// <summary>
		/// The window spans x 20 to 179 and y 600 to 719, and every xdotool point in these tests,
		/// such as (100,660) or (40,620), lies inside it.
		/// </summary>
		private static readonly Rectangle TargetBounds = new Rectangle(20, 600, 160, 120);

		private Form target;

		[SetUp]
		public void ShowTarget()
		{
			target = new Form();
			target.FormBorderStyle = FormBorderStyle.None;
			target.StartPosition = FormStartPosition.Manual;
			target.ShowInTaskbar = false;
			target.BackColor = Color.FromArgb(255, 0, 0);
			target.Bounds = TargetBounds;
			target.Show();
			// Gives the window time to paint before any capture reads the screen.
			Pump(300);
		}

		[TearDown]
		public void CloseTarget()
		{
			target.Close();
		}

		private Bitmap Shot(string title)
		{
			// The tests look up shots by the titles Bite1, Bite2 and so on, in the order they were
			// taken; an unknown title fails the test.
			foreach (Form child in form.MdiChildren)
				if (child.Text == title)
					return (Bitmap) ((BiteForm) child).BitePictureBox.Image;
			throw new AssertionException("no child " + title);
		}

		private static void AssertFilled(Bitmap image, Color colour)
		{
			// Samples the top-left, bottom-right and centre pixels; the point in the message shows
			// which one differed.
			foreach (Point point in new Point[] { new Point(0, 0), new Point(image.Width - 1, image.Height - 1), new Point(image.Width / 2, image.Height / 2) })
				Assert.AreEqual(colour.ToArgb(), image.GetPixel(point.X, point.Y).ToArgb(), point.ToString());
		}

		[Test]
		public void ScreenFromToolBarHoldsWholeScreen()
		{
			ClickToolBar("screenToolBarButton");
			ClickToolBar("screenToolBarButton");
			Bitmap image = Shot("Bite2");
			Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, image.Size);
			// The red window must appear at its own screen position inside the full-screen shot.
			Assert.AreEqual(target.BackColor.ToArgb(), image.GetPixel(TargetBounds.X + 5, TargetBounds.Y + 5).ToArgb());
			Assert.IsNotNull(Shot("Bite1"));
		}

		[Test]
		public void RectangleDraggedUpwardsHoldsDraggedArea()
		{
			// The drag runs from (150,700) up and left to (40,620), so the area is 110 by 80 and
			// lies wholly inside the red window. The one-second delay lets the capture command
			// start waiting first.
			Shell(1, "xdotool mousemove 150 700 mousedown 1 sleep 0.2 mousemove 100 650 sleep 0.2 mousemove 40 620 sleep 0.2 mouseup 1");
			Click("captureRectangleMenuItem");
			Bitmap image = Shot("Bite1");
			Assert.AreEqual(new Size(110, 80), image.Size);
			AssertFilled(image, target.BackColor);
			Assert.IsTrue(form.Enabled);
		}

		[Test]
		public void RectangleWithoutDragHoldsWholeScreen()
		{
			// A click with no movement gives no area, and the test expects the whole screen
			// instead.
			Shell(1, "xdotool mousemove 150 700 click 1");
			Click("captureRectangleMenuItem");
			Assert.AreEqual(Screen.PrimaryScreen.Bounds.Size, Shot("Bite1").Size);
		}

		[Test]
		public void ActiveWindowHoldsWindowUnderKeyboardFocus()
		{
			// The mouse move finishes before the capture, which is expected to match the red
			// window's bounds exactly.
			Shell(0, "xdotool mousemove 100 660");
			Click("captureActiveMenuItem");
			Bitmap image = Shot("Bite1");
			Assert.AreEqual(TargetBounds.Size, image.Size);
			AssertFilled(image, target.BackColor);
		}

		[Test]
		public void SelectedWindowHoldsWindowDraggedOnto()
		{
			WhenShown<WindowForm>(delegate(WindowForm picker)
			{
				// Reads the private selectPictureBox field to find where the drag must start; the
				// drag ends at (100,660), inside the red window.
				Control picture = (Control) typeof(WindowForm).GetField("selectPictureBox", BindingFlags.NonPublic | BindingFlags.Instance).GetValue(picker);
				Point start = picture.PointToScreen(new Point(16, 16));
				Shell(0.2, String.Format("xdotool mousemove {0} {1} mousedown 1 sleep 0.3 mousemove 60 630 sleep 0.3 mousemove 100 660 sleep 0.3 mouseup 1", start.X, start.Y));
			});
			Click("captureSelectedMenuItem");
			Bitmap image = Shot("Bite1");
			Assert.AreEqual(TargetBounds.Size, image.Size);
			AssertFilled(image, target.BackColor);
			Assert.IsTrue(form.Enabled);
		}

		[Test]
		public void HideCaptureWindowKeepsMainWindowOutOfShot()
		{
			// The centre of the main window, where the pixel of each shot is compared with the MDI
			// background colour.
			Point inside = new Point(form.Left + form.Width / 2, form.Top + form.Height / 2);
			Click("captureScreenMenuItem");
			Assert.AreNotEqual(SystemColors.AppWorkspace.ToArgb(), Shot("Bite1").GetPixel(inside.X, inside.Y).ToArgb());
			Click("optionsHideMenuItem");
			Click("captureScreenMenuItem");
			Assert.AreEqual(SystemColors.AppWorkspace.ToArgb(), Shot("Bite2").GetPixel(inside.X, inside.Y).ToArgb());
		}
	}
}
