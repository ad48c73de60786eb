/*
 * Checks the Help menu. Contents must hand the help file to the viewer named by MONO_HELP_VIEWER.
 * The built help file must carry its index, license page, contents and search data. About must
 * open modally and close through OK.
 */
namespace ScreenBite.Tests
{
	using System;
	using System.Drawing;
	using System.IO;
	using System.Threading;
	using System.Windows.Forms;
	using NUnit.Framework;

	[TestFixture]
	public class HelpTests : MainFormFixture
	{
		[Test]
		public void ContentsRunsHelpViewerOnHelpFile()
		{
			string viewer = Path.Combine(folder, "viewer");
			string arguments = Path.Combine(folder, "arguments");
			// A stub viewer that writes its arguments to a file, so the test can read which path
			// it received.
			File.WriteAllText(viewer, "#!/bin/sh\necho \"$@\" > '" + arguments + "'\n");
			Shell(0, "chmod +x '" + viewer + "'");
			Environment.SetEnvironmentVariable("MONO_HELP_VIEWER", viewer);
			Click("helpContentsMenuItem");
			// Waits up to five seconds (50 × 100 ms) for the viewer to run, then a little longer
			// so that the echo finishes writing.
			for (int i = 0; i < 50 && !File.Exists(arguments); i++)
				Thread.Sleep(100);
			Thread.Sleep(200);
			Assert.AreEqual(form.HelpFile.Replace('\\', '/'), File.ReadAllText(arguments).Trim());
			StringAssert.EndsWith("/Screen Bite.chm", form.HelpFile.Replace('\\', '/'));
		}

		/// <summary>
		/// The build puts the help file beside the executable.
		/// </summary>
		[Test]
		public void HelpFileHoldsContentsLicenseKeywordAndSearch()
		{
			string helpFile = Path.Combine(Path.GetDirectoryName(typeof(MainForm).Assembly.Location), "Screen Bite.chm");
			// extract_chmLib unpacks the .chm into folder/chm; an exit code of 0 means it could
			// read the file.
			Assert.AreEqual(0, Shell(0, "extract_chmLib '" + helpFile + "' '" + folder + "/chm' > /dev/null"));
			StringAssert.Contains("value=\"License\"", File.ReadAllText(Path.Combine(folder, "chm/index.hhk")));
			StringAssert.Contains("without warranty of any kind", File.ReadAllText(Path.Combine(folder, "chm/license.html")));
			Assert.IsTrue(File.Exists(Path.Combine(folder, "chm/toc.hhc")));
			// $FIftiMain holds a CHM's full-text search index.
			Assert.IsTrue(File.Exists(Path.Combine(folder, "chm/$FIftiMain")));
		}

		[Test]
		public void AboutFromToolBarClosesByOk()
		{
			bool seen = false;
			WhenShown<AboutForm>(delegate(AboutForm about)
			{
				seen = about.Modal;
				// Clicks ten pixels inside OK after 0.2 s, while ShowDialog holds the test; seen
				// records Modal before the click.
				Point ok = ((Control) about.AcceptButton).PointToScreen(new Point(10, 10));
				Shell(0.2, String.Format("xdotool mousemove {0} {1} click 1", ok.X, ok.Y));
			});
			ClickToolBar("aboutToolBarButton");
			Assert.IsTrue(seen);
		}
	}
}
