/*
 * Checks MainForm's File, Edit, View and Window commands through its private menu items, and
 * checks that the image commands follow whether any MDI child is open. Pictures come either from
 * OpenGreenPicture or from screen captures taken after the hide option has been toggled off.
 */
namespace ScreenBite.Tests
{
	using System;
	using System.Drawing;
	using System.Drawing.Imaging;
	using System.IO;
	using System.Windows.Forms;
	using NUnit.Framework;

	[TestFixture]
	public class FileEditViewWindowTests : MainFormFixture
	{
		/// <summary>
		/// The five menu items and four toolbar buttons that need an open image must all share one
		/// enabled state.
		/// </summary>
		private void AssertImageCommands(bool enabled)
		{
			foreach (string item in new string[] { "fileCloseMenuItem", "fileSaveMenuItem", "filePreviewMenuItem", "filePrintMenuItem", "editCopyMenuItem" })
				Assert.AreEqual(enabled, Get<MenuItem>(item).Enabled, item);
			foreach (string button in new string[] { "saveToolBarButton", "previewToolBarButton", "printToolBarButton", "copyToolBarButton" })
				Assert.AreEqual(enabled, Get<ToolBarButton>(button).Enabled, button);
		}

		[Test]
		public void OpenShowsPictureTitledWithFileName()
		{
			OpenGreenPicture();
			BiteForm child = (BiteForm) form.ActiveMdiChild;
			Assert.AreEqual("green.png", child.Text);
			// (29,19) is the last pixel of the 30 by 20 green picture.
			Assert.AreEqual(Color.Lime.ToArgb(), ((Bitmap) child.BitePictureBox.Image).GetPixel(29, 19).ToArgb());
			AssertImageCommands(true);
		}

		[Test]
		public void SaveWritesFormatOfExtensionInAnyCase()
		{
			OpenGreenPicture();
			// Names pair with formats by index. The mixed case checks that the extension match
			// ignores case, and the unknown .xyz is expected to be written as BMP.
			string[] names = { "a.PNG", "b.jpeg", "c.GIF", "d.Tif", "e.xyz" };
			ImageFormat[] formats = { ImageFormat.Png, ImageFormat.Jpeg, ImageFormat.Gif, ImageFormat.Tiff, ImageFormat.Bmp };
			for (int i = 0; i < names.Length; i++)
			{
				string path = Path.Combine(folder, names[i]);
				ClickWithFileName("fileSaveMenuItem", path);
				// Image.FromFile keeps the file locked until the image is disposed.
				using (Image written = Image.FromFile(path))
					Assert.AreEqual(formats[i].Guid, written.RawFormat.Guid, names[i]);
				// Saving renames the child to the new file name.
				Assert.AreEqual(names[i], form.ActiveMdiChild.Text);
			}
		}

		[Test]
		public void ClosingCapturedChildrenDisablesImageCommands()
		{
			Click("optionsHideMenuItem");
			Click("captureScreenMenuItem");
			Click("captureScreenMenuItem");
			// Closes only the active child and leaves one open, so the image commands stay
			// enabled.
			Click("fileCloseMenuItem");
			// Lets the closed child leave MdiChildren before the count is checked.
			Pump(200);
			Assert.AreEqual(1, form.MdiChildren.Length);
			AssertImageCommands(true);
			Click("captureScreenMenuItem");
			// With two children open again, this item is expected to close both of them.
			Click("windowCloseMenuItem");
			Pump(200);
			Assert.AreEqual(0, form.MdiChildren.Length);
			AssertImageCommands(false);
		}

		/// <summary>
		/// Mono's X11 clipboard serves no image format, so there the copy shows only as the text
		/// it replaces.
		/// </summary>
		[Test]
		public void CopyThenEmptyClipboard()
		{
			OpenGreenPicture();
			Clipboard.SetText("before");
			Click("editCopyMenuItem");
			Assert.IsFalse(Clipboard.ContainsText());
			Click("editEmptyMenuItem");
			Assert.IsTrue(Clipboard.ContainsText());
			Assert.AreEqual("", Clipboard.GetText());
		}

		[Test]
		public void TileVerticallyPutsChildrenSideBySide()
		{
			Click("optionsHideMenuItem");
			Click("captureScreenMenuItem");
			Click("captureScreenMenuItem");
			Click("windowTileVerticalMenuItem");
			Pump(200);
			Form[] children = form.MdiChildren;
			Assert.AreEqual(children[0].Top, children[1].Top);
			// Side by side means an equal top and a horizontal offset of one child's width;
			// Math.Abs allows either order in MdiChildren.
			Assert.AreEqual(children[0].Width, Math.Abs(children[0].Left - children[1].Left));
		}

		[Test]
		public void ViewItemsHideAndShowBars()
		{
			MenuItem toolbarItem = Get<MenuItem>("viewToolbarMenuItem");
			MenuItem statusBarItem = Get<MenuItem>("viewStatusBarMenuItem");
			Click("viewToolbarMenuItem");
			Click("viewStatusBarMenuItem");
			// Each assertion fails if the bar is still visible or if its item is still checked.
			Assert.IsFalse(Get<ToolBar>("mainToolBar").Visible || toolbarItem.Checked);
			Assert.IsFalse(Get<StatusBar>("mainStatusBar").Visible || statusBarItem.Checked);
			Click("viewToolbarMenuItem");
			Click("viewStatusBarMenuItem");
			Assert.IsTrue(Get<ToolBar>("mainToolBar").Visible && toolbarItem.Checked);
			Assert.IsTrue(Get<StatusBar>("mainStatusBar").Visible && statusBarItem.Checked);
		}
	}
}
